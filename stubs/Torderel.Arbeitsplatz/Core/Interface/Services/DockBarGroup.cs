/*
 * Stand-in for a group of docked tool windows of the workplace host; Changed tells the workplace's
 * window that a tool window was docked or removed.
 */
using System;
using System.Collections.Generic;
using Torderel.Framework.Diagnostics;

namespace Torderel.Arbeitsplatz.Core.Interface.Services
{
    public class DockBarGroup
    {
        private readonly List<DockBarToolWindow> windows = new List<DockBarToolWindow>();

        public IList<DockBarToolWindow> Windows => windows.AsReadOnly();

        public event EventHandler Changed;

        public void AddWindow(DockBarToolWindow window)
        {
            window.Group?.RemoveWindow(window);
            windows.Add(window);
            window.Group = this;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Undocks the tool window: it leaves the group and is no longer shown.</summary>
        public void RemoveWindow(DockBarToolWindow window)
        {
            if (!windows.Remove(window))
                return;
            window.Group = null;
            Tracer.Information("Torderel.Arbeitsplatz.DockBar", "Removed the window {0} from the dock bar", window.Key);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
