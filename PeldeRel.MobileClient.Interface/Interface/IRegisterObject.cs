/*
 * The choice of a register in the filing plan part of the export viewer's filter: its id and name,
 * and the text the combo box shows.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IRegisterObject : IBusinessObjectBase
  {
    string RegisterId { get; }
    string RegisterBezeichnung { get; }
    string DisplayValue { get; }
  }
}
