/*
 * Marks the index data of a receipt export, whose first column is BELEG_ART; the viewer picks the
 * column captions and the saved grid layout of this kind by it.
 */
namespace PeldeRel.MobileClient.Interface
{
  public interface IIndexDatas_Beleg
  {
  }
}
