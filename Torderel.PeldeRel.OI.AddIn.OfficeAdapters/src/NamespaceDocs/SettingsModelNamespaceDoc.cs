/*
 * The namespace Torderel.PeldeRel.OI.AddIn.SettingsModel: the adapters import it, but name no type of it.
 */
namespace Torderel.PeldeRel.OI.AddIn.SettingsModel
{
    internal static class NamespaceDoc
    {
    }
}
