/*
 * Stand-in for the workplace host's tabbed document area (Torderel.Arbeitsplatz.Core.Interface
 * .Services.ITabbedMdiManager): it tells plug-ins when a tab is chosen for the start-up and before
 * and after the active tab changes.
 */
using System;
using Torderel.Framework.EventModel;

namespace Torderel.Arbeitsplatz.Core.Interface.Services
{
    public interface ITabbedMdiManager
    {
        event EventHandler<DataEventArgs<string>> TabbedMdiForStartUpSelected;

        event EventHandler BeforeTabbedMdiChanged;

        event EventHandler TabbedMdiChanged;
    }
}
