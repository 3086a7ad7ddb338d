/*
 * Hosts two quick-info smart parts, one for receipts (Belege) and one for documents (Dokumente),
 * as tabs in one tab control. On load it creates both parts from the same smart part key and
 * writes a different QuickInfoType into the shared work item state before each. It then adds the
 * tabs in the order the starting quick-info setting asks for. A tab change records the active
 * title in the document manager and the work item state, applies the scenario's tab visibility
 * once, and publishes refresh and close-search events. A subscription later re-applies visibility
 * from the user settings whenever they change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torderel.PeldeRel.PlugIn.Dibu.Interface;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;

namespace Torderel.PeldeRel.PlugIn.Dibu.Presentation
{
  /// <summary>
  /// Класс TabView для QuickInfoBelege
  /// </summary>
  [SmartPart("Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.QuickInfoTabView")]
  public class QuickInfoTabView : UserControl
  {
    /// <summary>
    /// Backing field for the document manager, which is resolved lazily; it stays null until the
    /// DibuDocumentManager property is first read.
    /// </summary>
    private IDibuDocumentManager _dibuDocumentManager;
    private IContainer components;
    private ExtendedTabControl TabControl;

    #region CTOR
    /// <summary>
    /// Initializes a new instance of the <see cref="QuickInfoTabView" /> class.
    /// </summary>
    /// <param name="smartPartManager">The smartpart manager.</param>
    /// <param name="workItem">Work item from which this is called</param>
    public QuickInfoTabView([ServiceDependency] ISmartPartManager smartPartManager, [ServiceDependency] UIWorkItem workItem)
    {
      InitializeComponent();
      // Makes TabControl_SelectedTabChanged apply the scenario's tab visibility on the first tab
      // change only.
      FirstRun = true;
      SmartPartManager = smartPartManager;
      WorkItem = workItem;
    }
    #endregion
    #region Properties
    private ISmartPartManager SmartPartManager { get; set; }
    private UIWorkItem WorkItem { get; set; }

    private ExtendedTabInfo TabBelege { get; set; }
    private ExtendedTabInfo TabDokumente { get; set; }

    private ISmartPart SmartPartBelege { get; set; }
    private ISmartPart SmartPartDokumente { get; set; }
    private bool FirstRun { get; set; }

    /// <summary>
    /// Damit wird der Beleg-QuickInfo-Dokumentensmartpart nur einmal geladen
    /// </summary>
    private bool DokumenteTabLoaded { get; set; }

    /// <summary>
    /// Together with DokumenteTabLoaded, records which tabs have been selected at least once; while
    /// either one is still false, tab changes also write ActiveQuickInfo into the work item state.
    /// </summary>
    private bool BelegeTabLoaded { get; set; }
    #endregion

    private IDibuDocumentManager DibuDocumentManager
    {
      // Looked up in the work item's services on first access and then cached; this needs
      // WorkItem, which the constructor always sets.
      get => _dibuDocumentManager ?? (_dibuDocumentManager = WorkItem.Services.Get<IDibuDocumentManager>());
    }

    #region EventPublisher
    /// <summary>
    /// Event feuert, wenn auf ein anderes Tabblatt gewechselt wird.
    /// </summary>
    [EventPublication("topic://ForceRefreshList")]
    public event EventHandler<EventArgs> ForceRefreshList;
    #endregion

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      InitTabControl();
    }

    /// <summary>
    /// Initalisiert den TabControl mit den Tabs Belege/Dokumente.
    /// </summary>
    private void InitTabControl()
    {
      using (Tracer.TraceMethod( Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, null ) )
      {
        Tracer.Information( "Torderel.PeldeRel.PlugIn.Dibu", "create Belege QuickInfo" );

        // Both smart parts use the same key and the same work item, and only the QuickInfoType
        // written just before each AddNewSmartPart call differs, so each write must stay directly
        // in front of its call.
        WorkItem.State["QuickInfoType"] = "Belege";
        SmartPartBelege = SmartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.QuickInfo", WorkItem);

        Tracer.Information( "Torderel.PeldeRel.PlugIn.Dibu", "create Dokumente QuickInfo" );

        WorkItem.State["QuickInfoType"] = "Dokumente";
        SmartPartDokumente = SmartPartManager.AddNewSmartPart(Guid.NewGuid().ToString(), "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.QuickInfo", WorkItem);

        AddTabsToTabControl();
      }
    }

    /// <summary>
    /// Gibt an welcher Tab angezeigt wird.
    /// </summary>
    private void AddTabsToTabControl()
    {
      // A setting of "Dokumente" or a blank value puts Dokumente first: an empty StartingQuickInfo
      // gives the tabs Dokumente, Belege, while "Belege" gives Belege, Dokumente. No tab is added
      // for a smart part that is null.
      if (DibuDocumentManager.DmsSzenario.DibuSettings.StartingQuickInfo.Equals("Dokumente") || string.IsNullOrWhiteSpace(DibuDocumentManager.DmsSzenario.DibuSettings.StartingQuickInfo))
      {
        if (SmartPartDokumente != null)
          TabDokumente = TabControl.AddTab( "Dokumente", SmartPartDokumente );
        if (SmartPartBelege != null)
          TabBelege = TabControl.AddTab( "Belege", SmartPartBelege );
      }
      if (DibuDocumentManager.DmsSzenario.DibuSettings.StartingQuickInfo.Equals("Belege"))
      {
        if (SmartPartBelege != null)
          TabBelege = TabControl.AddTab( "Belege", SmartPartBelege );
        if (SmartPartDokumente != null)
          TabDokumente = TabControl.AddTab( "Dokumente", SmartPartDokumente );
      }
    }

    private void TabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
    {
      using( Tracer.TraceMethod( Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e ) )
      {
        // A tab change without a title is ignored entirely, so no state, visibility or event is
        // touched.
        if (e.TabInfo.Title == null)
          return;

        DibuDocumentManager.ActiveQuickInfo = e.TabInfo.Title;
        // Once both tabs have been selected, later changes update only
        // DibuDocumentManager.ActiveQuickInfo and no longer the work item state. For example,
        // selecting Belege, then Dokumente, then Belege again writes the state only for the first
        // two selections.
        if ((!DokumenteTabLoaded || !BelegeTabLoaded))
        {
          WorkItem.State["ActiveQuickInfo"] = e.TabInfo.Title;
          if (e.TabInfo.Title == "Dokumente")
            DokumenteTabLoaded = true;
          if (e.TabInfo.Title == "Belege")
            BelegeTabLoaded = true;
        }

        // Scenario visibility and HideDisabledTabs are applied on the first tab change, not when
        // the tabs are added; this uses both TabBelege and TabDokumente.
        if (FirstRun)
        {
          TabBelege.Visible = DibuDocumentManager.DmsSzenario.ShowBelegQuickInfo;
          TabDokumente.Visible = DibuDocumentManager.DmsSzenario.ShowDocumentQuickInfo;
          TabControl.HideDisabledTabs = true;

          FirstRun = false;
        }
        // The sender is the active tab title string, not this control, so subscribers receive
        // "Belege" or "Dokumente" as the sender.
        ForceRefreshList?.Invoke(DibuDocumentManager.ActiveQuickInfo, new EventArgs());
        CloseDetailSearch?.Invoke(this, new EventArgs());
      }
    }

    #region EventPublisher
    [EventPublication("topic://CloseActiveDetailSearchView")]
    public event EventHandler CloseDetailSearch;
    #endregion

    #region Subscriptions
    [EventSubscription("topic://UpdateDibuShowListView", ThreadOption.UserInterface)]
    public void OnAccountingSettingDialogDataChanged(object sender, EventArgs args)
    {
      using (Tracer.TraceMethod(Level.Function, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, args))
      {
        // Visibility here comes from the user settings (DocumentVisible, BelegVisible), unlike the
        // first-run path, which uses the scenario's ShowBelegQuickInfo and ShowDocumentQuickInfo
        // flags.
        TabDokumente.Visible = DibuDocumentManager.DmsSzenario.DibuSettings.DocumentVisible;
        TabBelege.Visible = DibuDocumentManager.DmsSzenario.DibuSettings.BelegVisible;
        var localIndex = 0;
        // Tabs are shown or hidden by position, so localIndex counts every tab, including tabs
        // with other titles, to stay equal to the tab's index. For example, with the tabs Belege,
        // Dokumente and DocumentVisible false, index 1 is hidden.
        foreach (var tabsInfo in TabControl.Tabs)
        {
          if (tabsInfo.Title.Equals("Dokumente"))
          {
            if (DibuDocumentManager.DmsSzenario.DibuSettings.DocumentVisible)
              TabControl.ShowTab(localIndex);
            else
              TabControl.HideTab(localIndex);
          }
          else if (tabsInfo.Title.Equals("Belege"))
          {
            if (DibuDocumentManager.DmsSzenario.DibuSettings.BelegVisible)
              TabControl.ShowTab(localIndex);
            else
              TabControl.HideTab(localIndex);
          }
          localIndex++;
        }
      }
    }
    #endregion

    #region Events
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    /// <summary>
    /// Builds the docked tab control and wires SelectedTabChanged, the handler that drives all the
    /// per-tab bookkeeping above.
    /// </summary>
    private void InitializeComponent()
    {
      this.TabControl = new ExtendedTabControl();
      this.SuspendLayout();
      // 
      // TabControl
      // 
      this.TabControl.Dock = DockStyle.Fill;
      this.TabControl.HideDisabledTabs = true;
      this.TabControl.Location = new Point(0, 0);
      this.TabControl.Name = "TabControl";
      this.TabControl.Size = new Size(676, 420);
      this.TabControl.TabAutoSize = false;
      this.TabControl.TabIndex = 0;
      this.TabControl.TabSize = new Size(0, 0);
      this.TabControl.Text = "TabControl";
      this.TabControl.UseMnemonic = false;
      this.TabControl.SelectedTabChanged += new EventHandler<SelectedTabChangedEventArgs>(this.TabControl_SelectedTabChanged);
      // 
      // QuickInfoTabView
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSize = true;
      this.Controls.Add(this.TabControl);
      this.Name = "QuickInfoTabView";
      this.Size = new Size(676, 420);
      this.ResumeLayout(false);
    }
  }
}
