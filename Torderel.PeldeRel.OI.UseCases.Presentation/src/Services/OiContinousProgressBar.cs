/*
 * Shows a progress window for a long-running action of the office integration while the action
 * runs on the caller's thread: ShowContinousProgressBar starts a thread of its own that shows an
 * OiContinousProgressForm with the initial text and returns this controller. The controller
 * reports texts and the working, success, failure and cancel states to the form through the
 * form's synchronization context; disposing it waits the close delay (set at start or by
 * CancelDelayOnClose, in milliseconds) and closes the form, which ends its thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Torderel.PeldeRel.OI.UseCases.Presentation.ProgressReporting;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Services
{
    [DmsService(typeof(IOiContinousProgress))]
    public sealed class OiContinousProgressBar : IOiContinousProgress, IOiProgress<string>, IDisposable
    {
        private readonly ManualResetEventSlim formLoaded = new ManualResetEventSlim(false);
        private OiContinousProgressForm form;
        private Thread thread;
        private int closeDelay;

        internal WindowsFormsSynchronizationContext ProgressBarContext { get; set; }

        public IDisposable ShowContinousProgressBar(string initialText, int withCloseDelay = 0)
        {
            var progressBar = new OiContinousProgressBar { closeDelay = withCloseDelay };
            var threadId = NativeMethods.GetCurrentThreadId();
            progressBar.thread = new Thread(() =>
            {
                progressBar.form = new OiContinousProgressForm(progressBar, initialText, threadId);
                progressBar.form.Load += (sender, e) => progressBar.formLoaded.Set();
                Application.Run(progressBar.form);
            }) { IsBackground = true, Name = "OiContinousProgress" };
            progressBar.thread.SetApartmentState(ApartmentState.STA);
            progressBar.thread.Start();
            progressBar.formLoaded.Wait(5000);
            return progressBar;
        }

        public void Report(string value) => Post(f => f.UpdateProgressText(value));

        public void SetSuccessStatus() => Post(f => f.SetSuccessStatus());

        public void SetFailureState() => Post(f => f.SetFailureState());

        public void SetCancelState() => Post(f => f.SetCancelState());

        public void SetWorkingState() => Post(f => f.SetWorkingState());

        public void CancelDelayOnClose(int waitOnCloseDelay = 0)
        {
            closeDelay = waitOnCloseDelay;
        }

        public void Dispose()
        {
            using (DmsRecorder.RecordScope(Reasons.Information, OpCodes.UseCasePresentationModule.TerminateProgressBarThread, null, null, this))
            {
                if (closeDelay > 0)
                    Thread.Sleep(closeDelay);
                Post(f => f.Close());
                thread?.Join(5000);
                formLoaded.Dispose();
            }
        }

        private void Post(Action<OiContinousProgressForm> action)
        {
            var target = form;
            if (target != null && ProgressBarContext != null)
                ProgressBarContext.Post(state => action(target), null);
        }
    }
}
