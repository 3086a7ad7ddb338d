/*
 * The document tray's viewer as the index masks use it: the header of its recognition tab, its
 * status bar and panels, and the areas of the document it highlights (each "key|x|y|width|height|
 * page|text|style|flags").
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IDocTrayViewerManager
    {
        void SetTabHeader(string header);

        void HideStatusBar();

        void HidePanels();

        void HighlightAreas(IList<string> areas);

        void ResetHighlighting();
    }
}
