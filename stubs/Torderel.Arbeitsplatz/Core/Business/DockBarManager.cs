/*
 * Stand-in implementation of the workplace host's dock bar (see IDockBarManager): the host docks a
 * view with AddWindow into the one group of the stand-in (a view docked again under its key takes
 * the place of the one before).
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torderel.Arbeitsplatz.Core.Interface.Services;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;

namespace Torderel.Arbeitsplatz.Core.Business
{
    [Service(typeof(IDockBarManager))]
    public sealed class DockBarManager : IDockBarManager
    {
        private readonly Dictionary<string, IDockBarWindow> windows = new Dictionary<string, IDockBarWindow>();

        public DockBarGroup Group { get; } = new DockBarGroup();

        public IDockBarWindow GetWindow(string key)
        {
            IDockBarWindow window;
            windows.TryGetValue(key, out window);
            Tracer.Information("Torderel.Arbeitsplatz.DockBar", "Window {0}: {1}", key, window == null ? "not docked" : "docked");
            return window;
        }

        public IDockBarWindow AddWindow(string key, Control control)
        {
            IDockBarWindow docked;
            if (windows.TryGetValue(key, out docked) && docked.ToolWindow.Group != null)
                docked.ToolWindow.Group.RemoveWindow(docked.ToolWindow);
            var window = new DockBarWindow(key, new DockBarToolWindow(key, control));
            Group.AddWindow(window.ToolWindow);
            windows[key] = window;
            return window;
        }

        private sealed class DockBarWindow : IDockBarWindow
        {
            public DockBarWindow(string key, DockBarToolWindow toolWindow)
            {
                Key = key;
                ToolWindow = toolWindow;
            }

            public string Key { get; }

            public DockBarToolWindow ToolWindow { get; }
        }
    }
}
