/*
 * Stand-in for the document tray's automation (IDocTrayAutomationManager): the tray's automatic
 * recognition and filing is not rebuilt; automation is off unless the tray stand-in turns it on
 * (State "Automatik=true"), which lets the masks use the analyser data the tray hands in.
 */
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [Service(typeof(IDocTrayAutomationManager))]
    public sealed class DocTrayAutomationManager : IDocTrayAutomationManager
    {
        public bool IsAutomationEnabled { get; set; }
    }
}
