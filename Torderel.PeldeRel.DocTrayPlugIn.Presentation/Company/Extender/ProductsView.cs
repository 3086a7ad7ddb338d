/*
 * The view of the company mask's products extender ("Artikel"): the article of the company, chosen
 * by its number, and its name.
 */
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ProductsView")]
    public class ProductsView : ExtenderView
    {
        public ProductsView([ServiceDependency] IMaskConfigurationManager configuration)
            : base(configuration, "ProductsView", "panelProducts", "ProgramPart.CompanyProducts")
        {
            Form.AddChoice("panelProductNumber", "Artikelnummer", "Products", "Number", "Number", "SelectedProductNumber");
            Form.AddText("panelProductName", "Artikel", "SelectedProductName").ReadOnly = true;
        }
    }
}
