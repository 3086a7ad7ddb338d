/*
 * Runs the keyword mask configuration dialog as a work item. Starting the run creates the action
 * context, loads the index mask extension plug-ins and activates the work item. Activation
 * publishes the action context, adds the view once, and fetches or creates the
 * MaskConfigurationPresentation kept in State under a fixed key. Save, restore and reset requests
 * are passed on to that presentation. Resetting replaces it with a new instance, so its lists are
 * loaded again.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  [WorkItem("Torderel.PeldeRel.DocTrayPlugIn.Workflow.MaskConfigurationWorkItem")]
  public class MaskConfigurationWorkItem : UIWorkItem, IMaskConfigurationWorkItem
  {

    #region Konstruktor
    public MaskConfigurationWorkItem([ServiceDependency]ISmartPartManager smartPartManager)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, smartPartManager))
      {
        this.smartPartManager = smartPartManager;
      }
    }
    #endregion

    #region Fields
    private readonly string smartPartKey = Guid.NewGuid().ToString();
    private readonly ISmartPartManager smartPartManager;
    private ISmartPart runningSmartPart;
    private bool runStarted;
    private MaskConfigurationActionContext actionContext;
    private IWorkspace workspace;
    private MaskConfigurationPresentation maskConfigurationPresentation;
    #endregion

    #region Methods
    protected override void OnActivated()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        base.OnActivated();
        // The event is raised only when it has subscribers; OnRunStarted sets actionContext before
        // calling Activate, so activation from there publishes that context.
        if (this.ActivateActionContext != null)
        {
          this.ActivateActionContext(this, new ActionContextEventArgs(actionContext, true, true));
        }
        // The view is added on the first activation only and reused on later ones.
        if (this.runningSmartPart == null)
        {
          this.runningSmartPart = this.smartPartManager.AddNewSmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.MaskConfigurationView", "Torderel.PeldeRel.DocTrayPlugIn.Presentation.MaskConfigurationView", this);
        }
        // Keeping the presentation in State lets later activations reuse it along with its unsaved
        // edits; a missing entry or one of another type makes the cast yield null, and then a new
        // one is built and stored.
        this.maskConfigurationPresentation =
          this.State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] as MaskConfigurationPresentation;

        if (this.maskConfigurationPresentation == null)
        {
          this.maskConfigurationPresentation =
            new MaskConfigurationPresentation(Services.Get<IMaskConfigurationManager>(), Services.Get<IInstalledEnvironmentManager>());
          this.State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] = this.maskConfigurationPresentation;
        }
      }
    }

    protected override void OnRunStarted()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        base.OnRunStarted();

        this.actionContext =
          this.Items.AddNew<MaskConfigurationActionContext>();

        // Extension plug-ins are loaded before activation, which adds the view and builds the
        // presentation.
        this.LoadIndexMaskExtensionPlugIns();

        this.Activate();
        this.runStarted = true;
      }
    }

    [EventPublication("topic://IActionManager/ActivateActionContext")]
    public event EventHandler<ActionContextEventArgs> ActivateActionContext;

    private void LoadIndexMaskExtensionPlugIns()
    {
      IConfigurationManager configManager = Services.Get<IConfigurationManager>();
      PlugInCategoryInfoCollection plugInInfos;
      // If no plug-in category list is configured under this key, nothing is loaded and
      // ActivatePlugIns is not called.
      if (!configManager.TryRead<PlugInCategoryInfoCollection>(out plugInInfos, "torderel.dmsdoctray.indexmask.extension"))
      {
        return;
      }

      IPlugInManager plugInManager = Services.Get<IPlugInManager>();
      // Only plug-ins not yet loaded are loaded, so repeated runs do not load one twice;
      // ActivatePlugIns still runs when none were new.
      foreach (IPlugInCategoryInfo plugInCategoryInfo in plugInInfos.Where(
        plugInCategoryInfo => !plugInManager.IsPlugInLoaded(plugInCategoryInfo.PlugInRef)))
      {
        plugInManager.LoadPlugIn(plugInCategoryInfo.PlugInRef);
      }

      plugInManager.ActivatePlugIns();
    }
    #endregion

    #region Implementation of ISmartPartInfoProvider

    public void SetWorkspace(string workspaceKey)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, workspaceKey))
      {
        this.workspace =
          this.Workspaces[workspaceKey];
      }
    }

    public void SaveContent()
    {
    }

    public void RefreshContent()
    {
    }

    public event EventHandler BecameDirty;
    public event EventHandler Saved;
    #endregion

    #region SchlagwortmaskenKonfigurations-Methode(n)
    public void SaveFormConfiguration()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        if (maskConfigurationPresentation != null)
        {
          this.maskConfigurationPresentation.Save();
        }
        // Action status is queried after saving, so commands such as reset, which Save makes
        // available, update their state.
        Services.Get<IActionManager>().QueryStatus(actionContext);
      }
    }

    public void RestoreFormConfigurationForCurrentContext()
    {
      // Discards unsaved edits by copying back the snapshot taken at the last selection or save.
      maskConfigurationPresentation.Restore();
    }

    public bool CanResetFormConfiguration()
    {
      using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        // Before the first activation there is no presentation, so reset is reported as
        // unavailable.
        bool result = maskConfigurationPresentation != null && maskConfigurationPresentation.CanReset;
        Tracer.SetMethodReturnValue(trace, result);
        return result;
      }
    }

    public void ResetFormConfiguration()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        this.maskConfigurationPresentation.Reset();
        // The new presentation reloads the areas from the manager and starts with nothing
        // selected; storing it in State makes later activations use it instead of the old one.
        this.maskConfigurationPresentation =
          new MaskConfigurationPresentation(Services.Get<IMaskConfigurationManager>(), Services.Get<IInstalledEnvironmentManager>());
        this.State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] = this.maskConfigurationPresentation;
      }
    }
    #endregion

  }
}
