/*
 * Stand-in for the shared progress dialog of the classic TORDEREL DMS programs: a small window with
 * a text, a progress bar and a cancel button, shown beside the work, which runs on the same thread.
 * Each step lets the window handle its messages, so a click on cancel sets Cancelled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TORDEREL.DMS.Base
{
    public static class ProgressManager
    {
        private static Form dialog;
        private static Label label;
        private static ProgressBar bar;
        private static Button cancel;

        public static bool Cancelled { get; private set; }

        public static string DialogTitle
        {
            set { dialog.Text = value; }
        }

        public static bool CancelVisible
        {
            set { cancel.Visible = value; }
        }

        public static ProgressData CurrentProgressData
        {
            set
            {
                label.Text = value.Text;
                Application.DoEvents();
            }
        }

        public static void CreateProgressDialog()
        {
            Cancelled = false;
            dialog = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(360, 110),
                MaximizeBox = false,
                MinimizeBox = false,
                ShowInTaskbar = false
            };
            label = new Label { Location = new Point(12, 10), Size = new Size(336, 34) };
            bar = new ProgressBar { Location = new Point(12, 48), Size = new Size(336, 18), Step = 1 };
            cancel = new Button { Text = "Abbrechen", Location = new Point(273, 76) };
            cancel.Click += delegate { Cancelled = true; };
            dialog.Controls.AddRange(new Control[] { label, bar, cancel });
        }

        public static void ShowProgressDialog(Form parent)
        {
            dialog.Show(parent);
            Application.DoEvents();
        }

        public static void AddProgress(ProgressData[] steps, ProgressControlType type)
        {
            bar.Value = 0;
            bar.Maximum = steps.Length;
        }

        public static void PerformStep()
        {
            bar.PerformStep();
            Application.DoEvents();
        }

        public static void CloseProgress()
        {
            bar.Value = bar.Maximum;
        }

        public static void CloseProgressDialog()
        {
            dialog.Close();
            dialog.Dispose();
        }
    }
}
