/*
 * The work item of the workplace plug-in's navigation tree (see INavigationTreeWorkItem): run, it
 * holds the tree (FilterContainerNavigator) as its smart part. A query chosen in the tree is opened
 * as the DAP entry opens a list tab: the workplace is asked for the execute key of the tree under
 * the list tab's instance key (tab 1), and the entry that started the tree executes it.
 */
using System;
using Torderel.Arbeitsplatz.Core.Interface.PlugIns;
using Torderel.Arbeitsplatz.Core.PlugInInterfaces;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.Presentation;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Navigation
{
    [WorkItem(typeof(INavigationTreeWorkItem))]
    public class NavigationTreeWorkItem : UIWorkItem, INavigationTreeWorkItem
    {
        public const string ListInstanceKey = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKeysø1";

        public ISmartPart NavigationTreeSmartPart { get; private set; }

        [EventPublication("topic://Torderel.Arbeitsplatz/PlugIn/RequestExecuteKey")]
        public event EventHandler<RequestExecuteKeyEventArg> RequestExecuteKey;

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            var navigator = SmartParts.AddNew<FilterContainerNavigator>();
            navigator.QueryChosen += (sender, e) => OpenList(navigator);
            NavigationTreeSmartPart = new SmartPart("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Navigation", navigator);
        }

        private void OpenList(FilterContainerNavigator navigator)
        {
            var request = new RequestExecuteKeyEventArg(ListInstanceKey, NavigationTreeSmartPart);
            RequestExecuteKey?.Invoke(this, request);
            Tracer.Information("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Navigation", "Abfrage {0} des DMS-Kontexts {1}: {2}", navigator.FilterId, navigator.DmsContextId, request.ExecuteKey);
            if (!string.IsNullOrEmpty(request.ExecuteKey))
                (Parent as IUIWorkItemEntryPoint)?.Execute(request.ExecuteKey, null);
        }
    }
}
