/*
 * Stand-in implementation of the host's configuration manager (see IConfigurationManager): it
 * hands out one context per name; the stand-in holds no configuration values.
 */
using System.Collections.Generic;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.ConfigurationModel
{
    [Service(typeof(IConfigurationManager))]
    public sealed class ConfigurationManager : IConfigurationManager
    {
        private readonly Dictionary<string, IConfigurationContext> contexts = new Dictionary<string, IConfigurationContext>();

        public IConfigurationContext GetConfigurationContext(string name)
        {
            IConfigurationContext context;
            if (!contexts.TryGetValue(name, out context))
                contexts[name] = context = new ConfigurationContext(name);
            return context;
        }

        private sealed class ConfigurationContext : IConfigurationContext
        {
            public ConfigurationContext(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}
