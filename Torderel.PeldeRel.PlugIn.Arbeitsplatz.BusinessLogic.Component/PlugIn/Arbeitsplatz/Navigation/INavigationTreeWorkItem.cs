/*
 * The work item of the workplace plug-in's navigation tree, shown in the DAP panel; run once, it
 * holds the tree's smart part.
 */
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Navigation
{
    public interface INavigationTreeWorkItem
    {
        ISmartPart NavigationTreeSmartPart { get; }

        void Run();
    }
}
