/*
 * Adds admin-only filing-form pages to a settings dialog and routes save, dispose, page-switch and
 * reset requests to one child work item. LoadSettingsWorkItems must run first, since it registers
 * that child under the fixed key the lazy getter looks up. The dialog tree comes from a lazily
 * built presentation's parts and configurations, and every leaf page shares the child's view and
 * the child itself. The presentation reaches the child through the child's State, where the reset
 * reads it back.
 */
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Public;
using Torderel.PeldeRel.Shared.Interfaces;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.MicroParts.SettingsDialog;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Security;
using Torderel.Framework.WorkItemModel;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  [WorkItem(typeof (IDocTraySettingsExtension))]
  public class DocTraySettingsExtension : UIWorkItem, IDocTraySettingsExtension
  {
    private IMaskConfigurationWorkItem maskConfigurationWorkItem;
    private IMaskConfigurationPresentation maskConfigurationPresentation;
    private ISecurityManager nukoSecurityManager;

    private ISecurityManager NukoSecurityManager
    {
      get
      {
        // Resolved once, then reused by IsNuko and IsAdmin.
        return this.nukoSecurityManager ?? (this.nukoSecurityManager = this.Services.Get<ISecurityManager>());
      }
    }

    private IMaskConfigurationWorkItem MaskConfigurationWorkItem
    {
      get
      {
        // While the field is null the lookup repeats on each access, so it finds the child only
        // once LoadSettingsWorkItems has added it.
        return this.maskConfigurationWorkItem ?? (this.maskConfigurationWorkItem = this.WorkItems.Get<MaskConfigurationWorkItem>("Torderel.PeldeRel.DocTrayPlugIn.Workflow.MaskConfigurationWorkItem"));
      }
    }

    private IMaskConfigurationPresentation MaskConfigurationPresentation
    {
      get
      {
        // ResetAllSettings may replace this cached instance with the one stored in the child's
        // State.
        return this.maskConfigurationPresentation ?? (this.maskConfigurationPresentation = new MaskConfigurationPresentation(this.Services.Get<IMaskConfigurationManager>(), this.Services.Get<IInstalledEnvironmentManager>()));
      }
    }

    private bool IsNuko
    {
      get
      {
        return this.NukoSecurityManager.IsActive;
      }
    }

    private bool IsAdmin
    {
      get
      {
        // Without an active security manager nobody counts as admin, so every gated entry does
        // nothing.
        if (!this.IsNuko)
          return false;
        NukoPrincipal currentPrincipal = Thread.CurrentPrincipal as NukoPrincipal;
        // Passes only for a NukoPrincipal on the calling thread whose role is Admin or SuperUser.
        if (currentPrincipal != null && (currentPrincipal.Identity.UserRole == NukoBuiltInRole.Admin || currentPrincipal.Identity.UserRole == NukoBuiltInRole.SuperUser))
          return true;
        return false;
      }
    }

    private void LoadMaskConfigurationSettingsNode(ISettingsDialogItem settingsRootItem)
    {
      // Root node with no view and a fresh empty work item; its leaves carry the pages.
      ISettingsDialogItem maskConfigurationItem = settingsRootItem.AddItem("Ablagemaske", "Ablagemaske", null, new WorkItem());
      maskConfigurationItem.Description = "Konfiguration der Ablagemaske";
      this.LoadConfigurationHierarchyForMaskConfiguration(maskConfigurationItem);
    }

    private void LoadConfigurationHierarchyForMaskConfiguration(ISettingsDialogItem dialogItem)
    {
      // One node per mask part keyed by its Type, and under it one leaf per configuration keyed by
      // its Id.
      foreach (IConfigurableMaskPart maskPart in this.MaskConfigurationPresentation.MaskParts)
      {
        ISettingsDialogItem maskPartItem = dialogItem.AddItem(maskPart.Type, maskPart.Name, null, new WorkItem());
        maskPartItem.Description = maskPart.Name;
        foreach (IAvailableMaskConfiguration configuration in maskPart.Configurations)
        {
          UIWorkItem configurationWorkItem = this.MaskConfigurationWorkItem as UIWorkItem;
          if (configurationWorkItem != null)
          {
            // Runs the child before reading its view; if the child is not a UIWorkItem, no leaves
            // are added for that part.
            configurationWorkItem.Run();
            ISettingsDialogSmartPart smartPart = configurationWorkItem.SmartParts["Torderel.PeldeRel.DocTrayPlugIn.Presentation.MaskConfigurationView"] as ISettingsDialogSmartPart;
            ISettingsDialogItem configurationItem = maskPartItem.AddItem(configuration.Id, configuration.Name, smartPart, (WorkItem) this.MaskConfigurationWorkItem);
            configurationItem.Description = configuration.Name;
          }
        }
      }
    }

    public void SaveSettings()
    {
      // Unlike the other entries, saving skips the IsAdmin check and only needs the child to be
      // found.
      if (this.MaskConfigurationWorkItem == null)
        return;
      this.MaskConfigurationWorkItem.SaveFormConfiguration();
    }

    public void DisposeSettingsWorkItems()
    {
      UIWorkItem configurationWorkItem = this.MaskConfigurationWorkItem as UIWorkItem;
      if (configurationWorkItem == null)
        return;
      configurationWorkItem.Terminate();
      // Clearing the cache makes the next access look the child up again.
      this.maskConfigurationWorkItem = null;
    }

    public void UpdateSettingsPage(string key)
    {
      if (!this.IsAdmin)
        return;
      // Unsaved edits are settled before switching: Yes on the DKO10042 prompt saves them, any
      // other answer restores the configuration for the current context.
      if (this.MaskConfigurationPresentation.IsDirty)
      {
        var messageManager = Services.Get<IMessageManager>();
        var messageResult = messageManager.Show<MessageResult>(this, "DKO10042", MessageAnswerSet.YesNo);
        if (messageResult == MessageResult.Yes)
          this.MaskConfigurationWorkItem.SaveFormConfiguration();
        else
          this.MaskConfigurationWorkItem.RestoreFormConfigurationForCurrentContext();
      }
      // Stops at the first part with a configuration whose Id equals key; if only the second part
      // matches, the first pass sets the selection to null and the second sets the match, and with
      // no match at all the selection ends as null.
      foreach (IConfigurableMaskPart maskPart in this.MaskConfigurationPresentation.MaskParts)
      {
        IAvailableMaskConfiguration maskConfiguration = maskPart.Configurations.FirstOrDefault(c => c.Id == key);
        this.MaskConfigurationPresentation.SelectedConfiguration = maskConfiguration;
        ((WorkItem) this.MaskConfigurationWorkItem).State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] = this.MaskConfigurationPresentation;
        if (maskConfiguration != null)
          break;
      }
    }

    public void LoadSettingsWorkItems(ISettingsDialogItem settingsDialogItem)
    {
      if (!this.IsAdmin)
        return;
      // Added only once, so repeated loads reuse one child; the dialog node is built only when an
      // item is given.
      if (!this.WorkItems.Contains("Torderel.PeldeRel.DocTrayPlugIn.Workflow.MaskConfigurationWorkItem"))
        this.WorkItems.AddNew<MaskConfigurationWorkItem>("Torderel.PeldeRel.DocTrayPlugIn.Workflow.MaskConfigurationWorkItem");
      if (settingsDialogItem == null)
        return;
      this.LoadMaskConfigurationSettingsNode(settingsDialogItem);
    }

    public void ResetAllSettings()
    {
      if (!this.IsAdmin)
        return;
      // Captured before the reset so the same page can be reselected afterwards.
      string selectedId = string.Empty;
      if (this.MaskConfigurationPresentation != null && this.MaskConfigurationPresentation.SelectedConfiguration != null)
        selectedId = this.MaskConfigurationPresentation.SelectedConfiguration.Id;
      this.MaskConfigurationWorkItem.ResetFormConfiguration();
      // If State holds no MaskConfigurationPresentation, the field becomes null and the getter
      // builds a new one on next access.
      this.maskConfigurationPresentation = ((WorkItem) this.MaskConfigurationWorkItem).State["Torderel.PeldeRel.Workflow.MaskConfigurationState"] as MaskConfigurationPresentation;
      this.UpdateSettingsPage(selectedId);
    }
  }
}
