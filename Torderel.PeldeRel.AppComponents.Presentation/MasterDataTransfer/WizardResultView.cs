/*
 * The end page of the master-data transfer wizard: what was transferred (the wizard work item's
 * Results states), the outcome of the run (its DataTransferResult) and a link that opens the
 * transfer protocol.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;

namespace Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer
{
    [SmartPart("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardResultView")]
    public class WizardResultView : UserControl
    {
        /// <summary>
        /// Each state key is this prefix plus a short name. The StateChanged attributes and the
        /// lookups in ShowResults build the same strings, so a key renamed in only one place stops
        /// both the display and the refresh for that key.
        /// </summary>
        private const string StateKeyPrefix = "Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.";

        /// <summary>
        /// The order here is the order of the lines in Results. A state that is null, empty or not
        /// a string adds no line, so with only ResultsClients and ResultsOrders set, the label
        /// shows those two lines in that order.
        /// </summary>
        private static readonly string[] ResultStates =
            { "ResultsCompaniesAndStructures", "ResultsClients", "ResultsPfb", "ResultsOrders", "ResultsCaseFiles" };

        private readonly WorkItem workItem;

        [InjectionConstructor]
        public WizardResultView([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
            Results = new Label { Name = "Results", Dock = DockStyle.Fill, Padding = new Padding(8) };
            Outcome = new Label { Name = "Outcome", Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(8, 0, 8, 0) };
            Protocol = new LinkLabel { Name = "Protocol", Dock = DockStyle.Bottom, Height = 24, Padding = new Padding(8, 0, 8, 0), Visible = false };
            // The link's text, which ShowResults sets to the report path, goes to Process.Start
            // unchanged.
            Protocol.LinkClicked += (sender, e) => Process.Start(Protocol.Text);
            // WinForms docks controls from the end of the collection backwards. Protocol therefore
            // takes the bottom edge first, Outcome sits above it, and Results fills what is left,
            // so changing the order of these adds changes the layout.
            Controls.Add(Results);
            Controls.Add(Outcome);
            Controls.Add(Protocol);
            // Filling the page once here shows states the work item already holds, without waiting
            // for a change.
            ShowResults();
        }

        public Label Results { get; }

        public Label Outcome { get; }

        public LinkLabel Protocol { get; }

        /// <summary>
        /// One handler serves all six keys. Any change rebuilds the whole page from the work item,
        /// so the event's values are not read.
        /// </summary>
        [StateChanged(StateKeyPrefix + "ResultsCompaniesAndStructures")]
        [StateChanged(StateKeyPrefix + "ResultsClients")]
        [StateChanged(StateKeyPrefix + "ResultsPfb")]
        [StateChanged(StateKeyPrefix + "ResultsOrders")]
        [StateChanged(StateKeyPrefix + "ResultsCaseFiles")]
        [StateChanged(StateKeyPrefix + "DataTransferResult")]
        public void OnResultsChanged(object sender, StateChangedEventArgs e)
        {
            ShowResults();
        }

        private void ShowResults()
        {
            Results.Text = string.Join("\n", ResultStates.Select(key => workItem.State[StateKeyPrefix + key] as string)
                                                         .Where(text => !string.IsNullOrEmpty(text)));
            var result = workItem.State[StateKeyPrefix + "DataTransferResult"] as DataTransferResult;
            // A missing state, or one of another type, leaves the outcome blank instead of showing
            // OutcomeText's default sentence.
            Outcome.Text = result == null ? string.Empty : OutcomeText(result.ResultCode);
            Protocol.Text = result?.ReportPath ?? string.Empty;
            // The link is hidden when there is no result or its ReportPath is null or empty, so a
            // click always hands a non-empty path to Process.Start.
            Protocol.Visible = !string.IsNullOrEmpty(result?.ReportPath);
        }

        private static string OutcomeText(ResultCode resultCode)
        {
            switch (resultCode)
            {
                case ResultCode.Ok:
                    return "Die Stammdatenübernahme wurde erfolgreich beendet.";
                case ResultCode.Warning:
                    return "Die Stammdatenübernahme wurde mit Warnungen beendet. Details stehen im Protokoll.";
                case ResultCode.Error:
                    return "Bei der Stammdatenübernahme sind Fehler aufgetreten. Details stehen im Protokoll.";
                case ResultCode.Abort:
                    return "Die Stammdatenübernahme wurde abgebrochen.";
                // Any ResultCode value not listed above ends here.
                default:
                    return "Es wurden keine Stammdaten übernommen.";
            }
        }
    }
}
