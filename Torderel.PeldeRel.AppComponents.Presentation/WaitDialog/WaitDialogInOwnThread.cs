/*
 * A wait dialog in a thread of its own: the title, an indeterminate progress bar, the sub-status
 * line that the caller sets while it works and, when the caller allows it, a Cancel button that
 * cancels the dialog's token. A delay, when given, shows the dialog only after that many
 * milliseconds (not at all when it is closed before). Close ends the dialog and its thread.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog;

namespace Torderel.PeldeRel.AppComponents.Presentation.WaitDialog
{
    public sealed class WaitDialogInOwnThread : IWaitDialogInOwnThread
    {
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        /// <summary>
        /// Set by Close; Run checks it during the delay and again once the form is shown, so a
        /// close that comes early stops or ends the dialog.
        /// </summary>
        private readonly ManualResetEvent closed = new ManualResetEvent(false);
        /// <summary>
        /// Guards form, subStatus and subStatusText between the caller's thread and the dialog
        /// thread.
        /// </summary>
        private readonly object sync = new object();
        private readonly Thread thread;
        private Form form;
        private Label subStatus;
        /// <summary>
        /// Kept so that text set before the form exists is shown when it appears.
        /// </summary>
        private string subStatusText;

        public WaitDialogInOwnThread(string title, bool canCancel, int? showDelayMilliseconds, bool topMost)
        {
            // With no delay, WaitOne(0) returns at once and the dialog opens straight away.
            thread = new Thread(() => Run(title, canCancel, showDelayMilliseconds ?? 0, topMost)) { IsBackground = true, Name = "WaitDialog" };
            // Windows Forms needs a single-threaded apartment for its UI thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public string SubStatusText
        {
            get { return subStatusText; }
            set
            {
                lock (sync)
                {
                    subStatusText = value;
                    // Before the handle exists the text is only stored; the Shown handler copies
                    // it. BeginInvoke runs the change on the dialog thread.
                    if (form != null && form.IsHandleCreated)
                        form.BeginInvoke((Action)(() => subStatus.Text = value));
                }
            }
        }

        public CancellationToken CancellationToken => cancellation.Token;

        public void Close()
        {
            lock (sync)
            {
                // The flag is set before anything else, so Run returns if it is still in the
                // delay, and the Shown handler closes a form whose handle is not yet created.
                closed.Set();
                if (form != null && form.IsHandleCreated)
                    form.BeginInvoke((Action)form.Close);
            }
            // Waits at most five seconds; the thread is a background thread and does not keep the
            // process alive.
            thread.Join(5000);
        }

        private void Run(string title, bool canCancel, int showDelayMilliseconds, bool topMost)
        {
            // With a delay of 500 and Close called after 200, WaitOne returns true at 200 and no
            // dialog is ever built.
            if (closed.WaitOne(showDelayMilliseconds))
                return;
            var dialog = new Form
            {
                Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, ControlBox = false, ShowInTaskbar = false, TopMost = topMost,
                StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(420, canCancel ? 110 : 76)
            };
            var progress = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Top, Height = 22 };
            var status = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(4) };
            // The progress bar, added last, docks first and takes the top edge, with the status
            // line below it.
            dialog.Controls.Add(status);
            dialog.Controls.Add(progress);
            if (canCancel)
            {
                var cancel = new Button { Name = "Cancel", Text = "Abbrechen", Dock = DockStyle.Bottom };
                cancel.Click += (sender, e) =>
                {
                    cancellation.Cancel();
                    // The button is pressed only once; the dialog stays open until the caller
                    // closes it.
                    cancel.Enabled = false;
                };
                dialog.Controls.Add(cancel);
            }
            // Covers a Close that came after the form was published but before its handle existed,
            // when Close could not post to it.
            dialog.Shown += (sender, e) =>
            {
                lock (sync)
                {
                    status.Text = subStatusText;
                    if (closed.WaitOne(0))
                        dialog.Close();
                }
            };
            lock (sync)
            {
                form = dialog;
                subStatus = status;
            }
            // Runs a message loop on this thread until the dialog closes.
            Application.Run(dialog);
            // Clearing form keeps later SubStatusText and Close calls from posting to a closed
            // form.
            lock (sync)
                form = null;
            dialog.Dispose();
        }
    }
}
