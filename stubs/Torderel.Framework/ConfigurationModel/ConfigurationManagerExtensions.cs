/*
 * Stand-in for the host framework's reading into a given variable (TryRead with ref): the variable
 * keeps its value when the context holds no settings of its type.
 */
namespace Torderel.Framework.ConfigurationModel
{
    public static class ConfigurationManagerExtensions
    {
        public static bool TryRead<T>(this IConfigurationManager configurationManager, ref T value, IConfigurationContext context)
        {
            T read;
            if (!configurationManager.TryRead(out read, context))
                return false;
            value = read;
            return true;
        }
    }
}
