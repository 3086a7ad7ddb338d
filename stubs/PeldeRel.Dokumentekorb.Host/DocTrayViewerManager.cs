/*
 * Stand-in for the document tray's viewer as the plug-in's masks drive it (IDocTrayViewerManager):
 * the viewer (a renderer) is not rebuilt, so its tab header, hidden bars and panels, the areas to
 * highlight and the info of an e-invoice (ViewerShowInvoiceInfo: its type and text) are traced.
 */
using System.Collections.Generic;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [Service(typeof(IDocTrayViewerManager))]
    public sealed class DocTrayViewerManager : IDocTrayViewerManager
    {
        private const string Category = "PeldeRel.Dokumentekorb.Host";

        public void SetTabHeader(string header)
        {
            Tracer.Information(Category, "Viewer: Reiter {0}", header);
        }

        public void HideStatusBar()
        {
            Tracer.Information(Category, "Viewer: Statusleiste ausgeblendet");
        }

        public void HidePanels()
        {
            Tracer.Information(Category, "Viewer: Leisten ausgeblendet");
        }

        public void HighlightAreas(IList<string> areas)
        {
            Tracer.Information(Category, "Viewer: hervorgehoben {0}", string.Join("; ", areas));
        }

        [EventSubscription("PeldeRel.Dokumentekorb.DocTrayGlobals.EventKeys.ViewerShowInvoiceInfo")]
        public void OnShowInvoiceInfo(object sender, DataEventArgs<KeyValuePair<string, string>> e)
        {
            Tracer.Information(Category, "Viewer: E-Rechnung ({0}) {1}", e.Data.Key, e.Data.Value);
        }

        public void ResetHighlighting()
        {
            Tracer.Information(Category, "Viewer: Hervorhebung zurückgesetzt");
        }
    }
}
