/*
 * Gives field mappings list hints for a three-column grid of mask field, source type and source
 * field.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace PeldeRel.Configuration.Interface.Business
{
    public class FieldMappingListPresentation : FieldMapping
    {
        /// <summary>
        /// Only this column is marked for sorting. Its 30 percent plus 20 and 40 for the other two
        /// columns gives 90 percent of the width in all.
        /// </summary>
        [ListInfo(Sort = true, WidthPercent = 30, Visible = true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "MaskField")]
        public string MaskField { get; set; }

        [ListInfo(WidthPercent = 20, Visible = true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "SourceType")]
        public SourceType SourceType { get; set; }

        [ListInfo(WidthPercent = 40, Visible = true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "SourceField")]
        public string SourceField { get; set; }
    }
}
