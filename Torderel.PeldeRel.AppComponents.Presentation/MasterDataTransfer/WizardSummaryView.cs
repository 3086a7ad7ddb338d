/*
 * The summary page of the master-data transfer wizard: what will be transferred (clients, PFB,
 * orders, case files), the warning of a long-lasting transfer and of a user who is no NUKO admin,
 * one line each, as the wizard work item keeps them in its Summary states.
 */
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer
{
    [SmartPart("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardSummaryView")]
    public class WizardSummaryView : UserControl
    {
        private const string StateKeyPrefix = "Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.MasterDataTransferWizardWorkItem.";

        private static readonly string[] SummaryStates =
            { "SummaryClients", "SummaryPfb", "SummaryOrders", "SummaryCaseFiles", "SummaryLongLastingTransfer", "SummaryNotNukoAdmin" };

        private readonly WorkItem workItem;

        [InjectionConstructor]
        public WizardSummaryView([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
            Summary = new Label { Name = "Summary", Dock = DockStyle.Fill, Padding = new Padding(8) };
            Controls.Add(Summary);
            ShowSummary();
        }

        public Label Summary { get; }

        [StateChanged(StateKeyPrefix + "SummaryClients")]
        [StateChanged(StateKeyPrefix + "SummaryPfb")]
        [StateChanged(StateKeyPrefix + "SummaryOrders")]
        [StateChanged(StateKeyPrefix + "SummaryCaseFiles")]
        [StateChanged(StateKeyPrefix + "SummaryLongLastingTransfer")]
        [StateChanged(StateKeyPrefix + "SummaryNotNukoAdmin")]
        public void OnSummaryChanged(object sender, StateChangedEventArgs e)
        {
            ShowSummary();
        }

        private void ShowSummary()
        {
            Summary.Text = string.Join("\n\n", SummaryStates.Select(key => workItem.State[StateKeyPrefix + key] as string)
                                                            .Where(text => !string.IsNullOrEmpty(text)));
        }
    }
}
