/*
 * A client choice of the export viewer's filter: number, name and id of the client, and the text
 * the combo box shows.
 * UniqueId is declared here again because data binding (the combo box's ValueMember) sees
 * only the members an interface declares itself.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IMandantObject : IBusinessObjectBase
  {
    new int? UniqueId { get; }
    string MandantId { get; }
    int MandantNummer { get; }
    string MandantBezeichnung { get; }
    string DisplayValue { get; }
  }
}
