/*
 * The choice of an archive folder in the filing plan part of the export viewer's filter: its id and name,
 * and the text the combo box shows.
 * UniqueId is declared here again because data binding (the combo box's ValueMember) sees
 * only the members an interface declares itself.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IOrdnerObject : IBusinessObjectBase
  {
    new int? UniqueId { get; }
    string OrdnerId { get; }
    string OrdnerBezeichnung { get; }
    string DisplayValue { get; }
  }
}
