/*
 * Opens a diagnostics cockpit plug-in when the user presses Ctrl+Shift+Alt with one of F1 to F12
 * on the shell's main form, but only while an unlock file lists the current Windows user. The
 * shell workspace created and closed events, or an explicit Run call, attach or detach a KeyUp
 * handler on the main form. On first use the handler loads the cockpit plug-in, then runs its work
 * item with the pressed key's name. Every entry point that attaches or runs first calls
 * CheckDiagnosticsCockpitUnlocked, which caches the unlock result and re-reads the file only when
 * its last write time changes; detaching needs no unlock.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Diagnostics;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Diagnostics;
using Torderel.PeldeRel.AppComponents.Workflow.MasterDataTransfer.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.EventModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using IWorkspace = Torderel.Framework.PresentationModel.Workspaces.IWorkspace;

namespace Torderel.PeldeRel.AppComponents.Workflow.Diagnostics
{
    [WorkItem(typeof(IDiagnosticsWorkItem))]
    public class DiagnosticsWorkItem : UIWorkItem, IDiagnosticsWorkItem
    {
        /// <summary>
        /// Resolved lazily from the root work item's services. While RootWorkItem is null or the
        /// service is missing it stays null, and the lookup is retried on the next access.
        /// </summary>
        private IWorkItemManager workItemManager;
        private IWorkItemManager WorkItemManager
        {
            get
            {
                if (workItemManager == null && RootWorkItem != null)
                {
                    workItemManager = RootWorkItem.Services.Get<IWorkItemManager>(false);
                }

                return workItemManager;
            }
        }

        /// <summary>
        /// Cached the same way as the work item manager, so OnFormKeyUp checks it for null before
        /// use.
        /// </summary>
        private IPlugInManager plugInManager;
        private IPlugInManager PlugInManager
        {
            get
            {
                if (plugInManager == null && RootWorkItem != null)
                {
                    plugInManager = RootWorkItem.Services.Get<IPlugInManager>(false);
                }

                return plugInManager;
            }
        }

        /// <summary>
        /// File name looked up in the cockpit component's program folder; whether the file exists
        /// and what it contains decide whether diagnostics are unlocked.
        /// </summary>
        private const string DiagnosticsUnlockFile = "DiagnosticsUnlockFile";
        /// <summary>
        /// Last result of parsing the unlock file, reused while the file's write time stays
        /// unchanged.
        /// </summary>
        private bool diagnosticsUnlocked = false;
        /// <summary>
        /// Starts at MinValue so that the first check that finds the file reads it.
        /// </summary>
        private DateTime unlockFileLastWriteTime = DateTime.MinValue;

        /// <summary>
        /// Subscribes to the shellworkspace created event to capture Ctrl+Shift+Alt+F1..F12 pressing and start the diagnostics cockpit.
        /// </summary>
        [EventSubscription("topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/Created", ThreadOption.Main)]
        public void OnShellWorkspaceCreated(object sender, WorkspaceEventArgs e)
        {
            if (!CheckDiagnosticsCockpitUnlocked()) return;

            if (sender is IShellWorkspace workspace)
            {
                AttachToKeyUpEvent(workspace);
            }
        }

        /// <summary>
        /// Subscribes to the shellworkspace closed event to stop capturing the key combination for the diagnostics cockpit.
        /// </summary>
        [EventSubscription("topic://Torderel.Framework.PresentationModel.Workspaces/ShellWorkspace/Closed", ThreadOption.Main)]
        public void OnShellWorkspaceClosed(object sender, WorkspaceEventArgs e)
        {
            if (sender is IShellWorkspace workspace)
            {
                DetachFromKeyUpEvent(workspace);
            }
        }

        protected override void OnRunStarted()
        {
            // Runs the base run start inside a recorder scope tagged with this work item and the
            // namespace trace category.
            using (DmsRecorder.RecordScope(Reasons.RunTime, DiagnosticsCockpitModule.OnRunStarted, checkEntry: Namespace.TraceCategory, 
                a0: this))
            {
                base.OnRunStarted();
            }
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            using (DmsRecorder.RecordScope(Reasons.RunTime, DiagnosticsCockpitModule.OnTerminating, checkEntry: Namespace.TraceCategory, a0: this))
            {
                base.OnTerminating(args);
            }
        }

        public void Run(IShellWorkspace shellWorkspace)
        {
            // When locked, returns before subscribing to anything and before running the work
            // item.
            if (!CheckDiagnosticsCockpitUnlocked()) return;

            if (shellWorkspace != null)
            {
                // Removing before adding keeps a single subscription even if Run is called again
                // for the same workspace.
                shellWorkspace.ShellWorkspaceClosed -= ShellWorkspaceShellWorkspaceClosed;
                shellWorkspace.ShellWorkspaceClosed += ShellWorkspaceShellWorkspaceClosed;
                AttachToKeyUpEvent(shellWorkspace);
            }

            this.Run();
        }

        /// <summary>
        /// Unsubscribes itself so it fires once per closed workspace, then removes the key hook and
        /// records the workspace key.
        /// </summary>
        private void ShellWorkspaceShellWorkspaceClosed(object sender, WorkspaceEventArgs e)
        {
            if (sender is IShellWorkspace shellWorkspace)
            {
                shellWorkspace.ShellWorkspaceClosed -= ShellWorkspaceShellWorkspaceClosed;
                DetachFromKeyUpEvent(shellWorkspace);

                DmsRecorder.RecordInformation(Reasons.InterComponent, DiagnosticsCockpitModule.ShellWorkspaceShellWorkspaceClosed,
                    Namespace.TraceCategory, string.Format(CultureInfo.InvariantCulture, "ShellWorkspace closed Key:{0}", shellWorkspace.Key));
            }
        }

        private void AttachToKeyUpEvent(IShellWorkspace workspace)
        {
            if (!CheckDiagnosticsCockpitUnlocked()) return;

            if (workspace.MainWindow.PlatformObject is Form mainForm)
            {
                // KeyPreview lets the form receive key events before the focused child control, so
                // the combination works wherever focus is. The -= before += prevents a second
                // handler that would start the cockpit twice per key press.
                mainForm.KeyPreview = true;
                mainForm.KeyUp -= OnFormKeyUp;
                mainForm.KeyUp += OnFormKeyUp;
            }
        }

        private void DetachFromKeyUpEvent(IShellWorkspace workspace)
        {
            if (workspace.MainWindow.PlatformObject is Form mainForm)
            {
                mainForm.KeyPreview = true;
                mainForm.KeyUp -= OnFormKeyUp;
            }
        }

        private void OnFormKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // All three modifiers must be held when the function key is released; for example,
                // Ctrl+Shift+Alt+F5 passes and Ctrl+Alt+F5 does not.
                if (e.Shift && e.Alt && e.Control)
                {
                    if (e.KeyCode == Keys.F1 || e.KeyCode == Keys.F2 ||
                        e.KeyCode == Keys.F3 || e.KeyCode == Keys.F4 ||
                        e.KeyCode == Keys.F5 || e.KeyCode == Keys.F6 ||
                        e.KeyCode == Keys.F7 || e.KeyCode == Keys.F8 ||
                        e.KeyCode == Keys.F9 || e.KeyCode == Keys.F10 ||
                        e.KeyCode == Keys.F11 || e.KeyCode == Keys.F12)
                    {
                        // Re-checks the unlock file on each press, so deleting the file or
                        // removing the user from it stops the cockpit even while the handler stays
                        // attached.
                        if (CheckDiagnosticsCockpitUnlocked() && PlugInManager != null && WorkItemManager != null)
                        {
                            // The cockpit assembly is loaded from the same component program
                            // folder that holds the unlock file.
                            string pathToAssy = DmsConfigDb.GetComponentProgPath("K0005198");
                            AssemblyPlugIn newPlugin = new AssemblyPlugIn("PeldeRel.Diagnostics.DiagnosticsCockpit",
                                "PeldeRel.Diagnostics.DiagnosticsCockpit", pathToAssy);

                            // The plug-in is added and plug-ins are activated only when no plug-in
                            // of that name is registered; later key presses reuse it.
                            if (!PlugInManager.PlugIns.Contains("PeldeRel.Diagnostics.DiagnosticsCockpit"))
                            {
                                PlugInManager.PlugIns.Add(newPlugin);
                                PlugInManager.ActivatePlugIns();
                            }

                            WorkItem diagnosticsCockpitWorkItem = WorkItemManager.GetWorkItem(RootWorkItem, "PeldeRel.Diagnostics.DiagnosticsCockpitWorkItem");
                            if (diagnosticsCockpitWorkItem != null)
                            {
                                // The key name, for example "F7" for Keys.F7, is handed to the
                                // cockpit work item through its State before the work item runs.
                                string param = e.KeyCode.ToString();
                                diagnosticsCockpitWorkItem.State["PeldeRel.Diagnostics.StartParam"] = param;
                                diagnosticsCockpitWorkItem.Run();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are recorded and not rethrown, so an error while loading or running the
                // cockpit does not leave this key handler.
                DmsRecorder.RecordError(Reasons.InterComponent, DiagnosticsCockpitModule.OnFormKeyUp,
                    Namespace.TraceCategory, ex);
            }
        }

        private bool CheckDiagnosticsCockpitUnlocked()
        {
            try
            {
                // Builds the unlock file path under the cockpit component's program path; any
                // exception here or while reading the file yields false.
                String path = Path.Combine(DmsConfigDb.GetComponentProgPath("K0005198"), DiagnosticsUnlockFile);
                if (File.Exists(path))
                {
                    DateTime unlockFileCurrentWriteTime = File.GetLastWriteTime(path);

                    // Only a changed write time triggers a new read and parse, so an edit to the
                    // file takes effect at the next check.
                    if (!unlockFileLastWriteTime.Equals(unlockFileCurrentWriteTime))
                    {
                        diagnosticsUnlocked = CheckDiagnosticsUnlockUserId(File.ReadAllText(path));
                        unlockFileLastWriteTime = unlockFileCurrentWriteTime;
                    }

                    return diagnosticsUnlocked;
                }

                // With no file, diagnostics are locked. The cached flag and time are kept, so a
                // file restored with the same write time reuses the old result.
                return false;
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(Reasons.InterComponent, DiagnosticsCockpitModule.CheckDiagnosticsCockpitUnlocked,
                    Namespace.TraceCategory, ex);
                return false;
            }
        }

        private static bool CheckDiagnosticsUnlockUserId(string unlockFileContent)
        {
            // Content is split on ';' and each entry is compared case-insensitively without
            // trimming. For example, "alice;BOB" unlocks user "bob", but "alice; bob" does not,
            // because that entry is " bob". The entry UnlockAllUsers unlocks every user, and null
            // or empty content locks.
            if (!string.IsNullOrEmpty(unlockFileContent))
            {
                String[] splittedNameList = unlockFileContent.Split(';');

                foreach (string splittedName in splittedNameList)
                {
                    if (splittedName.Equals("UnlockAllUsers", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }

                    if (splittedName.Equals(Environment.UserName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
