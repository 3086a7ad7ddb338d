/*
 * The view of the company mask's contracts extender ("Vertragswesen"): the contract's number, start,
 * end and notice date, its state and the user reminded of it (one of the mask's DMS users).
 */
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ContractsView")]
    public class ContractsView : ExtenderView
    {
        public ContractsView([ServiceDependency] IMaskConfigurationManager configuration, [ServiceDependency] WorkItem workItem)
            : base(configuration, "ContractsView", "panelContracts", "ProgramPart.CompanyContracts")
        {
            Form.AddText("panelContractNumber", "Vertragsnummer", "ContractNumber");
            Form.AddDate("panelContractStartDate", "Vertragsbeginn", "ContractStartDate");
            Form.AddDate("panelContractEndDate", "Vertragsende", "ContractEndDate");
            Form.AddDate("panelContractPeriod", "Kündigungsfrist", "ContractPeriod");
            Form.AddChoice("panelContractState", "Vertragsstatus", "ContractStates", "Description", "Description", "SelectedContractState");
            Form.AddChoice("panelReminderUser", "Wiedervorlage an",
                extender => (workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"] as ICompanyMaskPresentation)?.DmsUsers,
                "Longname", "ID", "SelectedReminderUser");
        }
    }
}
