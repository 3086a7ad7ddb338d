/*
 * The view of the company mask's personnel extender ("Personalwesen"): the employee of the company
 * the document is about.
 */
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.HumanResourcesView")]
    public class HumanResourcesView : ExtenderView
    {
        public HumanResourcesView([ServiceDependency] IMaskConfigurationManager configuration)
            : base(configuration, "HumanResourcesView", "panelHumanResources", "ProgramPart.CompanyHumanResources")
        {
            Form.AddChoice("panelPersonnelNumber", "Mitarbeiter", "Personnel", "Description", "Number", "PersonnelNumber");
        }
    }
}
