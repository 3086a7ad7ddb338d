/*
 * Shows a modal window in which the user picks one item from hierarchical data for a multi-index
 * field, then hands the picked item back to the caller. The view and an SDI workspace are created
 * when the work item initialises and removed when it terminates. ShowHierarchicalData puts the
 * data and presentation info into the work item's State, shows the view modally and returns
 * SelectedDataItem. SelectHierarchicalDataItem fills SelectedDataItem while the window is open, so
 * that property is the only link between the two calls.
 */
#region Using Directives

using System;
using System.ComponentModel;

using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Resources;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;

#endregion

namespace Torderel.PeldeRel.AppComponents.Workflow.Microparts
{
    [WorkItem(typeof(IDmsMultiIndexHierarchicalDataWorkItem))]
    public sealed class DmsMultiIndexHierarchicalDataWorkItem : DmsBaseMicropartWorkItem,
        IDmsMultiIndexHierarchicalDataWorkItem, IDmsMultiIndexHierarchicalDataWorkflowHandler
    {
        #region properties

        /// <summary>
        /// Created in InitializeSmartParts and set back to null by RemoveSmartparts, so it is null
        /// before initialisation and after termination.
        /// </summary>
        private ISmartPart HierarchicalDataView { get; set; }

        /// <summary>
        /// Reset by ShowHierarchicalData before the modal window opens, written by
        /// SelectHierarchicalDataItem and read by ShowHierarchicalData after the window closes.
        /// </summary>
        private MultiIndexHierarchicalDataItem SelectedDataItem { get; set; }

        #endregion

        #region interface implementations - IDmsMultiIndexHierarchicalDataWorkflowHandler (public)

        public MultiIndexHierarchicalDataItem ShowHierarchicalData(MultiIndexField currentField,
            IBindingList hierarchicalData, MultiIndexHierarchicalDataPresentationInfo presentationInfo)
        {
            MultiIndexHierarchicalDataItem result = null;

            if (currentField == null)
            {
                throw new ArgumentNullException("currentField", "NO current-field given!");
            }

            using (
                IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug,
                    MultiIndexDialogModule.ShowHierarchicalData, currentField.PhysicalName, TraceCategory.Microparts, this
                    ))
            {
                try
                {
                    // The data and presentation info are not passed to Show; putting them into
                    // State under these keys is the only way this method hands them on. Either may
                    // be null, and that is only recorded.
                    State["Microparts.PresentationInfo"] = presentationInfo;
                    State["Microparts.State.DialogData"] = hierarchicalData;
                    recorderScope.RecordInformation(presentationInfo != null
                        ? "UI-Info <passed>"
                        : "UI-Info <null>");
                    recorderScope.RecordInformation(hierarchicalData != null ? "data <passed>" : "data <null>");

                    SelectedDataItem = null;

                    // The layout info marks the window as modal, so Show returns only after the
                    // dialog closes and SelectedDataItem is read once the user is done.
                    HierarchicalDataWorkspace.Show(ToSmartPartControl(HierarchicalDataView),
                        GetMultiIndexDialogLayoutInfo(presentationInfo));

                    result = SelectedDataItem;
                }
                catch (Exception ex)
                {
                    // System exceptions propagate unchanged. Any other failure is recorded and
                    // shown in an error dialog, and the method then returns null.
                    if (ex.IsSystemException())
                    {
                        // no need to handle here!
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.FunctionalDebug, MultiIndexDialogModule.ShowHierarchicalData,
                        TraceCategory.Microparts, ex);
                    ExceptionInfoDialog.Show(null, null, ex);
                }

                recorderScope.SetScopeReturnValue(result != null ? result.Name : "<null>");
            }

            return result;
        }

        public void SelectHierarchicalDataItem(MultiIndexHierarchicalDataItem dataItem)
        {
            // Rejects null items and items without a Name, so a stored selection always has the
            // name that ShowHierarchicalData records as its return value.
            GuardHierarchicalDataItem(dataItem);

            SelectedDataItem = dataItem;
        }

        #endregion

        #region overrides / event-handlers

        /// <summary>
        /// Registers the view under its fixed name, with this work item as owner, before base
        /// initialisation runs.
        /// </summary>
        protected override void InitializeSmartParts()
        {
            HierarchicalDataView =
                SmartPartManager.AddNewSmartPart(
                    "Microparts.MultiIndexHierarchicalDataView", "Microparts.MultiIndexHierarchicalDataView", this);

            base.InitializeSmartParts();
        }

        /// <summary>
        /// Creates the SDI workspace that hosts the view, before base initialisation runs.
        /// </summary>
        protected override void InitializeWorkspaces()
        {
            HierarchicalDataWorkspace =
                WorkspaceManager.AddNewWorkspace(
                    "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace",
                    "Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);

            base.InitializeWorkspaces();
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            // Removes the view before the workspace that hosts it, then lets the base class finish
            // termination. Each remove step is skipped when its property is already null, so a
            // repeated call does nothing.
            RemoveSmartparts();
            RemoveWorkspaces();

            base.OnTerminating(args);
        }

        #endregion

        #region helper methods - release/-move

        private IWorkspace HierarchicalDataWorkspace { get; set; }

        private void RemoveWorkspaces()
        {
            if (HierarchicalDataWorkspace != null)
            {
                WorkspaceManager.RemoveWorkspace(HierarchicalDataWorkspace, this);
                HierarchicalDataWorkspace = null;
            }
        }

        private void RemoveSmartparts()
        {
            if (HierarchicalDataView != null)
            {
                SmartPartManager.RemoveSmartPart(HierarchicalDataView, this);
                HierarchicalDataView = null;
            }
        }

        #endregion

        #region helper methods - ShowHierarchicalData()

        /// <summary>
        /// Takes the layout first from the view itself when it implements ISmartPartInfoProvider;
        /// otherwise it builds a window without minimise or maximise boxes. Modal and Title are set
        /// in both cases, overriding whatever the view supplied.
        /// </summary>
        private ISmartPartInfo GetMultiIndexDialogLayoutInfo(MultiIndexHierarchicalDataPresentationInfo presentationInfo)
        {
            WindowSmartPartInfo windowInfo = null;

            // first:  ask the control itself for layout-info
            ISmartPartInfoProvider p = ToSmartPartControl(HierarchicalDataView) as ISmartPartInfoProvider;
            if (p != null)
            {
                windowInfo = p.GetSmartPartInfo(typeof (WindowSmartPartInfo)) as WindowSmartPartInfo;
            }

            // well default-handling for case-0
            if (windowInfo == null)
            {
                windowInfo = new WindowSmartPartInfo {MinimizeBox = false, MaximizeBox = false};
            }

            // wanted as modal (sdi-host if App-driven!);-) here!
            windowInfo.Modal = true;

            // global title from the outside passed?
            if (presentationInfo != null && !string.IsNullOrEmpty(presentationInfo.Caption))
            {
                // A caption from the presentation info wins; a null info or an empty caption falls
                // back to the fixed title below.
                windowInfo.Title = presentationInfo.Caption;
            }
            else
            {
                windowInfo.Title = "DMS classic - Hierarchische Daten";
            }

            return windowInfo;
        }

        #endregion

        #region helper methods - SelectHierarchicalDataItem()

        private void GuardHierarchicalDataItem(MultiIndexHierarchicalDataItem dataItem)
        {
            if (dataItem == null)
            {
                throw new
                    ArgumentNullException("dataItem", "NO dataitem given!");
            }

            if (string.IsNullOrEmpty(dataItem.Name))
            {
                throw new ArgumentException("NO name in data-item");
            }
        }

        #endregion
    }
}
