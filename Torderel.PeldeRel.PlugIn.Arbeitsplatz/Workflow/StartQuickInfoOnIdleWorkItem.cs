/*
 * The work item of a quick info that the DAP entry starts (found in the type catalog by its name).
 * State quickInfoStartParameters holds the split command (key ø filter ø kind, the kind Dokumente,
 * Belege, Dokumente.Aktenzeichen, ...); the filter is the start filter that the entry keeps for the
 * key and kind in IDmsQuickinfoService. The quick-info list of that filter is docked in the
 * workplace's window of the kind (Window.Dokumente for every Dokumente kind, Window.Belege), in
 * place of the list shown there before: at once when the workplace is initialized already (State
 * dapAlreadyInitialized), else when it announces its initialization.
 */
using System;
using Torderel.Arbeitsplatz.Core.Interface.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.PeldeRel.Interface.Business.Search.WorkflowElements;
using Torderel.PeldeRel.PlugIn.Arbeitsplatz.DmsQuickInfoLoader;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow
{
    public class StartQuickInfoOnIdleWorkItem : UIWorkItem
    {
        public const string WindowKeyPrefix = "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Window.";

        private bool started;

        /// <summary>The docked quick-info list, null until it is shown.</summary>
        public QuickInfoView View { get; private set; }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            if (State["dapAlreadyInitialized"] as bool? == true)
                StartQuickInfo();
        }

        [EventSubscription("topic://Torderel.Arbeitsplatz/Application/Initialized")]
        public void OnDapInitialized(object sender, EventArgs e)
        {
            StartQuickInfo();
        }

        private void StartQuickInfo()
        {
            if (started)
                return;
            started = true;
            using (Tracer.TraceMethod(Level.Method, "Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow", this))
            {
                var parameters = (string[])State["quickInfoStartParameters"];
                string kind = parameters[parameters.Length - 1];
                string filter;
                if (!Services.Get<IDmsQuickinfoService>(true).QuickInfoStartFilter().TryGetValue(parameters[0] + 'ø' + kind, out filter))
                    filter = parameters[1];
                string window = kind.Split('.')[0];

                State["QuickInfoType"] = window;
                State["FilterNumber"] = filter;
                View = SmartParts.AddNew<QuickInfoView>();
                View.Text = kind;
                RootWorkItem.Services.Get<IDockBarManager>(true).AddWindow(WindowKeyPrefix + window, View);
                Tracer.Information("Torderel.PeldeRel.PlugIn.Arbeitsplatz.Workflow", "Schnellinfo {0} für {1}", kind, filter);
            }
        }
    }
}
