/*
 * The host stand-in's window workspace: it shows each smart part in a window of its own, set up
 * from a WindowSmartPartInfo (modal windows are shown as dialogs; without a size of the info, the
 * window takes the smart part's size). A page of the settings dialog
 * (IPropertyPageBase) is shown as that dialog: it reads its settings first, and the buttons OK
 * (check and save, then close) and Cancel (close) are added below it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.MicroParts;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Forms;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public class WindowWorkspace : IWorkspace
    {
        private readonly Dictionary<Control, Form> windows = new Dictionary<Control, Form>();

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = ControlOf(smartPart);
            Form window;
            if (!windows.TryGetValue(control, out window))
            {
                window = new Form { Text = smartPartInfo?.Title ?? control.Text };
                var info = smartPartInfo as WindowSmartPartInfo;
                if (info != null)
                {
                    window.ControlBox = info.ControlBox;
                    window.MinimizeBox = info.MinimizeBox;
                    window.MaximizeBox = info.MaximizeBox;
                    window.ShowIcon = info.ShowIcon;
                    window.ShowInTaskbar = info.ShowInTaskbar;
                    window.FormBorderStyle = info.BorderStyle;
                    window.StartPosition = info.StartPosition;
                    window.AcceptButton = info.AcceptButton;
                    window.CancelButton = info.CancelButton;
                    if (info.Icon != null)
                        window.Icon = info.Icon;
                    window.ClientSize = info.Size ?? control.Size;
                    if (info.MinimumSize.HasValue)
                        window.MinimumSize = info.MinimumSize.Value;
                    if (info.MaximumSize.HasValue)
                        window.MaximumSize = info.MaximumSize.Value;
                    if (info.Location.HasValue)
                        window.Location = info.Location.Value;
                }
                else
                {
                    window.ClientSize = control.Size;
                }
                control.Dock = DockStyle.Fill;
                window.Controls.Add(control);
                var page = control as IPropertyPageBase;
                if (page != null)
                    AddDialogButtons(window, page);
                window.FormClosed += (sender, e) => windows.Remove(control);
                windows[control] = window;
                if (info != null && info.Modal)
                {
                    window.ShowDialog();
                    return;
                }
            }
            window.Show();
        }

        public void Activate(object smartPart)
        {
            Form window;
            if (windows.TryGetValue(ControlOf(smartPart), out window))
                window.Activate();
        }

        public void Close(object smartPart)
        {
            Form window;
            if (windows.TryGetValue(ControlOf(smartPart), out window))
                window.Close();
        }

        /// <summary>The smart part of the window that is active.</summary>
        public object ActiveSmartPart
        {
            get
            {
                foreach (var entry in windows)
                {
                    if (entry.Value == Form.ActiveForm)
                        return entry.Key;
                }
                return null;
            }
        }

        private static void AddDialogButtons(Form window, IPropertyPageBase page)
        {
            page.ReadData();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Abbrechen", Name = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", Name = "OK" };
            ok.Click += (sender, e) =>
            {
                if (page.ValidateData() && page.Persist())
                    window.DialogResult = DialogResult.OK;
            };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            window.Controls.Add(buttons);
            window.ClientSize = new Size(window.ClientSize.Width, window.ClientSize.Height + buttons.Height);
            window.AcceptButton = window.AcceptButton ?? ok;
            window.CancelButton = window.CancelButton ?? cancel;
        }

        internal static Control ControlOf(object smartPart)
        {
            return (smartPart as ISmartPart)?.PlatformObject as Control ?? (Control)smartPart;
        }
    }
}
