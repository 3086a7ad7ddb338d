/*
 * Gives derived dialogs a lazily resolved settings service and a focus helper. After the current
 * message, the helper waits the configured activation delay, brings the form to the front, waits
 * the focusing delay and focuses a given control. The control travels as the posted state, and any
 * exception inside the callback is discarded.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.OI.UseCases.Presentation.Services;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs
{
    public class OiDialogBaseForm : Form
    {
        private IOiSettingsService _oiSettingsService;

        protected IOiSettingsService SettingsService
        {
            get
            {
                return _oiSettingsService ?? (_oiSettingsService = DmsServiceProvider.GetService<IOiSettingsService>());
            }
        }

        /// <summary>
        /// Does nothing without a WindowsForms synchronization context. A null control still brings
        /// the form forward but focuses nothing.
        /// </summary>
        protected void ForceForgroundAndFocused(Control focusControl)
        {
            var context = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
            if (context != null)
            {
                context.Post(async (state) =>
                {
                    try
                    {
                        //workaround for erroneous WCF call (mail item not available) in office thread
                        await System.Threading.Tasks.Task.Delay(SettingsService.OiSettings.InfrastructureSettings.DelayForWindowActivation);

                        NativeMethods.SetForegroundWindow(Handle);
                        NativeMethods.BringWindowToTop(this.Handle);

                        // workaround for postmessage threading problems: delay on foreground view done
                        await System.Threading.Tasks.Task.Delay(SettingsService.OiSettings.InfrastructureSettings.DelayForControlFocusing);

                        (state as Control)?.Focus();
                    }
                    catch
                    {
                    }
                }, focusControl);
            }
        }
    }
}
