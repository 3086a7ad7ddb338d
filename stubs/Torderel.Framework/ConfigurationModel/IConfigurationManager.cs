/*
 * Stand-in for the host framework's configuration manager (Torderel.Framework.ConfigurationModel
 * .IConfigurationManager): it hands out configuration contexts and reads settings classes of a
 * context or a named section; TryRead is false when the configuration holds none.
 */
using System;

namespace Torderel.Framework.ConfigurationModel
{
    public interface IConfigurationManager
    {
        /// <summary>The context of the name; the same name gives the same context.</summary>
        IConfigurationContext GetConfigurationContext(string name);

        /// <summary>The first context of the configuration that matches, or null.</summary>
        IConfigurationContext FindConfigurationContext(Predicate<IConfigurationContext> match);

        bool TryRead<T>(out T value, IConfigurationContext context);

        bool TryRead<T>(out T value, string sectionName);
    }
}
