/*
 * The view of the company mask's order records extender ("Auftragsverwaltung"): the record's number
 * and date.
 */
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    /// <summary>
    /// Two fields on the base class's Form: the record number as a text box and the record date as
    /// a date field.
    /// </summary>
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderRecordsView")]
    public class OrderRecordsView : ExtenderView
    {
        /// <summary>
        /// The base ExtenderView receives the view's name, its panel's name and its program-part
        /// key; the fields appear in the order they are added.
        /// </summary>
        public OrderRecordsView([ServiceDependency] IMaskConfigurationManager configuration)
            : base(configuration, "OrderRecordsView", "panelOrderRecords", "ProgramPart.CompanyOrderRecords")
        {
            Form.AddText("panelRecordNumber", "Belegnummer", "RecordNumber");
            Form.AddDate("panelRecordDate", "Belegdatum", "RecordDate");
        }
    }
}
