/*
 * The choice of an archive folder in the filing plan part of the export viewer's filter: its id and name,
 * and the text the combo box shows.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IOrdnerObject : IBusinessObjectBase
  {
    string OrdnerId { get; }
    string OrdnerBezeichnung { get; }
    string DisplayValue { get; }
  }
}
