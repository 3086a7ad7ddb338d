/*
 * Stand-in implementation of the host's settings store (see ISettingsManager), a service of the
 * root work item: the one settings context of the stand-in is "Default".
 */
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.SettingsModel
{
    [Service(typeof(ISettingsManager))]
    public sealed class SettingsManager : ISettingsManager
    {
        public string ActiveSettingsContextKey => "Default";
    }
}
