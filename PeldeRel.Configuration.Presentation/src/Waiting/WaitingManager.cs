/*
 * Creates and wraps modal waiting windows for a UI work item. Each AddNew call adds a fresh SDI
 * workspace plus a waiting smart part to the work item and returns a Waiting or WaitingProgress
 * wrapper that holds both. The wrapper forwards text and progress calls to the view and shows it
 * in the workspace. On Close or Dispose it closes the shell and removes the workspace and the
 * smart part again through the work item's services. WaitingProgress also turns the view's cancel
 * click into IsCanceled and its own Canceled event.
 */
namespace PeldeRel.Configuration.Presentation.Waiting
{
  using System;
  using System.Windows.Forms;
  using PeldeRel.Configuration.Interface.Waiting;
  using Torderel.Framework.PlugInModel;
  using Torderel.Framework.PresentationModel;
  using Torderel.Framework.PresentationModel.SmartParts;
  using Torderel.Framework.PresentationModel.Workspaces;
  using Torderel.Framework.ServiceModel;
  using Torderel.Framework.Windows.Forms;

  #region Types

  /// <summary>
  /// Registered as the IWaitingManager service and created only when it is first requested.
  /// </summary>
  [Service(typeof(IWaitingManager), AddOnDemand = true)]
  public sealed class WaitingManager : IWaitingManager
  {
    /// <summary>
    /// Creates the SDI workspace that hosts each waiting window.
    /// </summary>
    private readonly IWorkspaceManager workspaceManager;

    /// <summary>
    /// Creates the view smart parts and registers them in the given work item.
    /// </summary>
    private readonly ISmartPartManager smartPartManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="WaitingManager"/> class.
    /// </summary>
    /// <param name="workspaceManager">The workspace manager.</param>
    /// <param name="smartPartManager">The smart part manager.</param>
    public WaitingManager(
      [ServiceDependency] IWorkspaceManager workspaceManager, 
      [ServiceDependency] ISmartPartManager smartPartManager)
    {
      this.workspaceManager = workspaceManager;
      this.smartPartManager = smartPartManager;
    }

    /// <summary>
    /// Adds new <see cref="IWaitingProgress"/> smart part to the smart part collection and io to <paramref name="workItem"/>.
    /// </summary>
    /// <param name="workItem">Work item for which smart part should be created.</param>
    /// <returns>Waiting procgress instance.</returns>
    public IWaitingProgress AddNewWaitingProgress(UIWorkItem workItem)
    {
      // The workspace is named after this manager's full type name. If the result is not an
      // IShellWorkspace it becomes null, and the wrapper's Show then returns without showing
      // anything.
      var newWorkspace = this.workspaceManager.AddNewWorkspace(this.GetType().FullName,
        typeof(ISdiWorkspace).ToString(),
        workItem) as IShellWorkspace;
      // The concrete view is created but registered under the interface's full name, which matches
      // the SmartPart attribute on WaitingProgressView.
      var waitingProgressView = this.smartPartManager.AddNewSmartPart<WaitingProgressView>(
        typeof(IWaitingProgressSmartPart).FullName, workItem);
      return new WaitingProgress(workItem, newWorkspace, waitingProgressView);
    }

    /// <summary>
    /// Adds new <see cref="IWaiting"/> smart part to the smart part collection and io to <paramref name="workItem"/>.
    /// </summary>
    /// <param name="workItem">Work item for which smart part should be created.</param>
    /// <returns>Waiting instance.</returns>
    public IWaiting AddNewWaiting(UIWorkItem workItem)
    {
      var newWorkspace = this.workspaceManager.AddNewWorkspace(this.GetType().FullName,
        typeof(ISdiWorkspace).ToString(),
        workItem) as IShellWorkspace;
      // Same steps as AddNewWaitingProgress, but with the busy indicator view, which has no
      // progress bar or cancel button.
      var waitingView = this.smartPartManager.AddNewSmartPart<WaitingView>(
        typeof(IWaitingSmartPart).FullName, workItem);
      return new Waiting(workItem, newWorkspace, waitingView);
    }

    /// <summary>
    /// Waiting class.
    /// </summary>
    public class Waiting : IWaiting, IDisposable
    {
      /// <summary>
      /// Source of the services used to undo the registrations on dispose; null after disposal.
      /// </summary>
      private UIWorkItem workItem;

      /// <summary>
      /// Makes repeated Close or Dispose calls no-ops.
      /// </summary>
      private bool disposed;

      private IShellWorkspace workspace;

      private IWaitingSmartPart waitingSmartPart;

      /// <summary>
      /// Initializes a new instance of the <see cref="Waiting"/> class.
      /// </summary>
      /// <param name="workItem">Ui work item.</param>
      /// <param name="workspace">Used workspace.</param>
      /// <param name="waitingSmartPart">Used smart part.</param>
      public Waiting(UIWorkItem workItem, IShellWorkspace workspace, IWaitingSmartPart waitingSmartPart)
      {
        this.workItem = workItem;
        this.workspace = workspace;
        this.waitingSmartPart = waitingSmartPart;
      }

      /// <summary>
      /// Gets or sets label text.
      /// </summary>
      public string Text
      {
        get
        {
          // Returns an empty string once disposal has cleared the smart part.
          return this.waitingSmartPart != null ? this.waitingSmartPart.Text : string.Empty;
        }

        set
        {
          // Setting text after disposal is silently ignored.
          if (this.waitingSmartPart != null)
          {
            this.waitingSmartPart.Text = value;
          }
        }
      }

      /// <summary>
      /// Shows the waiting window.
      /// </summary>
      /// <param name="parent">Parent control. Can be null.</param>
      public void Show(Control parent)
      {
        // A workspace that was not an IShellWorkspace, or one already cleared by disposal, leaves
        // the window hidden.
        if (this.workspace == null)
        {
          return;
        }
        // The smart part must implement ISmartPartInfoProvider or this cast throws. The window
        // settings come from the view's designer-built provider, and a missing WindowSmartPartInfo
        // or a non-control part ends the call without showing anything.
        var smartPartInfo = ((ISmartPartInfoProvider)this.waitingSmartPart).GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
        var smartPartAsControl = this.waitingSmartPart as Control;
        if (smartPartInfo == null || smartPartAsControl == null)
        {
          return;
        }

        // The location is the parent's screen position plus a centering offset from its size: a
        // 600 by 400 parent and the 220 by 123 progress view give offsets (600 - 220) / 2 = 190 and
        // (400 - 123) / 2 = 138 with integer division.
        if (parent != null)
        {
          var parentOrigin = parent.Parent != null ? parent.Parent.PointToScreen(parent.Location) : parent.Location;
          smartPartInfo.Location = new System.Drawing.Point(parentOrigin.X + (parent.Width - smartPartAsControl.Width) / 2, parentOrigin.Y + (parent.Height - smartPartAsControl.Height) / 2);
        }
        else
        {
          // Without a parent the window falls back to the framework's center-parent start
          // position.
          smartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        }

        ((Form)this.workspace.MainWindow.PlatformObject).TopMost = false;
        if (parent != null)
        {
          ((Form)this.workspace.MainWindow.PlatformObject).Owner = parent.FindForm();
          this.workspace.Show(this.waitingSmartPart, smartPartInfo);
        }
        else
        {
          this.workspace.Show(this.waitingSmartPart, smartPartInfo);
        }
      }

      /// <summary>
      /// Shows the waiting window.
      /// </summary>
      /// <param name="parent">Parent control. Can be null.</param>
      /// <param name="initialText">Initial progress bar label text.</param>
      public void Show(Control parent, string initialText)
      {
        // The text is set before showing, so the window opens with it rather than with the
        // designer default.
        this.Text = initialText;
        this.Show(parent);
      }

      /// <summary>
      /// Closes the waiting window.
      /// </summary>
      public void Close()
      {
        // Closing is disposal; the wrapper cannot be shown again afterwards because its workspace
        // reference is cleared.
        this.Dispose();
      }

      /// <summary>
      /// Releases unmanaged and - optionally - managed resources
      /// </summary>
      /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
      protected virtual void Dispose(bool disposing)
      {
        if (!this.disposed)
        {
          if (disposing)
          {
            if (this.workItem != null)
            {
              // Order matters here. The shell is closed first, then the workspace is removed, and
              // finally the smart part is removed by the key the view received in OnBuiltUp.
              this.workItem.Services.Get<IPresentationManager>().CloseShell(this.workspace);
              this.workItem.Services.Get<IWorkspaceManager>().RemoveWorkspace(this.workspace, this.workItem);
              this.workItem.Services.Get<ISmartPartManager>().RemoveSmartPart(this.waitingSmartPart.Key, this.workItem);
              // Clearing the references turns later Text and Show calls into no-ops.
              this.workItem = null;
              this.workspace = null;
              this.waitingSmartPart = null;
            }
          }

          this.disposed = true;
        }
      }

      /// <summary>
      /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
      /// </summary>
      public void Dispose()
      {
        // Dispose(true) executes. Passing true accesses all fields.
        this.Dispose(true);

        // The next line prevents the finalizer from running because cleanup has already been done.
        GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// Waiting progress class.
    /// </summary>
    public sealed class WaitingProgress : Waiting, IWaitingProgress
    {
      /// <summary>
      /// Same view instance as the base's smart part, held under its progress interface so Maximum,
      /// the step methods, Reset and the cancel event can be reached.
      /// </summary>
      private readonly IWaitingProgressSmartPart waitingProgressSmartPart;

      /// <summary>
      /// Has the operation been cancelled?
      /// </summary>
      public event EventHandler Canceled;

      /// <summary>
      /// Initializes a new instance of the <see cref="WaitingProgress"/> class.
      /// </summary>
      /// <param name="workItem">Ui work item.</param>
      /// <param name="workspace">Used workspace.</param>
      /// <param name="waitingProgressSmartPart">Used smart part.</param>
      public WaitingProgress(UIWorkItem workItem, IShellWorkspace workspace, IWaitingProgressSmartPart waitingProgressSmartPart)
        : base(workItem, workspace, waitingProgressSmartPart)
      {
        this.waitingProgressSmartPart = waitingProgressSmartPart;
        // The view must be non-null here, since its Canceled event is subscribed at once. The
        // subscription routes cancel clicks into WaitingProgressSmartPartCanceled.
        this.waitingProgressSmartPart.Canceled += this.WaitingProgressSmartPartCanceled;
      }

      /// <summary>
      /// Gets or sets whether this waiting process has been cancelled
      /// </summary>
      public bool IsCanceled { get; set; }

      /// <summary>
      /// Gets or sets whether the question has been answered and this information needs to be communicated between the dialogs
      /// </summary>
      public bool IsQuestionAnswered { get; set; }

      /// <summary>
      /// Gets or sets maximum value.
      /// </summary>
      public int Maximum
      {
        get
        {
          // Reads 0 when no progress view is present.
          return this.waitingProgressSmartPart != null ? waitingProgressSmartPart.Maximum : 0;
        }

        set
        {
          if (this.waitingProgressSmartPart != null)
          {
            this.waitingProgressSmartPart.Maximum = value;
          }
        }
      }

      /// <summary>
      /// Performs step.
      /// </summary>
      public void PerformStep()
      {
        if (this.waitingProgressSmartPart != null)
        {
          // Each call advances the view's counter by one and repaints its bar.
          this.waitingProgressSmartPart.PerformStep();
        }
      }

      /// <summary>
      /// Performs steps
      /// </summary>
      /// <param name="number"> Specifies the steps size.</param>
      public void PerformSteps(int number)
      {
        if (this.waitingProgressSmartPart != null)
        {
          // Adds number to the counter in one go, for example 5 after a batch of five items.
          this.waitingProgressSmartPart.PerformSteps(number);
        }
      }

      /// <summary>
      /// Resets progress bar.
      /// </summary>
      public void Reset()
      {
        if (this.waitingProgressSmartPart != null)
        {
          // Sets the counter back to zero, which empties the bar.
          this.waitingProgressSmartPart.Reset();
        }
      }

      private void WaitingProgressSmartPartCanceled(object sender, EventArgs e)
      {
        // IsCanceled is set before the event fires, so handlers and polling loops see the same
        // state. The event is re-raised with this wrapper as sender instead of the view.
        this.IsCanceled = true;
        if (this.Canceled != null)
        {
          this.Canceled(this, EventArgs.Empty);
        }
      }
    }

    #endregion Types
  }
}
