/*
 * Stand-in implementation of the host's help manager (see IHelpManager), a service of the root
 * work item. The host's help links and its help viewer are not part of the stand-in: no link is
 * registered, so GetHelpLink gives none, and a link handed to the provider is only traced.
 */
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.PresentationModel.Help
{
    [Service(typeof(IHelpManager))]
    public sealed class HelpManager : IHelpManager, IHelpProvider
    {
        public IHelpProvider HelpProvider => this;

        public IHelpLink GetHelpLink(string key)
        {
            return null;
        }

        public void ExecuteHelpLink(HelpObjectInfo helpObjectInfo, IHelpLink helpLink)
        {
            Tracer.Information("Torderel.Framework.Help", "Hilfe {0}", helpLink?.Topic);
        }
    }
}
