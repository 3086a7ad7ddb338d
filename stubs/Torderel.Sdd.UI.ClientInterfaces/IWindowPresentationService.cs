/*
 * Stand-in for the master-data system's window presentation service (Torderel.Sdd.UI
 * .ClientInterfaces.IWindowPresentationService): ShowBrowsing opens the selection dialog of the
 * browsing type the request names, lets the user choose and writes the chosen ids into the
 * request; true when the user confirmed a choice.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.Sdd.UI.ClientInterfaces
{
    public interface IWindowPresentationService
    {
        bool ShowBrowsing(BrowsingInfo browsingInfo, WorkItem workItem);
    }
}
