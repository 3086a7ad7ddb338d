/*
 * Shows the field mappings of one office integration profile in an SDI window and ends either by
 * keeping the edits or by restoring the mappings captured when the dialog opened. The action
 * context routes the view's save and cancel actions to SaveFieldMappings and CancelFieldMapping.
 * On run, the work item puts the profile and the application name into its State. On cancel, it
 * finds the matching profile in a list held in the parent's State and copies the snapshot's
 * mappings into it. Activation and deactivation each publish the action context on their topic.
 */
namespace PeldeRel.Configuration.Workflow.OfficeIntegration
{
    using System;
    using System.Collections.Generic;

    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using OiProfileTypes = Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using PeldeRel.Configuration.Interface;
    using Torderel.Framework.ActionModel;
    using Torderel.Framework.Configuration;
    using Torderel.Framework.EventModel;
    using Torderel.Framework.ObjectBuilder;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.PresentationModel.Workspaces;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.WorkItemModel;

    /// <summary>
    /// Created through Items.AddNew in OnInitialized, which supplies the work item through the
    /// service dependency; the ActionTarget names bind the save and cancel actions to the two
    /// methods below.
    /// </summary>
    [ActionContext("WorkItem")]
    public sealed class OfficeIntegrationFieldMappingActionContext
    {
        private readonly OfficeIntegrationFieldAssignmentWorkItem workItem;

        public OfficeIntegrationFieldMappingActionContext([ServiceDependency()] OfficeIntegrationFieldAssignmentWorkItem workItem)
        {
            this.workItem = workItem;
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationSaveFieldMapping")]
        public void Save()
        {
            this.workItem.SaveFieldMappings();
        }

        [ActionTarget("PeldeRel.Configuration.Presentation.OfficeIntegrationCancelFieldMapping")]
        public void Close()
        {
            this.workItem.CancelFieldMapping();
        }
    }

    public sealed class OfficeIntegrationFieldAssignmentWorkItem : UIWorkItem
    {
        private ISmartPart smartPart;
        private IShellWorkspace shellWorkspace;
        /// <summary>
        /// The profile being edited; it is put into State and never replaced, and on cancel only
        /// the matching entry in the parent's list gets its mappings back.
        /// </summary>
        private readonly OiProfileTypes.OiProfileBase fieldMappingProfile;
        /// <summary>
        /// Picks the list used on cancel: exactly "Outlook" selects the mail profile list, and any
        /// other value, including null, selects the archive list.
        /// </summary>
        private readonly string fieldMappingApplication;
        private OfficeIntegrationFieldMappingActionContext actionContext;
        private readonly OiProfileTypes.OiProfileBase originalProfile;

        public OfficeIntegrationFieldAssignmentWorkItem(
            [Dependency(Name = "DependencyResolutionLocatorKey.OfficeIntegrationFieldMappingProfile", NotPresentBehavior = NotPresentBehavior.ReturnDefault)] OiProfileTypes.OiProfileBase fieldMappingProfile,
            [Dependency(Name = "DependencyResolutionLocatorKey.OfficeIntegrationFieldMappingApplication", NotPresentBehavior = NotPresentBehavior.ReturnDefault)] string fieldMappingApplication)
        {
            this.fieldMappingProfile = fieldMappingProfile;
            // Snapshot taken at construction; its Name, SectionKey and Mappings are what
            // CancelFieldMapping uses.
            this.originalProfile = fieldMappingProfile.CreateCopy();
            this.fieldMappingApplication = fieldMappingApplication;
        }

        [EventPublication("topic://IActionManager/ActivateActionContext")]
        public event EventHandler<ActionContextEventArgs> ActivateActionContext;

        [EventPublication("topic://IActionManager/DeactivateActionContext")]
        public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

        protected override void OnInitialized()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationFieldMappingWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
            {
                base.OnInitialized();

                // create action context
                this.actionContext = this.Items.AddNew<OfficeIntegrationFieldMappingActionContext>();
            }
        }

        protected override void OnRunStarted()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationFieldMappingWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
            {
                base.OnRunStarted();

                IWorkspaceManager workspaceManager = this.Services.Get<IWorkspaceManager>();
                // The SDI workspace type is given by its interface type name; a result that is not
                // a shell workspace leaves the form unnamed and the view unshown.
                this.shellWorkspace = workspaceManager.AddNewWorkspace(Guid.NewGuid().ToString(), typeof(ISdiWorkspace).ToString(), this) as IShellWorkspace;
                if (this.shellWorkspace != null)
                {
                    ((System.Windows.Forms.Form)this.shellWorkspace.MainWindow.PlatformObject).Name = "OfficeIntegrationFieldAssignmentView";

                    this.shellWorkspace.SmartPartClosing += this.ShellWorkspaceSmartPartClosing;
                }

                // zuerst den Smartpart laden, der die gesamte Oberfläche beeinflusst
                // danach die kleineren Smartparts hinzufügen
                this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(Guid.NewGuid().ToString(), "PeldeRel.Configuration.Presentation.OfficeIntegrationFieldAssignmentView", this);

                // Stored after the view is added and before it is shown.
                this.State["PeldeRel.Configuration.OfficeIntegrationFieldMappings"] = this.fieldMappingProfile;
                this.State["PeldeRel.Configuration.SelectedOiApplicationFieldMappings"] = this.fieldMappingApplication;

                if (this.shellWorkspace != null && this.smartPart != null)
                {
                    this.shellWorkspace.Show(this.smartPart);
                }
            }
        }

        protected override void OnActivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationFieldMappingWorkItem, "OnActivated", "PeldeRel.Configuration", this))
            {
                base.OnActivated();

                if (this.ActivateActionContext != null)
                {
                    this.ActivateActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Publishes the same context on the deactivation topic, pairing each activation.
        /// </summary>
        protected override void OnDeactivated()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationFieldMappingWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
            {
                base.OnDeactivated();

                if (this.DeactivateActionContext != null)
                {
                    this.DeactivateActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
                }
            }
        }

        /// <summary>
        /// Only ends the work item; nothing is copied or restored, so the mappings stay as they are
        /// in the profile objects.
        /// </summary>
        public void SaveFieldMappings()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationFieldMappingWorkItem, "SaveFieldMappings", "PeldeRel.Configuration", this))
            {
                this.Terminate();
            }
        }

        public void CancelFieldMapping()
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationFieldMappingWorkItem, "CancelFieldMapping", "PeldeRel.Configuration", this))
            {
                if (this.fieldMappingApplication == "Outlook")
                {
                    // Nothing is restored if the parent's State entry is missing or of another
                    // type, but the work item still terminates.
                    if (this.Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] is List<OiProfileTypes.OiProfileArchiveMail> oiProfileArchiveMail)
                    {
                        foreach (OiProfileTypes.OiProfileArchiveMail mail in oiProfileArchiveMail)
                        {
                            // An entry matches on both Name and SectionKey, and only the first
                            // match is restored; a second entry with the same name and section
                            // keeps its current mappings.
                            if (mail.Name == this.originalProfile.Name && mail.SectionKey == this.originalProfile.SectionKey)
                            {
                                mail.Mappings = this.originalProfile.Mappings;
                                break;
                            }
                        }

                        // The same list is stored back under its key after the change.
                        this.Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList"] = oiProfileArchiveMail;
                    }
                }
                else
                {
                    if (this.Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] is List<OiProfileTypes.OiProfileArchive> oiProfileArchive)
                    {
                        foreach (OiProfileTypes.OiProfileArchive profile in oiProfileArchive)
                        {
                            // Same matching rule as for mail profiles: Name and SectionKey, first
                            // match only.
                            if (profile.Name == this.originalProfile.Name && profile.SectionKey == this.originalProfile.SectionKey)
                            {
                                profile.Mappings = this.originalProfile.Mappings;
                                break;
                            }
                        }

                        this.Parent.State["PeldeRel.Configuration.OfficeIntegrationProfileArchiveList"] = oiProfileArchive;
                    }
                }

                this.Terminate();
            }
        }

        private void ShellWorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            using (DmsRecorder.RecordScope(Reasons.Trace, OpCodes.KonfigToolWorkflowModule.OfficeIntegrationFieldMappingWorkItem, "ShellWorkspaceSmartPartClosing", "PeldeRel.Configuration", this))
            {
                // Ends the work item only for its own view, and only if SaveFieldMappings or
                // CancelFieldMapping has not already terminated it.
                if (e.SmartPart == this.smartPart.PlatformObject && this.Status != WorkItemStatus.Terminated)
                {
                    this.Terminate();
                }
            }
        }
    }
}
