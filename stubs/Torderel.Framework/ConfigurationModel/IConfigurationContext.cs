/*
 * Stand-in for the host framework's configuration context (Torderel.Framework.ConfigurationModel
 * .IConfigurationContext): the named part of the configuration a plug-in is loaded under; its key
 * is its name.
 */
namespace Torderel.Framework.ConfigurationModel
{
    public interface IConfigurationContext
    {
        string Name { get; }

        string Key { get; }
    }
}
