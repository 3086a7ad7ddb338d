/*
 * One index value of a DMS document as it goes into an Office document: the name of the DMS
 * property, the name of the Office document property (or document variable) it is written to, and
 * its value as text.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public class OiDocumentProperty
    {
        public string DmsPropertyName { get; set; }

        public string OfficePropertyName { get; set; }

        public string PropertyValue { get; set; }
    }
}
