/*
 * Gives the office integration's settings: OiSettings as read once and kept, ReadOiSettings as
 * read afresh.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOiSettingsService
    {
        OiSettings OiSettings { get; }

        OiSettings ReadOiSettings();
    }
}
