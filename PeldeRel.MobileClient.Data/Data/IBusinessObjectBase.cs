/*
 * A filter object of the export viewer: its id in the choice list, its filter clauses and the
 * DataColumn expression (SearchString) that the data layer filters the index table with.
 */
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Data
{
  public interface IBusinessObjectBase
  {
    int? UniqueId { get; }
    string SearchString { get; }
    List<string> SearchCriterias { get; }
    string CriteriaString { get; }
  }
}
