/*
 * A document adapter whose item keeps user properties that may be removed (an Outlook item).
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOfficeDocumentCustomPropertiesProvider
    {
        void RemoveProperty(string propertyKey);
    }
}
