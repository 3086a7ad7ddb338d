/*
 * Stand-in for PowerPoint's object model
 * (Microsoft.Office.Interop.PowerPoint.EApplication_PresentationOpenEventHandler): a presentation
 * was opened.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_PresentationOpenEventHandler(Presentation Pres);
}
