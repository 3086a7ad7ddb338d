/*
 * A case file choice of the export viewer's filter: number, short title and section of the file,
 * and the text the combo box shows.
 * UniqueId is declared here again because data binding (the combo box's ValueMember) sees
 * only the members an interface declares itself.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IAkteObject : IBusinessObjectBase
  {
    new int? UniqueId { get; }
    string AkteNummer { get; }
    string AkteKurzRubrum { get; }
    string AkteReferat { get; }
    string DisplayValue { get; }
  }
}
