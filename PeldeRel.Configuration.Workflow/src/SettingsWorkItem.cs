/*
 * Keeps configuration settings in a dictionary shared through work-item state, shows the settings
 * smart part in the deck workspace, and on save writes changed values through the access
 * controller. A changed scheme or install scenario first asks the user: Yes lets entries with
 * IniFile 1 be written, Cancel makes SaveSettings return true, and dotted keys are written
 * whatever the answer.
 */
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace PeldeRel.Configuration.Workflow
{
  public sealed class SettingsWorkItem : UIWorkItem
  {
    /// <summary>
    /// The same instance is published in State and read by SaveSettings, so the entries added
    /// through State are the ones that get saved.
    /// </summary>
    private readonly Dictionary<string, IDmsSetting> settingscollection = new Dictionary<string, IDmsSetting>();
    private readonly IWorkspace deckWorkspace;
    private ISmartPart smartPart;
    private readonly string smartPartKey;

    public SettingsWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.deckWorkspaceConfiguration")] IWorkspace deckWorkspace, [Dependency(Name = "DependencyResolutionLocatorKey.SettingsSmartPartKey")] string smartPartKey)
    {
      this.deckWorkspace = deckWorkspace;
      this.smartPartKey = smartPartKey;
    }

    protected override void OnRunStarted()
    {
      using (DmsRecorder.RecordScope(Reasons.Entering, Interface.OpCodes.KonfigToolWorkflowModule.SettingsWorkItem, "OnRunStarted", "PeldeRel.Configuration", this, new object[0]))
      {
        base.OnRunStarted();
        this.State["PeldeRel.Configuration.SettingsCollection"] = this.settingscollection;
        this.Activate();
      }
    }

    protected override void OnActivated()
    {
      using (DmsRecorder.RecordScope(Reasons.Entering, Interface.OpCodes.KonfigToolWorkflowModule.SettingsWorkItem, "OnActivated", "PeldeRel.Configuration", this, new object[0]))
      {
        base.OnActivated();
        // The smart part is created only on the first activation and reused afterward; each
        // activation shows it again when a deck workspace was injected.
        if (this.smartPart == null)
          this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart(this.smartPartKey, this.smartPartKey, this);
        if (this.deckWorkspace == null)
          return;
        this.deckWorkspace.Show(this.smartPart);
      }
    }

    public bool SaveSettings()
    {
      using (DmsRecorder.RecordScope(Reasons.Entering, Interface.OpCodes.KonfigToolWorkflowModule.SettingsWorkItem, "SaveSettings", "PeldeRel.Configuration", this, new object[0]))
      {
        // confirmed, set only by a Yes answer, lets entries with IniFile 1 be written; cancelled,
        // set only by Cancel, is the return value. Without the scheme key no question is asked, so
        // both stay false.
        bool confirmed = false;
        bool cancelled = false;
        if (this.settingscollection.ContainsKey("TORDEREL DMS-Modell.Scheme"))
        {
          if (this.settingscollection["TORDEREL DMS-Modell.Scheme"].OriginalValue != this.settingscollection["TORDEREL DMS-Modell.Scheme"].Value)
          {
            // The old and new scheme codes are both turned into descriptions for message DMS90016;
            // a code outside the known list shows as an empty string.
            MessageResult messageResult = this.Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90016", this.GetDescriptionForSzenario(this.settingscollection["TORDEREL DMS-Modell.Scheme"].OriginalValue), this.GetDescriptionForSzenario(this.settingscollection["TORDEREL DMS-Modell.Scheme"].Value));
            if (messageResult == MessageResult.Yes)
              confirmed = true;
            else if (messageResult == MessageResult.Cancel)
              cancelled = true;
          }
          else if (this.settingscollection.ContainsKey("Installszenario") && this.settingscollection["Installszenario"].OriginalValue != this.settingscollection["Installszenario"].Value)
          {
            // This is reached only when the scheme is unchanged; a changed install scenario on its
            // own asks DMS90028, with the same handling of Yes and Cancel.
            MessageResult messageResult = this.Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90028");
            if (messageResult == MessageResult.Yes)
              confirmed = true;
            else if (messageResult == MessageResult.Cancel)
              cancelled = true;
          }
        }
        foreach (KeyValuePair<string, IDmsSetting> keyValuePair in this.settingscollection)
        {
          IDmsSetting dmsSetting = keyValuePair.Value;
          if (dmsSetting.IniFile == 1)
          {
            if (confirmed)
            {
              if (dmsSetting.Key == "Installszenario")
              {
                // The install scenario goes to the data manager and to section TORDEREL Szenario,
                // key Value, without checking whether it changed.
                this.Services.Get<IDmsDataManger>().SetInstallSzenario(dmsSetting.Value);
                this.Services.Get<ISaperionAccessController>().WriteString("TORDEREL Szenario", "Value", dmsSetting.Value, 1);
              }
              else if (dmsSetting.Value == "05_Unt" || dmsSetting.Value == "06_BO" || dmsSetting.Value == "07_Pub")
                this.Services.Get<IDmsDataManger>().SetSysTorderelScheme(null);
              else if (dmsSetting.Value != dmsSetting.OriginalValue)
              {
                // For the codes 05_Unt, 06_BO and 07_Pub the scheme is cleared and nothing is
                // written. Any other changed value is written to its own section and key and set
                // as the scheme, while an unchanged value is left alone.
                this.Services.Get<ISaperionAccessController>().WriteString(dmsSetting.Section, dmsSetting.Key, dmsSetting.Value, 1);
                this.Services.Get<IDmsDataManger>().SetSysTorderelScheme(dmsSetting.Value);
              }
            }
          }
          else if (keyValuePair.Key.Contains("."))
          {
            // Only a key that splits into exactly two parts is written: "TORDEREL
            // DMS-Modell.Scheme" gives section "TORDEREL DMS-Modell" and key "Scheme", while
            // "a.b.c" gives three parts and is skipped.
            string[] sectionAndKey = keyValuePair.Key.Split('.');
            if (sectionAndKey.Length == 2 && dmsSetting.Value != dmsSetting.OriginalValue)
              this.Services.Get<ISaperionAccessController>().WriteString(sectionAndKey[0], sectionAndKey[1], dmsSetting.Value, 1);
          }
        }
        // True only when the user cancelled one of the questions; the dotted-key writes above have
        // already happened by then.
        return cancelled;
      }
    }

    private string GetDescriptionForSzenario(string value)
    {
      using (DmsRecorder.RecordScope(Reasons.Entering, Interface.OpCodes.KonfigToolWorkflowModule.SettingsWorkItem, "GetDescriptionForSzenario", "PeldeRel.Configuration", this, new object[0]))
      {
        // Any code outside the seven listed, null included, falls to the default and yields an
        // empty string.
        switch (value)
        {
          case "01_STB":
            return "Steuerberater";
          case "02_RA":
            return "Rechtsanwalt";
          case "03_STB_RA_MIT_PROGVERB":
            return "Interdisziplinäre Kanzlei: Anwalt pro\u00A0mit Programmverbindung zur Eigenorganisation";
          case "04_STB_RA_OHNE_PROGVERB":
            return "Interdisziplinäre Kanzlei: Anwalt pro\u00A0ohne Programmverbindung zur Eigenorganisation";
          case "05_Unt":
            return "Unternehmensmarkt";
          case "06_BO":
            return "Berufsorganisationen";
          case "07_Pub":
            return "Public Sector";
          default:
            return string.Empty;
        }
      }
    }
  }
}
