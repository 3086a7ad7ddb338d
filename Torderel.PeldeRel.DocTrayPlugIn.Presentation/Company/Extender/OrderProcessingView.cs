/*
 * The view of the company mask's order processing extender (order management system "AB"): the
 * order file of the company.
 */
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderProcessingView")]
    public class OrderProcessingView : ExtenderView
    {
        public OrderProcessingView([ServiceDependency] IMaskConfigurationManager configuration)
            : base(configuration, "OrderProcessingView", "panelOrderProcessing", "ProgramPart.CompanyOrderProcessing")
        {
            Form.AddChoice("panelOrderFile", "Auftragsakte", "OrderFiles", "Description", "Number", "SelectedOrderFile");
        }
    }
}
