/*
 * Stand-in for the document tray's automation (IDocTrayAutomationManager): the tray's automatic
 * recognition and filing is not rebuilt, so automation is off.
 */
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [Service(typeof(IDocTrayAutomationManager))]
    public sealed class DocTrayAutomationManager : IDocTrayAutomationManager
    {
        public bool IsAutomationEnabled => false;
    }
}
