/*
 * Stand-in: an installed component of the configuration database. Its current user's settings of a
 * section lie in the user's registry under
 * SOFTWARE\CynoTro\Components\<id>\Versions\<version>\Settings\<section>.
 */
namespace Torderel.ConfigDB
{
    public class ConfigComponent
    {
        private readonly string id;
        private readonly string version;

        public ConfigComponent(string id, string version)
        {
            this.id = id;
            this.version = version;
        }

        /// <summary>A listed component counts as installed successfully.</summary>
        public bool IsSuccessfullyInstalled()
        {
            return true;
        }

        public ConfigKey GetAppSectionCurrentUser(ConfigKeySection section)
        {
            return new ConfigKey($@"SOFTWARE\CynoTro\Components\{id}\Versions\{version}\Settings\{section}");
        }
    }
}
