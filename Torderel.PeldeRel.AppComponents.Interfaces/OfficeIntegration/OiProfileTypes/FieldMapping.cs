/*
 * One field mapping of a profile: the value taken from the source (its type and field) goes into
 * the index field (mask field) of the DMS document.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class FieldMapping
    {
        public SourceType SourceType { get; set; }

        public string SourceField { get; set; }

        public string MaskField { get; set; }

        public override string ToString()
        {
            return SourceType + ":" + SourceField + " => " + MaskField;
        }
    }
}
