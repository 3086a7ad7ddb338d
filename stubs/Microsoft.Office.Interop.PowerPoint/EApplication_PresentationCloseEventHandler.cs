/*
 * Stand-in for PowerPoint's object model
 * (Microsoft.Office.Interop.PowerPoint.EApplication_PresentationCloseEventHandler): a presentation
 * is closing.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_PresentationCloseEventHandler(Presentation Pres);
}
