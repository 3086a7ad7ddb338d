/*
 * A client choice of the export viewer's filter: number, name and id of the client, and the text
 * the combo box shows.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IMandantObject : IBusinessObjectBase
  {
    string MandantId { get; }
    int MandantNummer { get; }
    string MandantBezeichnung { get; }
    string DisplayValue { get; }
  }
}
