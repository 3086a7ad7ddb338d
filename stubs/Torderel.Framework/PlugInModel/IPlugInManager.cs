/*
 * Stand-in for the host framework's plug-in manager (Torderel.Framework.PlugInModel.IPlugInManager):
 * plug-ins are assemblies loaded by name; activating them registers their services, work items and
 * smart parts.
 */
using System.Collections.Generic;
using Torderel.Framework.ConfigurationModel;

namespace Torderel.Framework.PlugInModel
{
    public interface IPlugInManager
    {
        /// <summary>The names of the loaded plug-ins.</summary>
        PlugInCollection PlugIns { get; }

        void LoadPlugIn(string plugInName);

        void LoadPlugIn(IConfigurationContext context, string plugInName);

        /// <param name="activate">When set, the plug-in is activated at once.</param>
        void LoadPlugIn(IConfigurationContext context, string plugInName, bool activate);

        bool IsPlugInLoaded(string plugInName);

        /// <summary>Loads the plug-ins of a package (a named list of plug-ins).</summary>
        void LoadPlugInPackage(IConfigurationContext context, string packageName);

        /// <summary>Activates every plug-in loaded since the last call.</summary>
        void ActivatePlugIns();
    }
}
