/*
 * The choice of an archive area in the filing plan part of the export viewer's filter: its id and name,
 * and the text the combo box shows.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IBereichObject : IBusinessObjectBase
  {
    string BereichId { get; }
    string BereichBezeichnung { get; }
    string DisplayValue { get; }
  }
}
