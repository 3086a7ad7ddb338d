/*
 * Stand-in for the host framework's configuration manager (Torderel.Framework.ConfigurationModel
 * .IConfigurationManager).
 */
namespace Torderel.Framework.ConfigurationModel
{
    public interface IConfigurationManager
    {
        /// <summary>The context of the name; the same name gives the same context.</summary>
        IConfigurationContext GetConfigurationContext(string name);
    }
}
