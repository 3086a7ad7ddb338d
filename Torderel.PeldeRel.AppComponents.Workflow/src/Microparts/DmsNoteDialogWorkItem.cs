/*
 * Runs a modal dialog in which the user edits a note, and returns the dialog result and the edited
 * text. Callers set up the dialog through Init and the Set methods, which write into a shared
 * note-dialog state handler taken from the work item's services. They then call ShowNoteDialog and
 * afterwards read GetNoteText. The view and an SDI workspace are created during initialisation; on
 * termination they are removed and the state handler is reset. The button result reaches this
 * class through the work item's State, not through a return value of Show.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.NoteDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Resources;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;

#endregion

namespace Torderel.PeldeRel.AppComponents.Workflow.Microparts
{
    [WorkItem(typeof(IDmsNoteDialogWorkItem))]
    public sealed class DmsNoteDialogWorkItem : DmsBaseMicropartWorkItem, IDmsNoteDialogWorkItem
    {
        /// <summary>
        /// Minimum and maximum window sizes, applied only when the view supplies no layout info of
        /// its own.
        /// </summary>
        private static readonly Size DefaultMinimumSize = new Size(640, 300);
        private static readonly Size DefaultMaximumSize = new Size(1024, 600);

        #region construction

        /// <summary> workitem Init - description in <see cref="IDmsNoteDialogWorkItem"/> </summary>
        public void Init(string bemerkung, string modifyStamp, NoteDialogMode mode)
        {
            try
            {
                // Stores the original note text, modify stamp and mode on the shared state
                // handler; a later SetNoteText call overwrites the same OriginalNoteText.
                GuardNoteDialogStateHandler(true);

                NoteDialogStateHandler.OriginalNoteText = bemerkung;
                NoteDialogStateHandler.ModifyStamp = modifyStamp;
                NoteDialogStateHandler.Mode = mode;
            }
            catch (Exception ex)
            {
                // ShowNoteDialog handles exceptions the same way. System exceptions pass through
                // without being recorded; others are recorded. A DmsAppComponentsWorkflowException
                // is rethrown as it is, and anything else is wrapped in one, so callers only need
                // to catch that type.
                if (ex.IsSystemException())
                {
                    // no need to handle here!
                    throw;
                }

                DmsRecorder.RecordError(Reasons.FunctionalDebug, NoteDialogModule.WorkItemInit, TraceCategory.Microparts,
                    ex);
                if (ex.IsOfType<DmsAppComponentsWorkflowException>())
                {
                    throw;
                }

                throw new DmsAppComponentsWorkflowException("Error in workitem Init -> see inner-exception!", ex);
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Set in InitializeSmartParts and cleared by ReleaseSmartParts; it is passed to Show and
        /// probed for layout info.
        /// </summary>
        private ISmartPart NoteDialogView { get; set; }

        private IWorkspace NoteDialogWorkspace { get; set; }

        private IDmsNoteDialogStateHandler _noteDialogStateHandler;
        /// <summary>
        /// Fetched lazily from Services on first access and cached; if the lookup yields null, the
        /// next access tries again.
        /// </summary>
        private IDmsNoteDialogStateHandler NoteDialogStateHandler
        {
            get
            {
                if (_noteDialogStateHandler == null)
                {
                    _noteDialogStateHandler = Services.Get<IDmsNoteDialogStateHandler>();
                }

                return _noteDialogStateHandler;
            }
        }

        private string _dialogTitle;
        /// <summary>
        /// A null or empty value makes the getter load the caption from resources and cache it, so
        /// SetTitle(null) or SetTitle("") brings back the default caption.
        /// </summary>
        private string DialogTitle
        {
            get
            {
                if (string.IsNullOrEmpty(_dialogTitle))
                {
                    _dialogTitle = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_Microparts_NoteDialog_Caption",
                        "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
                }

                return _dialogTitle;
            }
            set { _dialogTitle = value; }
        }

        #endregion

        #region interface implementations - IDmsNoteDialogWorkItem (public)

        /// <summary> workitem SetTitle - description in <see cref="IDmsNoteDialogWorkItem"/> </summary>
        public void SetTitle(string title)
        {
            // can be "null"!
            DialogTitle = title;
        }

        /// <summary> workitem SetSubject - description in <see cref="IDmsNoteDialogWorkItem"/> </summary>
        public void SetSubject(string subject)
        {
            // Throws a DmsAppComponentsWorkflowException when no state handler can be obtained,
            // instead of failing with a null reference in the assignment.
            GuardNoteDialogStateHandler();
            NoteDialogStateHandler.Subject = subject;
        }

        /// <summary> workitem SetNumber - description in <see cref="IDmsNoteDialogWorkItem"/> </summary>
        public void SetNumber(string number)
        {
            GuardNoteDialogStateHandler();
            NoteDialogStateHandler.Number = number;
        }

        /// <summary> workitem SetNoteText - description in <see cref="IDmsNoteDialogWorkItem"/> </summary>
        public void SetNoteText(string noteText)
        {
            GuardNoteDialogStateHandler();
            NoteDialogStateHandler.OriginalNoteText = noteText;
        }

        /// <summary> workitem ShowNoteDialog - description in <see cref="IDmsNoteDialogWorkItem"/> </summary>
        public NoteDialogResult ShowNoteDialog(bool visible)
        {
            // Starts as Cancel, so ShowNoteDialog(false) returns Cancel without showing anything,
            // although the state handler is still checked.
            NoteDialogResult result = NoteDialogResult.Cancel;

            try
            {
                using (
                    IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.FunctionalDebug,
                        NoteDialogModule.WorkItemShowNoteDialog, visible.ToString(CultureInfo.CurrentCulture),
                        TraceCategory.Microparts, this))
                {
                    GuardNoteDialogStateHandler();

                    if (visible)
                    {
                        // The window is modal, so Show blocks until the dialog closes, and only
                        // then is the result read back from State.
                        ISmartPartInfo windowInfo = GetNoteDialogLayoutInfo();
                        NoteDialogWorkspace.Show(ToSmartPartControl(NoteDialogView), windowInfo);

                        result = SetDialogResultFromState();
                        recorderScope.RecordInformation(result.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.IsSystemException())
                {
                    // no need to handle here!
                    throw;
                }

                DmsRecorder.RecordError(Reasons.FunctionalDebug, NoteDialogModule.WorkItemShowNoteDialog,
                    TraceCategory.Microparts, ex);
                if (ex.IsOfType<DmsAppComponentsWorkflowException>())
                {
                    throw;
                }

                throw new DmsAppComponentsWorkflowException("Error in ShowNoteDialog -> see inner-exception!", ex);
            }

            return result;
        }

        /// <summary> workitem GetNoteText - description in <see cref="IDmsNoteDialogWorkItem"/> </summary>
        public string GetNoteText()
        {
            GuardNoteDialogStateHandler();

            // Returns the handler's ResultingNoteText, not the OriginalNoteText set through Init
            // or SetNoteText.
            return NoteDialogStateHandler.ResultingNoteText;
        }

        #endregion

        #region overrides / event-handlers

        protected override void InitializeSmartParts()
        {
            using (
                IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug,
                    NoteDialogModule.InitializeSmartParts, null, TraceCategory.Microparts, this))
            {
                // Created before base initialisation, with this work item as owner; ShowNoteDialog
                // and GetNoteDialogLayoutInfo both use it.
                NoteDialogView =
                    SmartPartManager.AddNewSmartPart("Microparts.NoteDialogView",
                        "Microparts.NoteDialogView", this);
                recorderScope.RecordInformation("smartpart 'NoteDialogView' created");

                base.InitializeSmartParts();
            }
        }

        protected override void InitializeWorkspaces()
        {
            using (
                IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug,
                    NoteDialogModule.InitializeWorkspaces, null, TraceCategory.Microparts, this))
            {
                // The SDI workspace that hosts the view is created here, then base initialisation
                // runs; ReleaseWorkspaces removes it on termination.
                NoteDialogWorkspace = WorkspaceManager.AddNewWorkspace(
                    "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace",
                    "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);
                recorderScope.RecordInformation("SDI workspace created");

                base.InitializeWorkspaces();
            }
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            using (
                DmsRecorder.RecordScope(Reasons.FunctionalDebug, NoteDialogModule.OnTerminating, null, TraceCategory.Microparts,
                    this))
            {
                // Removes the view before the workspace that hosts it, then resets the state
                // handler, all before the base class terminates.
                ReleaseSmartParts();
                ReleaseWorkspaces();
                TerminateWorkItems();

                base.OnTerminating(args);
            }
        }

        #endregion

        #region helper methods - ShowNoteDialog()

        /// <summary>
        /// With initialize true the null check is skipped entirely; otherwise reading the property
        /// also triggers the lazy service lookup.
        /// </summary>
        private void GuardNoteDialogStateHandler(bool initialize = false)
        {
            if (!initialize && NoteDialogStateHandler == null)
            {
                throw new DmsAppComponentsWorkflowException("note-dialog state-handler is <null>!");
            }
        }

        /// <summary>
        /// Uses the view's own WindowSmartPartInfo when it provides one; otherwise it builds a
        /// window with the default size range and no minimise or maximise boxes. The title, modal
        /// flag and icon are then always set here, overriding the view's values.
        /// </summary>
        private ISmartPartInfo GetNoteDialogLayoutInfo()
        {
            WindowSmartPartInfo windowInfo = null;

            // first:  ask the control itself for layout-info
            ISmartPartInfoProvider p = ToSmartPartControl(NoteDialogView) as ISmartPartInfoProvider;
            if (p != null)
            {
                windowInfo = p.GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
            }

            // well default-handling for case-0
            if (windowInfo == null)
            {
                windowInfo = new WindowSmartPartInfo {MinimizeBox = false, MaximizeBox = false, MinimumSize = DefaultMinimumSize, MaximumSize = DefaultMaximumSize};
            }

            // config from code here
            windowInfo.Title = DialogTitle;
            windowInfo.Modal = true;
            windowInfo.Icon = ResourceDataManager.Get<Icon>("PI_Dokumentenmanagement_System",
                "Torderel.PeldeRel.AppComponents.Microparts.Resources.Image");

            return windowInfo;
        }

        private NoteDialogResult SetDialogResultFromState()
        {
            NoteDialogResult result = NoteDialogResult.Cancel;
            try
            {
                // The unboxing cast needs an int stored under this key. A value with no matching
                // NoteDialogResult member, such as an int beyond the defined ones, yields Cancel.
                var state = (int) State["Microparts.State.DialogResult"];

                if (Enum.IsDefined(typeof(NoteDialogResult), state))
                {
                    result = (NoteDialogResult)state;
                }
                else
                {
                    result = NoteDialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                // System exceptions propagate; any other failure is recorded and the method
                // returns Cancel.
                if (ex.IsSystemException())
                {
                    // no need to handle here!
                    throw;
                }

                DmsRecorder.RecordError(Reasons.FunctionalDebug, NoteDialogModule.SetDialogResultFromState,
                    TraceCategory.Microparts, ex);
            }

            return result;
        }

        #endregion

        #region helper methods - OnTerminating()

        private void ReleaseSmartParts()
        {
            if (NoteDialogView != null)
            {
                SmartPartManager.RemoveSmartPart(NoteDialogView, this);
                NoteDialogView = null;
            }
        }

        private void ReleaseWorkspaces()
        {
            if (NoteDialogWorkspace != null)
            {
                WorkspaceManager.RemoveWorkspace(NoteDialogWorkspace, this);
                NoteDialogWorkspace = null;
            }
        }

        private void TerminateWorkItems()
        {
            // Checks the backing field rather than the property, so termination resets the handler
            // only if one was already fetched and never triggers a service lookup.
            if (_noteDialogStateHandler != null)
            {
                NoteDialogStateHandler.Reset();
            }
        }

        #endregion
    }
}
