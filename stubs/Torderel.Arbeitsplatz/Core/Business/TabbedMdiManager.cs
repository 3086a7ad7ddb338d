/*
 * Stand-in implementation of the workplace host's tabbed document area (see ITabbedMdiManager). The
 * stand-in shows no tabs, so its events are never raised.
 */
using System;
using Torderel.Arbeitsplatz.Core.Interface.Services;
using Torderel.Framework.EventModel;
using Torderel.Framework.PlugInModel;

namespace Torderel.Arbeitsplatz.Core.Business
{
    [Service(typeof(ITabbedMdiManager))]
    public sealed class TabbedMdiManager : ITabbedMdiManager
    {
        public event EventHandler<DataEventArgs<string>> TabbedMdiForStartUpSelected;

        public event EventHandler BeforeTabbedMdiChanged;

        public event EventHandler TabbedMdiChanged;
    }
}
