/*
 * Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType):
 * the file formats a presentation is saved in.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType
    {
        ppSaveAsPresentation = 1,
        ppSaveAsOpenXMLPresentation = 24,
        ppSaveAsOpenXMLPresentationMacroEnabled = 25,
        ppSaveAsDefault = 11
    }
}
