/*
 * The view of the company mask's order management extender (order management system "AW"): the
 * operation and the project of the company.
 */
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderManagementView")]
    public class OrderManagementView : ExtenderView
    {
        public OrderManagementView([ServiceDependency] IMaskConfigurationManager configuration)
            : base(configuration, "OrderManagementView", "panelOrderManagement", "ProgramPart.CompanyOrderManagement")
        {
            Form.AddChoice("panelOperation", "Vorgang", "Operations", "Description", "Number", "SelectedOperation");
            Form.AddChoice("panelProject", "Projekt", "Projects", "Description", "Number", "SelectedProject");
        }
    }
}
