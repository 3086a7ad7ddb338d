/*
 * Pairs an unfiltered and a filtered result DataTable; both start empty without columns and can be
 * replaced whole.
 */
using System.Data;
namespace PeldeRel.MobileClient.Business
{
  public class ResultsetObject
  {
    public ResultsetObject()
    {
      ResultSetUnfiltered = new DataTable();
      ResultSetFiltered = new DataTable();
    }

    public DataTable ResultSetUnfiltered
    {
      get;
      set;
    }

    public DataTable ResultSetFiltered
    {
      get;
      set;
    }
  }
}
