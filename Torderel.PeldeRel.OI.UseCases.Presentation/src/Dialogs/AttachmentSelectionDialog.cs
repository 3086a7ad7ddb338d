/*
 * Shows a modal picker that lists a mail item's attachments as checked rows and returns the rows
 * still checked when the user confirms. SelectAttachments drives the whole flow. It fills the
 * subject label and the list, enables the bulk check buttons, finds the host window to use as
 * owner and blocks in ShowDialog. Only a DialogResult of OK leads to reading the checked rows
 * back. Each row keeps its attachment adapter in Tag, which is how checked rows map back to the
 * caller's objects. After load, a posted callback waits the configured delays, brings the window
 * to the front and focuses the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.OI.UseCases.Presentation.Services;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using OpCodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs
{
    #region class AttachmentSelectionDialog

    /// <summary>
    /// Form to display to actual Outlook-items for selection.
    /// </summary>
    [DmsService(typeof(IOiAttachmentSelectionDialog))]
    public partial class AttachmentSelectionDialog
        : Form, IOiAttachmentSelectionDialog
    {
        #region fields

        /// <summary>
        /// Cached settings service, resolved on first use by SettingsService.
        /// </summary>
        private IOiSettingsService _oiSettingsService;

        #endregion fields

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentSelectionDialog"/> class.
        /// </summary>
        public AttachmentSelectionDialog()
        {
            this.InitializeComponent();
        }
        #endregion ctor

        #region public methods

        /// <summary>
        /// Select atachments.
        /// </summary>
        /// <param name="outlookItem">The Outlook item.</param>
        /// <param name="attachments">The attachments.</param>
        /// <returns></returns>
        public IReadOnlyList<IOfficeAttachmentAdapter> SelectAttachments(IOfficeDocumentAdapter outlookItem, IReadOnlyList<IOfficeAttachmentAdapter> attachments)
        {
            // Stays null unless the user confirms, so cancelling or closing the window yields null
            // rather than an empty list.
            IList<IOfficeAttachmentAdapter> selectedAttachments = null;

            if(outlookItem == null)
            {
                throw new ArgumentNullException("outlookItem", "NO Outlook-item given!");
            }

            // Everything inside is recorded as one user-interaction scope keyed by the item name.
            // The scope is disposed whether the dialog returns normally or throws.
            using(IRecorderScope recorder = DmsRecorder.RecordScope(
                                                Reasons.UserInteraction,
                                                OpCodes.UseCasePresentationModule.SelectAttachments,
                                                outlookItem.Name,
                                                null,
                                                this))
            {
                // SetAttachments appends rows without clearing the list, so each call on the same
                // instance adds to the rows it already holds.
                this.SetSubject(outlookItem);
                this.SetAttachments(attachments);
                recorder.RecordInformation("input-data SET");

                // Must run after SetAttachments because it reads the row count. With no
                // attachments both bulk buttons stay disabled, as set in the designer.
                this.UpdataControlStates();
                recorder.RecordInformation("Control-states updated");

                // GetWindowParent returns null when no host window is found, and using accepts
                // null. Disposing the wrapper afterwards releases the borrowed handle without
                // destroying the host window.
                using(var ownerWindow = OfficeApplicationDialogParent.GetWindowParent())
                {
                    // Blocks until the form closes. OK comes from buttonOk's DialogResult. The
                    // cancel button, Escape (through CancelButton) and the title bar close all
                    // give Cancel.
                    DialogResult dialogResult = this.ShowDialog(ownerWindow);

                    recorder.RecordInformation(string.Format("dialogResult = {0}", dialogResult));

                    if(dialogResult == DialogResult.OK)
                    {
                        selectedAttachments = this.GetSelectedAttachments();
                    }
                }
            }

            // The List built by ToList implements IReadOnlyList, so the cast keeps the same
            // instance, and a null passes through as null. Example: three rows, the second
            // unchecked, OK pressed: the first and third adapters are returned in list order.
            return selectedAttachments as IReadOnlyList<IOfficeAttachmentAdapter>;
        }

        #endregion public methods

        #region protected methods

        /// <summary>
        /// Posts the focus handling so it runs after the current message completes, once the window
        /// exists. Without a WindowsForms synchronization context nothing is posted, and only the
        /// focusing in OnShown applies.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            SynchronizationContext context = SynchronizationContext.Current as WindowsFormsSynchronizationContext;
            if (context != null)
            {
                // The lambda starts through the posted UI context, so each await resumes on the UI
                // thread and Handle and the list view are touched on their own thread.
                context.Post(async state =>
                {
                    //workaround for erroneous WCF call (mail item not available) in office thread
                    await System.Threading.Tasks.Task.Delay(SettingsService.OiSettings.InfrastructureSettings.DelayForWindowActivation);

                    // Both delays come from infrastructure settings. Foreground and z-order are
                    // forced on the form's handle between the two waits.
                    NativeMethods.SetForegroundWindow(Handle);
                    NativeMethods.BringWindowToTop(Handle);

                    // workaround for postmessage threading problems: delay on foreground view done
                    await System.Threading.Tasks.Task.Delay(SettingsService.OiSettings.InfrastructureSettings.DelayForControlFocusing);

                    // Repeats the focusing and first-row selection done in OnShown, now after the
                    // window has been brought to the front.
                    listViewAttachments.Focus();

                    // delay after set focus
                    await System.Threading.Tasks.Task.Delay(10);

                    // Guards the empty list, where Items[0] would throw.
                    if(listViewAttachments.Items.Count > 0)
                    {
                        listViewAttachments.Items[0].Selected = true;
                    }
                }, null);
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Shown"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        /// <filterpriority>1</filterpriority>
        protected override void OnShown(EventArgs e)
        {
            // Repaints, then focuses the list and highlights the first row so keyboard input lands
            // there at once. Selecting a row does not change its Checked state.
            this.Invalidate();

            listViewAttachments.Focus();

            if(listViewAttachments.Items.Count > 0)
            {
                listViewAttachments.Items[0].Selected = true;
            }

            base.OnShown(e);
        }

        /// <summary>
        /// Resolves the service on first access. If the provider returns null, the field stays null
        /// and the next access asks again.
        /// </summary>
        private IOiSettingsService SettingsService
        {
            get
            {
                if (_oiSettingsService == null)
                {
                    _oiSettingsService = DmsServiceProvider.GetService<IOiSettingsService>();
                }

                return _oiSettingsService;
            }
        }
        #endregion protected methods

        #region private methods

        private void SetSubject(IOfficeDocumentAdapter outlookItem)
        {
            if (outlookItem == null)
            {
                throw new ArgumentNullException("outlookItem", "NO Outlook-item given!");
            }

            // A null or empty name shows a fixed placeholder text instead of a blank label.
            this.labelItemSubject.Text = (string.IsNullOrEmpty(outlookItem.Name) ? "<kein Betreff>" : outlookItem.Name);
        }

        private void SetAttachments(IReadOnlyList<IOfficeAttachmentAdapter> attachments)
        {
            // Null or empty input adds nothing, which leaves the list empty and the bulk buttons
            // disabled.
            if(attachments != null && attachments.Count > 0)
            {
                foreach(IOfficeAttachmentAdapter attachment in attachments)
                {
                    // Every row starts checked, so pressing OK at once returns all attachments.
                    // Tag keeps the adapter for GetSelectedAttachments.
                    ListViewItem item = new ListViewItem
                                            {
                                                Checked = true,
                                                Text = attachment.FileName,
                                                Tag = attachment
                                            };

                    this.listViewAttachments.Items.Add(item);
                }
            }
        }

        private IList<IOfficeAttachmentAdapter> GetSelectedAttachments()
        {
            IList<IOfficeAttachmentAdapter> selectedAttachments = null;

            // With no rows the result is null. With rows but none checked it is an empty list.
            if(this.listViewAttachments.Items.Count > 0)
            {
                // Takes the checked rows in display order and unwraps each Tag back to its
                // adapter.
                selectedAttachments = this.listViewAttachments.Items.Cast<ListViewItem>()
                                          .Where(item => item.Checked).Select(item => item.Tag as IOfficeAttachmentAdapter)
                                                                      .ToList();
            }

            return selectedAttachments;
        }

        private void UpdataControlStates()
        {
            this.buttonSelectAll.Enabled = (this.listViewAttachments.Items.Count > 0);
            this.buttonDeselectAll.Enabled = (this.listViewAttachments.Items.Count > 0);
        }

        /// <summary>
        /// Sets the check box on every row. Both bulk buttons use it, and it does nothing on an
        /// empty list.
        /// </summary>
        private void SetAttachmentsSelectionState(bool selected)
        {
            if(this.listViewAttachments.Items.Count > 0)
            {
                foreach(ListViewItem item in this.listViewAttachments.Items)
                {
                    item.Checked = selected;
                }
            }
        }

        #endregion private methods

        #region event handler

        /// <summary>
        /// buttonOk already carries DialogResult.OK, so closing here keeps that result for
        /// ShowDialog.
        /// </summary>
        private void OnButtonOkClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the warning if the message service can be resolved, then closes. The result stays
        /// Cancel from the button's DialogResult, so SelectAttachments returns null. Closing
        /// through the title bar does not run this handler, so no warning appears.
        /// </summary>
        private void OnButtonCancelClicked(object sender, EventArgs e)
        {
            IOiOnOffMessageService messageService = DmsServiceProvider.GetService<IOiOnOffMessageService>();
            if (messageService != null)
            {
                messageService.ShowWarningMessage(OiUiGlobals.OnOffMessages.CancelAttachmentsSelection, OiUiGlobals.Messages.CancelAttachmentsSelection, false);
            }
            Close();
        }

        private void OnButtonSelectAllClicked(object sender, EventArgs e)
        {
            this.SetAttachmentsSelectionState(true);
        }

        private void OnButtonDeselectAllClicked(object sender, EventArgs e)
        {
            this.SetAttachmentsSelectionState(false);
        }

        #endregion event handler
    }

    #endregion class AttachmentSelectionDialog
}
