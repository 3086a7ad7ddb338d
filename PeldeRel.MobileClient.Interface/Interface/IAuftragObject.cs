/*
 * An order choice of the export viewer's filter: number and name of the order, and the text the
 * combo box shows.
 * UniqueId is declared here again because data binding (the combo box's ValueMember) sees
 * only the members an interface declares itself.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IAuftragObject : IBusinessObjectBase
  {
    new int? UniqueId { get; }
    string AuftragNummer { get; }
    string AuftragBezeichnung { get; }
    string DisplayValue { get; }
  }
}
