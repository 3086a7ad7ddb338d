/*
 * Stand-in for PowerPoint's object model
 * (Microsoft.Office.Interop.PowerPoint.EApplication_PresentationBeforeSaveEventHandler): a
 * presentation is about to be saved; Cancel stops the save.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    public delegate void EApplication_PresentationBeforeSaveEventHandler(Presentation Pres, ref bool Cancel);
}
