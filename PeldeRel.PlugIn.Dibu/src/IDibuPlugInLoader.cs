/*
 * Offers separate load calls for the document-management part and for the viewer.
 */
namespace PeldeRel.PlugIn.Dibu
{
  // Interface-Typ zum Nachladen von PlugIns ohne bereits eine 
  // Impl.-Referenz zu haben.
  public interface IDibuPlugInLoader
  {
    void LoadDocumentManagement();
    void LoadViewer();
  }
}
