/*
 * Stand-in implementation of the host's help manager (see IHelpManager). The host's help (its
 * pages and browser) is not rebuilt: a link is its key, and opening it traces the key and the work
 * item it was asked from, and records the key in Opened.
 */
using System.Collections.Generic;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.PresentationModel.Help
{
    [Service(typeof(IHelpManager))]
    public sealed class HelpManager : IHelpManager, IHelpProvider
    {
        public IList<string> Opened { get; } = new List<string>();

        public IHelpProvider HelpProvider => this;

        public IHelpLink GetHelpLink(string key)
        {
            return string.IsNullOrEmpty(key) ? null : new HelpLink(key);
        }

        public void ExecuteHelpLink(HelpObjectInfo helpObjectInfo, IHelpLink helpLink)
        {
            Opened.Add(helpLink.Key);
            Tracer.Information("Torderel.Framework.Help", "Hilfe {0} ({1})", helpLink.Key, helpObjectInfo?.WorkItem?.GetType().Name);
        }

        private sealed class HelpLink : IHelpLink
        {
            public HelpLink(string key)
            {
                Key = key;
            }

            public string Key { get; }

            public string Topic => Key;
        }
    }
}
