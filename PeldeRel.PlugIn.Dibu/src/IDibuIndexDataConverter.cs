/*
 * Turns one DibuIndexData record into either booking document data or viewer data for display.
 */
using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;

namespace PeldeRel.PlugIn.Dibu
{
  public interface IDibuIndexDataConverter
  {
    IDocumentData ConvertToDocumentData(DibuIndexData dibuIndexData);
    IDibuViewerData ConvertToViewerData(DibuIndexData dibuIndexData);
  }
}
