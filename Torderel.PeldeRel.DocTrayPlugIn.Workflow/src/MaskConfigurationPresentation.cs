/*
 * Holds the state behind the keyword mask configuration dialog: the program areas allowed for the
 * installed environment, the configurations of the chosen area and the control settings of the
 * chosen configuration. Selecting an area refills Configurations. Selecting a configuration
 * refills ControlConfiguration and takes a snapshot of it in ControlConfigurationOnStartup.
 * IsDirty compares the live settings with that snapshot, Restore copies the snapshot back, and
 * Save persists through the manager and then takes a new snapshot. MaskParts and Configurations
 * are readonly lists refilled in place, so bindings made once stay attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.Framework.Diagnostics;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using System.ComponentModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  public sealed class MaskConfigurationPresentation : IMaskConfigurationPresentation, INotifyPropertyChanged
  {
    #region Fields
    private readonly IMaskConfigurationManager maskConfigurationManager;
    private readonly IInstalledEnvironmentManager environmentManager;
    #endregion

    #region Konstruktor
    /// <summary>
    /// LoadConfigurations runs here, so maskConfigurationManager must not be null; a null
    /// environmentManager only leaves the area list empty.
    /// </summary>
    public MaskConfigurationPresentation(IMaskConfigurationManager maskConfigurationManager, IInstalledEnvironmentManager environmentManager)
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, maskConfigurationManager))
      {
        this.maskConfigurationManager = maskConfigurationManager;
        this.environmentManager = environmentManager;

        this.LoadConfigurations();
      }
    }

    /// <summary>
    /// Methode zum Laden aller verfügbaren SchlagwortMasken
    /// </summary>
    private void LoadConfigurations()
    {
      // Clearing first means the list holds only what this load finds.
      programParts.Clear();
      IList<string> maskParts = maskConfigurationManager.GetAvailableMaskParts();
      // An area is shown only if the manager offers its name and the name is on the environment
      // whitelist, so an empty whitelist yields no areas at all.
      IList<string> whitelist = this.GetMaskPartWhitelist();

      foreach (string maskPart in maskParts)
      {
        if (whitelist.Contains(maskPart))
        {
          IMaskPresentation maskPartPresentation =
            maskConfigurationManager.GetConfigurationPresentation(maskPart);

          // Areas for which the manager returns no presentation are skipped rather than added as
          // null.
          if (maskPartPresentation == null)
          {
            continue;
          }

          // The presentation's MaskPart object is stored, not the name string, so the list holds
          // the configurable part itself.
          programParts.Add(maskPartPresentation.MaskPart);
        }
      }
    }

    /// <summary>
    /// Reaktiviert im Falle eines Abbruchs der Maskenkonfiguration durch "Schließen" die gespeicherte MaskenKonfiguration
    /// </summary>
    private void ReloadMaskPartConfiguration()
    {
      // Copies the four snapshot flags back onto the live item with the same Name; snapshot
      // entries without a live match are ignored, and callers re-sort afterwards because Position
      // may have changed.
      foreach (var controlConfigOnStartup in ControlConfigurationOnStartup)
      {
        var item = ControlConfiguration.FirstOrDefault(n => n.Name == controlConfigOnStartup.Name);
        if (item != null)
        {
          item.Mandatory = controlConfigOnStartup.Mandatory;
          item.Position = controlConfigOnStartup.Position;
          item.Sticky = controlConfigOnStartup.Sticky;
          item.Visible = controlConfigOnStartup.Visible;
        }
      }
    }

    /// <summary>
    /// Erstellt eine Whitelist von Programmteilen je nach InfoTyp.
    /// </summary>
    private IList<string> GetMaskPartWhitelist()
    {
      List<string> whitelist = new List<string>();

      // Without an environment manager the whitelist stays empty, so no areas are offered.
      if (environmentManager != null)
      {
        IInstalledEnvironment environment = environmentManager.GetInstalledEnvironment();

        // The branches exclude each other and are checked in this order, so an environment flagged
        // as both tax consultancy and company gets only the tax consultancy areas.
        if (environment.IsTaxConsultingBusiness)
        {
          // These names must match the manager's mask part names exactly, because List.Contains
          // compares strings ordinally and case-sensitively.
          whitelist.Add("DocumentBasketArchiveData");
          whitelist.Add("DocumentBasketInboundCommunication");
          whitelist.Add("DocumentBasketOutboundCommunication");
          whitelist.Add("DocumentBasketPeriod");
        }

        else if (environment.IsCompanyBusiness)
        {
          whitelist.Add("ProgramPart.CompanyArchive");
          whitelist.Add("ProgramPart.CompanyAccounting");
          whitelist.Add("ProgramPart.CompanyHumanResources");
          whitelist.Add("ProgramPart.CompanyContracts");
          whitelist.Add("ProgramPart.CompanyProducts");
          whitelist.Add("ProgramPart.CompanyOrderRecords");
          whitelist.Add("ProgramPart.CompanyOrderManagement");
          whitelist.Add("ProgramPart.CompanyOrderProcessing");
        }
        else if (environment.IsKammernUndVerbaende)
        {
          whitelist.Add("ProgramPart.AssociationArchive");
          whitelist.Add("ProgramPart.AssociationInboundOutboundCommunicationData");
        }
      }

      return whitelist;
    }

    /// <summary>
    /// Vergleicht ob die (Controls)-Eigenschaften sich geändert haben
    /// </summary>
    private bool IsEqual()
    {
      // Each snapshot entry is matched to a live entry by AssociatedControl; a missing match or
      // any difference in Mandatory, Position, Sticky or Visible stops the loop with false, and an
      // empty snapshot gives true. Example: the snapshot has Visible true, the user unticks the
      // field, the live Visible is false, so the result is false and IsDirty is true.
      bool isEqual = true;

      foreach (var controlConfigOnStartup in ControlConfigurationOnStartup)
      {
        var item = ControlConfiguration.FirstOrDefault(n => n.AssociatedControl == controlConfigOnStartup.AssociatedControl);
        if (item == null)
        {
          isEqual = false;
          break;
        }

        if (item.Mandatory != controlConfigOnStartup.Mandatory ||
            item.Position != controlConfigOnStartup.Position ||
            item.Sticky != controlConfigOnStartup.Sticky ||
            item.Visible != controlConfigOnStartup.Visible)
        {
          isEqual = false;
          break;
        }
      }

      return isEqual;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Readonly, so MaskParts always hands out the same list that LoadConfigurations fills.
    /// </summary>
    private readonly BindingList<IConfigurableMaskPart> programParts = new BindingList<IConfigurableMaskPart>();
    public BindingList<IConfigurableMaskPart> MaskParts
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
        {
          Tracer.SetMethodReturnValue(trace, programParts);
          return programParts;
        }
      }
    }

    private IConfigurableMaskPart selectedProgramPart;
    public IConfigurableMaskPart SelectedMaskPart
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
        {
          Tracer.SetMethodReturnValue(trace, selectedProgramPart);
          return selectedProgramPart;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
        {
          // Setting the same part again does nothing; a different part refills Configurations from
          // it, and null leaves Configurations empty.
          if (this.selectedProgramPart != value)
          {
            this.selectedProgramPart = value;
            this.RefreshConfigurations();
          }
        }
      }
    }

    private readonly BindingList<IAvailableMaskConfiguration> configurations = new BindingList<IAvailableMaskConfiguration>();
    public BindingList<IAvailableMaskConfiguration> Configurations
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
        {
          Tracer.SetMethodReturnValue(trace, configurations);
          return configurations;
        }
      }
    }

    private IAvailableMaskConfiguration selectedConfiguration;
    public IAvailableMaskConfiguration SelectedConfiguration
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
        {
          Tracer.SetMethodReturnValue(trace, selectedConfiguration);
          return selectedConfiguration;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
        {
          // Controls are refilled before the snapshot is taken, because the snapshot copies the
          // current ControlConfiguration; the reverse order would snapshot the previous
          // configuration's controls.
          this.selectedConfiguration = value;
          this.RefreshControlConfiguration();
          this.RefreshConfigurationOnStartup();
        }
      }
    }
    private BindingList<IMaskControlConfiguration> controlConfiguration = new BindingList<IMaskControlConfiguration>();
    public BindingList<IMaskControlConfiguration> ControlConfiguration
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
        {
          Tracer.SetMethodReturnValue(trace, controlConfiguration);
          return controlConfiguration;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
        {
          // The refresh clears the list just assigned and fills it from selectedConfiguration, so
          // the entries passed in are replaced.
          controlConfiguration = value;
          this.RefreshControlConfiguration();
        }
      }
    }

    /// <summary>
    /// Holds SerializeCopy copies rather than the live entries, so edits made in the dialog leave
    /// it unchanged until the next snapshot.
    /// </summary>
    private IList<IMaskControlConfiguration> controlConfigurationOnStartup = new List<IMaskControlConfiguration>();
    public IList<IMaskControlConfiguration> ControlConfigurationOnStartup
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
        {
          Tracer.SetMethodReturnValue(trace, controlConfigurationOnStartup);
          return controlConfigurationOnStartup;
        }
      }
    }

    private void RefreshConfigurationOnStartup()
    {
      controlConfigurationOnStartup.Clear();
      // The foreach casts each live entry to IMaskControlConfigurationSerializable, so every entry
      // must implement it or the cast throws.
      foreach (IMaskControlConfigurationSerializable cS in this.ControlConfiguration)
      {
        controlConfigurationOnStartup.Add(cS.SerializeCopy());
      }
    }
    #endregion

    #region Methods
    private void RefreshConfigurations()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        // List change events are switched off while refilling and replaced by one ResetBindings
        // call, so bound views redraw once instead of once per item.
        this.configurations.RaiseListChangedEvents = false;
        this.configurations.Clear();
        if (this.selectedProgramPart != null)
        {
          foreach (IAvailableMaskConfiguration entry in this.selectedProgramPart.Configurations)
          {
            this.configurations.Add(entry);
          }
        }
        this.configurations.RaiseListChangedEvents = true;
        this.configurations.ResetBindings();
      }
    }

    public void RefreshControlConfiguration()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        this.controlConfiguration.RaiseListChangedEvents = false;
        this.controlConfiguration.Clear();
        if (this.selectedConfiguration != null)
        {
          // Entries whose AssociatedControl equals their Parent are left out, and the rest are
          // ordered by Position; entries with positions 3, 1 and 2 end up in the order 1, 2, 3.
          foreach (IMaskControlConfiguration entry in
            this.selectedConfiguration.ControlConfiguration.Values
                .Where(controlConf => controlConf.AssociatedControl != controlConf.Parent)
                .OrderBy(controlConf => controlConf.Position))
          {
            this.controlConfiguration.Add(entry);
          }
        }
        this.controlConfiguration.RaiseListChangedEvents = true;
        this.controlConfiguration.ResetBindings();
      }
    }

    /// <summary>
    /// Null means the manager has not been asked yet; CanReset fills it on first read and Save sets
    /// it to true.
    /// </summary>
    private bool? canReset;
    public void Save()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        // After saving, the list is rebuilt and a new snapshot taken, so IsDirty reports false
        // until the next edit.
        maskConfigurationManager.SaveConfiguration(this.SelectedConfiguration);
        this.RefreshControlConfiguration();
        this.RefreshConfigurationOnStartup();
        canReset = true;
      }
    }

    public void Reset()
    {
      using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
      {
        // Only the manager is reset here, and this instance's lists are not reloaded; the work
        // item replaces the whole presentation after calling this.
        maskConfigurationManager.ResetConfiguration();
      }
    }

    public void Restore()
    {
      // The snapshot is copied back first, then the list is rebuilt so it is re-sorted by the
      // restored positions, then a fresh snapshot is taken.
      this.ReloadMaskPartConfiguration();
      this.RefreshControlConfiguration();
      this.RefreshConfigurationOnStartup();
    }

    public bool CanReset
    {
      get
      {
        using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
        {
          // The manager is asked only on first read; later reads return the cached value.
          if (!canReset.HasValue)
          {
            canReset = maskConfigurationManager.CanResetConfiguration();
          }
          Tracer.SetMethodReturnValue(trace, canReset.Value);
          return canReset.Value;
        }
      }
    }

    public bool IsDirty
    {
      get { return !this.IsEqual(); }
    }
    #endregion
    public event PropertyChangedEventHandler PropertyChanged;
  }
}
