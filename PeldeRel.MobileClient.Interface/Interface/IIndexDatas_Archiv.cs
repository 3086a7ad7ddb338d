/*
 * Marks the index data of an archive export, whose first column is ALTDOKUMENT_CHECK; the viewer
 * picks the column captions and the saved grid layout of this kind by it.
 */
namespace PeldeRel.MobileClient.Interface
{
  public interface IIndexDatas_Archiv
  {
  }
}
