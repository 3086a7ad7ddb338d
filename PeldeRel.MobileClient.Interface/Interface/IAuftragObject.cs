/*
 * An order choice of the export viewer's filter: number and name of the order, and the text the
 * combo box shows.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IAuftragObject : IBusinessObjectBase
  {
    string AuftragNummer { get; }
    string AuftragBezeichnung { get; }
    string DisplayValue { get; }
  }
}
