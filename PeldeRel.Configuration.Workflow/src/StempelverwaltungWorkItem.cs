/*
 * Runs the stamp management screen. It shows the stamp view in the deck workspace, keeps the
 * current stamp list in shared State and opens a child work item for adding or editing a stamp. On
 * start it can import stamps from INI settings into the database. The import runs on a
 * BackgroundWorker behind a waiting progress that the user can cancel: first the stamps for all
 * users, then each user's own stamps. Through published events the menu action context is
 * activated, deactivated and removed as the work item is shown, hidden and closed. Every change to
 * the list ends with RefreshData, which reloads the stamps for the user filter held in State.
 */
namespace PeldeRel.Configuration.Workflow
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.IO;
  using System.Windows.Forms;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
  using PeldeRel.Configuration.Data.Business;
  using PeldeRel.Configuration.Interface.Business;
  using PeldeRel.Configuration.Interface.OpCodes;
  using PeldeRel.Configuration.Interface.Services;
  using PeldeRel.Configuration.Interface.Waiting;
  using Torderel.Framework.ActionModel;
  using Torderel.Framework.EventModel;
  using Torderel.Framework.Messages;
  using Torderel.Framework.ObjectBuilder;
  using Torderel.Framework.PresentationModel;
  using Torderel.Framework.PresentationModel.SmartParts;
  using Torderel.Framework.PresentationModel.Workspaces;
  using Torderel.Framework.WorkItemModel;

  /// <summary>
  /// Definiert das WorkItem für die Dokumentenstempel.
  /// </summary>
  [WorkItem("PeldeRel.Configuration.Workflow.StempelverwaltungWorkItem")]
  public sealed class StempelverwaltungWorkItem : UIWorkItem
  {
    #region Fields

    /// <summary>
    /// Der Deck-Workspace.
    /// </summary>
    private readonly IWorkspace deckWorkspace;

    /// <summary>
    /// Das SmartPart der Sicht.
    /// </summary>
    private ISmartPart smartPart;

    /// <summary>
    /// Contextmenü der Stempelverwaltung.
    /// </summary>
    private StempelverwaltungActionContext actionContext;

    /// <summary>
    /// Das Worker-Objekt.
    /// </summary>
    private readonly BackgroundWorker worker = new BackgroundWorker();

    /// <summary>
    /// Zeigt an ob die Meldung DMS90039 schon mal gezeigt wurde.
    /// </summary>
    private bool showedMessageDMS90039;

    /// <summary>
    /// Zeigt an ob der Data-Default-Trafo gestartet ist
    /// </summary>
    private bool trafoIsRunning;

    /// <summary>
    /// Zeigt an ob der Data-Default-Trafo durchgelaufen ist
    /// </summary>
    private bool? _trafoStempelPassed;

    #endregion

    #region Events

    /// <summary>
    /// Occurs when an ActionContext should be activated.
    /// </summary>
    [EventPublication("topic://IActionManager/ActivateActionContext")]
    public event EventHandler<ActionContextEventArgs> ActivateActionContext;

    /// <summary>
    /// Occurs when an ActionContext should be deactivated.
    /// </summary>
    [EventPublication("topic://IActionManager/DeactivateActionContext")]
    public event EventHandler<ActionContextEventArgs> DeactivateActionContext;

    /// <summary>
    /// Occurs when an ActionContext should be removed.
    /// </summary>
    [EventPublication("topic://IActionManager/RemoveActionContext")]
    public event EventHandler<ActionContextEventArgs> RemoveActionContext;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the value indicating whether trafo is still running.
    /// </summary>
    /// <value>
    /// <c>true</c> if trafo is still running ; otherwise, <c>false</c>.
    /// </value>
    public bool TrafoIsRunning
    {
      get { return this.trafoIsRunning; }
      set
      {
        this.trafoIsRunning = value;

        // Only setting the value to false does anything more. It republishes the activation of the
        // stamp action context, so the menu is refreshed once an import ends. Setting it to true
        // raises nothing.
        if (value == false)
        {
          this.ActivateActionContext?.Invoke(this, new ActionContextEventArgs(this.actionContext, true, true));
        }
      }
    }

    /// <summary>
    /// Gets or sets the value indicating whether trafo was succefull.
    /// </summary>
    /// <value>
    /// <c>true</c> if trafo passed; otherwise, <c>false</c>.
    /// </value>
    public bool TrafoStempelPassed
    {
      get
      {
        // The flag is read from the database once and then cached. RunWorkerCompleted resets the
        // cache to null, so the next read fetches the stored value again.
        if (this._trafoStempelPassed == null)
        {
          try
          {
            // Only the stored text "1", compared without regard to case, counts as passed. An
            // empty value, a missing value or "0" gives false.
            if (string.Compare(this.Services.Get<IDmsDataManger>(true).GetEigenschaftenValue("TrafoStempelPassed"), "1", StringComparison.OrdinalIgnoreCase) == 0)
            {
              this._trafoStempelPassed = true;
            }
            else
            {
              this._trafoStempelPassed = false;
            }
          }
          catch (Exception)
          {
            // A failing read returns false without filling the cache, so the next read asks the
            // database again.
            return false;
          }
        }

        return this._trafoStempelPassed.Value;
      }

      // Writes only the cache; it does not store anything in the database.
      private set
      {
        this._trafoStempelPassed = value;
      }
    }

    #endregion

    #region Konstruktor

    /// <summary>
    /// Initializes a new instance of the <see cref="StempelverwaltungWorkItem" /> class.
    /// </summary>
    /// <param name="deckWorkspace">The deck workspace.</param>
    public StempelverwaltungWorkItem([Dependency(Name = "DependencyResolutionLocatorKey.deckWorkspaceConfiguration")] IWorkspace deckWorkspace)
    {
      // The workspace is resolved by name through the dependency attribute. OnActivated skips
      // showing the view when it is null.
      this.deckWorkspace = deckWorkspace;
    }

    #endregion

    #region Torderel.Framework.WorkItemModel.UIWorkItem

    /// <summary>
    /// Called on post-building of the item, giving opportunity to work with the builder.
    /// </summary>
    protected override void OnInitialized()
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "OnInitialized", "PeldeRel.Configuration", this))
      {
        // The action context is created here, before OnRunStarted. As a result, every later
        // activate, deactivate and remove publication carries this same instance.
        base.OnInitialized();

        // Contextmenüeinträge hinzufügen
        this.actionContext = this.Items.AddNew<StempelverwaltungActionContext>();
      }
    }

    /// <summary>
    /// Called when the work item is started.
    /// The Run method is an extensibility point.
    /// </summary>
    protected override void OnRunStarted()
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "OnRunStarted", "PeldeRel.Configuration", this))
      {
        base.OnRunStarted();

        // SmartPart einfugen
        if (this.smartPart == null)
        {
          // The view is created only on the first run and reused afterwards. RunTrafo also uses it
          // as the owner when showing the waiting progress.
          this.smartPart = this.Services.Get<ISmartPartManager>().AddNewSmartPart("PeldeRel.Configuration.Presentation.StempelverwaltungView", "PeldeRel.Configuration.Presentation.StempelverwaltungView", this);
        }

        // Trafo
        this.RunTrafo(true);
        // RunTrafo(true) imports only while the stored TrafoStempelPassed value is empty or "0".
        // After that the list is loaded for the current filter, and then the work item is
        // activated, which leads to OnActivated.
        this.RefreshData();

        // Activate WorkItem
        this.Activate();

        // Meldung wenn Benutzer kein Admin ist
        var controller = this.Services.Get<ISaperionAccessController>();
        // Users outside the admin group get a message on start. The message is skipped when
        // RunTrafo has already shown its admin message in this run and set the flag. Without an
        // access controller no message is shown.
        if ((controller != null) && !controller.IsCurrentUserMemberOfAdminGroup() && !this.showedMessageDMS90039)
        {
          this.Services.Get<IMessageManager>().Show("DMS90044");
          this.showedMessageDMS90039 = false;
        }
      }
    }

    /// <summary>
    /// Showing some content.
    /// </summary>
    protected override void OnActivated()
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "OnActivated", "PeldeRel.Configuration", this))
      {
        base.OnActivated();

        // Anzeige der SmartParts aktualisieren
        if (this.deckWorkspace != null)
        {
          // Shows the view created in OnRunStarted. The event below then makes this work item's
          // menu actions available again.
          this.deckWorkspace.Show(this.smartPart);
        }

        // Contextmenü aktualisieren
        if (this.ActivateActionContext != null)
        {
          this.ActivateActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
        }
      }
    }

    /// <summary>
    /// Called when deactivated.
    /// </summary>
    protected override void OnDeactivated()
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "OnDeactivated", "PeldeRel.Configuration", this))
      {
        base.OnDeactivated();

        // Contextmenü deaktivieren
        if (this.DeactivateActionContext != null)
        {
          // Mirrors OnActivated, so the stamp menu actions are offered only while this view is
          // active.
          this.DeactivateActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
        }
      }
    }

    /// <summary>
    /// Called when the work item is closing.
    /// </summary>
    /// <param name="args">A <see cref="CancelEventArgs"/> instance containing the event data.</param>
    protected override void OnTerminating(CancelEventArgs args)
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "OnTerminating", "PeldeRel.Configuration", this))
      {
        base.OnTerminating(args);

        // Contextmenü entfernen
        if (this.RemoveActionContext != null)
        {
          // base.OnTerminating runs first with the same args, then the action context is removed
          // for good.
          this.RemoveActionContext(this, new ActionContextEventArgs(this.actionContext, true, true));
        }
      }
    }

    #endregion

    #region Actions

    /// <summary>
    /// Füllt die Datenbank und ruft die Anlage-Maske auf.
    /// </summary>
    public void AddStempel()
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "AddStempel", "PeldeRel.Configuration", this))
      {
        // Unlike EditStempel, no selected stamp is registered here, so the child work item starts
        // without one.
        var newEditStempelWorkItem = this.WorkItems.AddNew<StempelverwaltungNewEditWorkItem>("PeldeRel.Configuration.Workflow.StempelverwaltungNewEditWorkItem");
        newEditStempelWorkItem.Run();
        // The list is reloaded once Run returns, picking up whatever the child work item has saved
        // by then.
        this.RefreshData();
      }
    }

    /// <summary>
    /// Füllt die Datenbank und ruft die Editier-Maske auf.
    /// </summary>
    public void EditStempel()
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "EditStempel", "PeldeRel.Configuration", this))
      {
        var controller = this.Services.Get<ISaperionAccessController>();
        if (controller != null)
        {
          var result = this.State["PeldeRel.Configuration.StempelSelectedEntry"] as IStempel;
          // Any user may edit a stamp whose Gueltigkeit is not 0 and whose GueltigkeitText differs
          // from "mehrere Benutzer". All other stamps, including the Gueltigkeit 0 stamps the
          // import writes for all users, open only for members of the admin group. With no
          // selection or no access controller nothing happens.
          if (result != null && ((result.Gueltigkeit != 0 && result.GueltigkeitText != "mehrere Benutzer") || controller.IsCurrentUserMemberOfAdminGroup()))
          {
            // The selected stamp is registered as a named dependency only while the child work
            // item runs. It is unregistered right after Run, so a later AddStempel does not find
            // it.
            var dependencyKey = this.Items.RegisterDependency(typeof(IStempel), "DependencyResolutionLocatorKey.StempelSelectedEntry", result);
            var newEditStempelWorkItem = this.WorkItems.AddNew<StempelverwaltungNewEditWorkItem>("PeldeRel.Configuration.Workflow.StempelverwaltungNewEditWorkItem");
            newEditStempelWorkItem.Run();
            this.Items.UnregisterDependency(dependencyKey);
            this.RefreshData();
          }
        }
      }
    }

    /// <summary>
    /// Liest die INIs neu ein
    /// </summary>
    public void ReadNew()
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "ReadNew", "PeldeRel.Configuration", this))
      {
        // TrafoIsRunning brackets the import, and setting it back to false republishes the action
        // context activation. With withCheck false, RunTrafo clears the stamp tables and imports
        // again, whatever value is stored.
        this.TrafoIsRunning = true;
        this.RunTrafo(false);
        this.RefreshData();
        this.TrafoIsRunning = false;
      }
    }

    /// <summary>
    /// Löscht einen Eintrag aus der Datenbank.
    /// </summary>
    public void DeleteStempel()
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "DeleteStempel", "PeldeRel.Configuration", this))
      {
        var result = this.State["PeldeRel.Configuration.StempelSelectedEntry"] as IStempel;
        // Deletion needs a selected stamp and a Yes answer to the confirmation message. Any other
        // answer leaves the database and the list unchanged.
        if ((result != null) && (this.Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90043") == MessageResult.Yes))
        {
          this.Services.Get<IDmsDataManger>().DeleteStempel(result);
          this.RefreshData();
          // The order matters: first the database delete, then the list reload, and finally the
          // stamps are written from the database back to the INI settings.
          this.Services.Get<ISaperionAccessController>().WriteStampsFromDbToInis();
        }
      }
    }

    /// <summary>
    /// Lädt die Stempel für den angezeigten Benutzer neu.
    /// </summary>
    private void RefreshData()
    {
      // The user filter comes from shared State. When no user is set, -1 is passed to GetStempel
      // instead of a user id.
      var kanzleiknigge = this.State["PeldeRel.Configuration.StempelFilteredTo"] as IDmsUser;
      if (kanzleiknigge != null)
      {
        this.State["PeldeRel.Configuration.StempelKanzleiListEntries"] = this.Services.Get<IDmsDataManger>().GetStempel(kanzleiknigge.Id);
      }
      else
      {
        this.State["PeldeRel.Configuration.StempelKanzleiListEntries"] = this.Services.Get<IDmsDataManger>().GetStempel(-1);
      }
    }

    /// <summary>
    /// Datenmigration vorbereiten und durchführen.
    /// </summary>
    /// <param name="withCheck">Generiert die Default-Tabellen neu wenn true ist.</param>
    private void RunTrafo(bool withCheck)
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "RunTrafo", "PeldeRel.Configuration", this))
      {
        var saperionAccessController = this.Services.Get<ISaperionAccessController>();
        if (saperionAccessController != null)
        {
          // withCheck true (from OnRunStarted) imports only when the stored value is empty or "0".
          // withCheck false (from ReadNew) always imports. That import, and one after a failed or
          // cancelled import (which stores "0"), clears the tables first.
          var trafoPassed = this.Services.Get<IDmsDataManger>().GetEigenschaftenValue("TrafoStempelPassed");
          if (string.IsNullOrEmpty(trafoPassed) || trafoPassed == "0" || !withCheck)
          {
            if ((!withCheck || trafoPassed == "0") && saperionAccessController.IsCurrentUserMemberOfAdminGroup())
            {
              // Datenbanktabel löschen die nur für den Trafo verwendet wird
              this.Services.Get<IDmsDataManger>().ClearStempelTables();
            }

            // DataDefaults Trafo
            if (saperionAccessController.IsCurrentUserMemberOfAdminGroup())
            {
              // Only admin-group members run the import. Others get a message, and
              // showedMessageDMS90039 is set, which suppresses the start message in OnRunStarted.
              using (var waitingProgress = this.Services.Get<IWaitingManager>().AddNewWaitingProgress(this))
              {
                // Cancellation is enabled so that WaitingProgressCanceled can call CancelAsync on
                // this worker.
                this.worker.WorkerSupportsCancellation = true;
                // Runs on the worker thread: global stamps first, then per-user stamps. Each entry
                // is parsed by PreparingStamp and stored through AddStempel. Empty entries and
                // entries that PreparingStamp rejects with null are skipped.
                DoWorkEventHandler doWork = (sender, e) =>
                {
                  // Stempel für alle Benutzer
                  if (int.TryParse(saperionAccessController.ReadString("Stamps", "Count", "0", 1), out var countGlobal) &&
                      (countGlobal > 0))
                  {
                    // Stamps are numbered from 1 to Count. For example, Count 3 reads Stamp1,
                    // Stamp2 and Stamp3. A Count that is not numeric or not positive skips the
                    // whole section.
                    for (var nr = 1; nr <= countGlobal; nr++)
                    {
                      var entry = saperionAccessController.ReadString("Stamps", "Stamp" + nr, string.Empty, 1);
                      if (!string.IsNullOrEmpty(entry))
                      {
                        var stamp = this.PreparingStamp(entry);
                        if (stamp != null)
                        {
                          stamp.Gueltigkeit = 0; // Dieser Wert wird für alle Benutzer übernommen.
                          this.Services.Get<IDmsDataManger>().AddStempel(stamp);
                        }
                      }
                    }
                  }

                  // Progress counts users only. Maximum is the number of users from
                  // GetDmsUsers(false), and each user adds one step whether or not they have
                  // stamps. The global section adds no steps.
                  var users = this.Services.Get<IDmsDataManger>().GetDmsUsers(false);
                  waitingProgress.Maximum = users.Count;
                  foreach (var user in users)
                  {
                    if (this.worker.CancellationPending)
                    {
                      e.Cancel = true;
                      return;
                    }

                    // Stempel für einzelne Benutzer
                    if (int.TryParse(saperionAccessController.ReadString("Stamps", "Count", "0", 0, user.Id), out var countUser) &&
                        (countUser > 0))
                    {
                      // Uses the same Count and StampN numbering as the global section, but read
                      // with the user's id.
                      for (var nr = 1; nr <= countUser; nr++)
                      {
                        var entry = saperionAccessController.ReadString("Stamps", "Stamp" + nr, string.Empty, 0, user.Id);
                        if (!string.IsNullOrEmpty(entry))
                        {
                          var stamp = this.PreparingStamp(entry);
                          if (stamp != null)
                          {
                            // Each per-user stamp gets a new UserIds list holding only this user.
                            // An entry found for two users is therefore added twice, once per
                            // user.
                            stamp.UserIds = new List<int>();
                            stamp.UserIds.Add(user.Id);
                            stamp.Gueltigkeit = 1; // Dieser Wert wird für einzelne Benutzer übernommen.
                            this.Services.Get<IDmsDataManger>().AddStempel(stamp);
                          }
                        }
                      }
                    }

                    waitingProgress.PerformStep();
                  }
                };
                this.worker.DoWork += doWork;

                RunWorkerCompletedEventHandler completed = null;
                completed = (sender, e) =>
                {
                  this.worker.DoWork -= doWork;
                  this.worker.RunWorkerCompleted -= completed;
                  // On completion the progress closes and TrafoStempelPassed is stored as "1", or as
                  // "0" when the import failed or was cancelled. As a result, a later OnRunStarted
                  // with withCheck true skips only a finished import and runs a failed one again.
                  waitingProgress.Close();
                  this.Services.Get<IDmsDataManger>().SetEigenschaftenValue("TrafoStempelPassed", e.Error == null && !e.Cancelled ? "1" : "0");

                  // Status setzen
                  this._trafoStempelPassed = null;
                  // Clearing the cache makes the TrafoStempelPassed property read the stored value
                  // again. Setting TrafoIsRunning to false republishes the action context
                  // activation.
                  this.TrafoIsRunning = false;
                };
                this.worker.RunWorkerCompleted += completed;

                // The worker starts only when a waiting progress was obtained. The Canceled
                // handler is attached before the start, and the progress is shown with the view as
                // owner.
                if (waitingProgress != null)
                {
                  waitingProgress.Canceled += this.WaitingProgressCanceled;
                  this.worker.RunWorkerAsync();
                  waitingProgress.Show(this.smartPart as Control);
                }
              }
            }
            else
            {
              // Mit Admin-Berechtigung anmelden
              this.Services.Get<IMessageManager>().Show("DMS90039");
              this.showedMessageDMS90039 = true;
            }
          }
        }
      }
    }

    /// <summary>
    /// Automatische Koversation wird unterbrochen
    /// </summary>
    /// <param name="sender">sender des Events.</param>
    /// <param name="e">Event des Sender.</param>
    private void WaitingProgressCanceled(object sender, EventArgs e)
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "WaitingProgressCanceled", "PeldeRel.Configuration", this))
      {
        // Frage zur Anzeige bringen
        var result = this.Services.Get<IMessageManager>().Show<MessageResult>(this, "DMS90038");
        // Answering No keeps the import running: the progress is un-cancelled and marked as
        // answered. Any other answer resets TrafoIsRunning, marks the question as answered and
        // asks the worker to cancel.
        if (result == MessageResult.No && sender is IWaitingProgress waiting)
        {
          // Automatische Koversation ausführen
          waiting.IsCanceled = false;
          waiting.IsQuestionAnswered = true;
        }
        else
        {
          // Status zurücksetzen
          this.TrafoIsRunning = false;

          // Automatische Koversation abbrechen
          if (sender is IWaitingProgress abord)
          {
            abord.IsQuestionAnswered = true;
          }

          // CancelAsync only sets the worker's CancellationPending flag. RunWorkerCompleted still
          // runs when the worker ends.
          this.worker.CancelAsync();
        }
      }
    }

    /// <summary>
    /// Aufbereitung des Stempels
    /// </summary>
    /// <param name="stamp">Stempel in der Knigge.ini-Syntax.</param>
    /// <returns>Fertig aufbereiteter Stempel.</returns>
    private IStempel PreparingStamp(string stamp)
    {
      using (DmsRecorder.RecordScope(Reasons.DllCall, KonfigToolWorkflowModule.StempelverwaltungWorkItem, "PreparingStamp", "PeldeRel.Configuration", this))
      {
        // These defaults stay in place unless the entry overrides them: Arial, size 8, and an
        // empty Name and Text.
        var result = new Stempel();
        result.Schriftart = "Arial";
        result.Textgroesse = 8;
        result.Name = string.Empty;
        result.Text = string.Empty;

        // An entry has either five comma-separated fields or one. Any other count returns null,
        // and the caller skips the entry.
        var values = stamp.Split(',');
        if (values.Length == 5)
        {
          // The fifth field holds parts separated by '°'. Six parts and three parts are the two
          // handled layouts. Any other count keeps only the path, scaling and position.
          var textParts = values[4].Split('°');

          result.Pfad = values[0];
          // Skaliert is set only for "1" or "5". Any other value leaves it as the new Stempel has
          // it.
          if (values[1] == "1" || values[1] == "5")
          {
            result.Skaliert = int.Parse(values[1]);
          }

          // int.Parse throws on a non-numeric position, and below on a non-numeric size, form or
          // colour. Nothing in this method catches that.
          result.Position = int.Parse(values[2]);

          // Änderung ab Update 6.5
          if (textParts.Length == 6)
          {
            // Example: "a.bmp,5,2,0,Hallo~°°Arial°10°1°0" gives Pfad a.bmp, Skaliert 5, Position 2
            // and Text Hallo. Name is a, taken from the file name because the second part is
            // empty. The rest are Schriftart Arial, Textgroesse 10, TextForm 1 and Textfarbe 0.
            result.Name = string.Empty;
            result.Text = textParts[0].Replace("~", string.Empty);
            if (!string.IsNullOrEmpty(textParts[1]))
            {
              result.Name = textParts[1];
            }
            else if (!string.IsNullOrEmpty(result.Pfad))
            {
              var pathInfo = new FileInfo(result.Pfad);
              // The file name without its extension becomes the name, e.g. stamps\logo.bmp gives
              // logo.
              result.Name = pathInfo.Extension.Length == 0 ? pathInfo.Name : pathInfo.Name.Replace(pathInfo.Extension, string.Empty);
            }

            result.Schriftart = textParts[2];
            result.Textgroesse = int.Parse(textParts[3]);
            result.TextForm = int.Parse(textParts[4]);
            result.Textfarbe = int.Parse(textParts[5]);
          }
          else if (textParts.Length == 3)
          {
            // In the three-part layout only text, name and font come from the entry. Size, form
            // and colour are fixed to 8, 0 and 0.
            result.Text = textParts[0].Replace("~", string.Empty);
            if (!string.IsNullOrEmpty(textParts[1]))
            {
              result.Name = textParts[1];
            }
            else if (!string.IsNullOrEmpty(result.Pfad))
            {
              var pathInfo = new FileInfo(result.Pfad);
              result.Name = pathInfo.Extension.Length == 0 ? pathInfo.Name : pathInfo.Name.Replace(pathInfo.Extension, string.Empty);
            }

            // Question marks are removed and one trailing "0" is dropped, e.g. "Arial?0" becomes
            // "Arial".
            var font = textParts[2].Replace("?", string.Empty);
            if (font.EndsWith("0"))
            {
              font = font.Substring(0, font.Length - 1);
            }

            result.Schriftart = font;
            result.Textgroesse = 8;
            result.TextForm = 0;
            result.Textfarbe = 0;
          }
        }
        else if (values.Length == 1)
        {
          // A single field is only the image path; Name and Text stay empty.
          result.Pfad = values[0];
        }
        else
        {
          return null;
        }

        return result;
      }
    }

    #endregion
  }
}
