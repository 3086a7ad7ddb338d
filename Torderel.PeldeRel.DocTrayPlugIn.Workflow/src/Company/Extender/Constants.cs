/*
 * The mask parts of the company mask's extenders whose configuration they validate against.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    internal static class Constants
    {
        public const string ProductsViewType = "ProgramPart.CompanyProducts";

        public const string OrderRecordsViewType = "ProgramPart.CompanyOrderRecords";
    }
}
