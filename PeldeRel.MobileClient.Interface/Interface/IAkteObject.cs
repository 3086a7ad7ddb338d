/*
 * A case file choice of the export viewer's filter: number, short title and section of the file,
 * and the text the combo box shows.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IAkteObject : IBusinessObjectBase
  {
    string AkteNummer { get; }
    string AkteKurzRubrum { get; }
    string AkteReferat { get; }
    string DisplayValue { get; }
  }
}
