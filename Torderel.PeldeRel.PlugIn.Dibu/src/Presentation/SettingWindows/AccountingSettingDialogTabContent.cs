/*
 * Settings tab that edits one content type's posting options, either "Dokumente" or "Belege", and
 * writes each change straight into the controller's shared SessionSettings object. On load, the
 * type name is read from work-item state, the filter and status lists are bound, the stored
 * settings are copied into the controls, and the client-switch option is shown or hidden from a
 * stored Saperion value. Two instances of this control share one StartingQuickInfo value and both
 * visibility flags. TabChanged therefore re-reads them whenever its tab becomes active. Two guard
 * flags stop handlers from writing back while the code itself is changing controls.
 */
namespace Torderel.PeldeRel.PlugIn.Dibu.Presentation.SettingWindows
{
  using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
  using Torderel.PeldeRel.Business.Queries;
  using Torderel.PeldeRel.Data.Saperion;
  using Torderel.PeldeRel.Interface;
  using Torderel.PeldeRel.PlugIn.Dibu.Interface;
  using Torderel.Framework;
  using Torderel.Framework.Diagnostics;
  using Torderel.Framework.EventModel;
  using Torderel.Framework.ObjectBuilder;
  using Torderel.Framework.PresentationModel.SmartParts;
  using Torderel.Framework.Windows.Controls;
  using Torderel.Framework.WorkItemModel;
  using System;
  using System.Windows.Forms;

  /// <summary>
  /// One instance exists per content type; every handler branches on Controller.ContentType, and a
  /// type other than "Dokumente" or "Belege" makes those handlers do nothing.
  /// </summary>
  [SmartPart("Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.AccountingSettingDialogTabContent")]
    public class AccountingSettingDialogTabContent : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ExtendedGroupBox extendedGroupBoxBelegUebersicht;
        private ExtendedComboBox extendedComboBoxFilter;
        private ExtendedGroupBox extendedGroupBox1;
        private ExtendedCheckBox CheckBoxUseArchive;
        private ExtendedCheckBox CheckBoxQuickInfoStart;
        private ExtendedTableLayoutPanel extendedTableLayoutPanel1;
        private ExtendedComboBox extendedComboBoxStatus;
        private ExtendedGroupBox extendedGroupBox2;
        private BindingSource BindingSourceFilter;
        private BindingSource BindingSourceStatus;
        private ExtendedGroupBox grpMandantenwechsel;
        private ExtendedCheckBox chkMandantenwechsel;

        /// <summary>
        /// True only while SetData rebinds the combo boxes, so their SelectedItemChanged handlers
        /// skip the selections caused by binding and do not overwrite the stored filter or status.
        /// </summary>
        private bool IsSettingData { get; set; }

        /// <summary>
        /// True only inside TabChanged, so unchecking the quick-info box there does not blank the
        /// StartingQuickInfo value the other tab set.
        /// </summary>
        private bool TabChangingIsRunning { get; set; }

        [CreateNew]
        public AccountingSettingDialogTabContentController Controller { get; set; }

        public AccountingSettingDialogTabContent()
        {
            this.InitializeComponent();
        }
    
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // ContentType must be set before SetData and SetUserSettingsToView, because both
            // format captions and pick settings from it; if the state entry is missing or not a
            // string, it becomes null and no switch branch runs.
            Controller.ContentType = Controller.WorkItem.State["CreatingTabContentItem"] as string;
            // Lists are bound before the stored values are applied, so that the selection by
            // SelectedValue and SelectedItem below finds matching items.
            SetData();

            Controller.DibuDocumentManager.DmsSzenario.DibuSettings.SynchronizeSettings(Controller.DibuDocumentManager.DmsSzenario.DibuSettings, Controller.SessionSettings);

            // This runs with IsSettingData already false, so the handlers fire and write the
            // loaded values back into the same settings.
            this.SetUserSettingsToView();

            // Mandantenwechselkompfort
            var saperion = Controller.WorkItem.Services.Get<ISaperionAccessController>();

            if (saperion != null)
            {
                // Empty default means a missing entry hides the client-switch option.
                var wert = saperion.ReadString("TORDEREL Dibu", "MandantenSwitch", string.Empty);

                // The comparison ignores case: "true" and "True" both show the option; any other
                // value hides it. If no Saperion service is present, visibility is left as the
                // designer set it.
                if (!string.IsNullOrEmpty(wert) && 
                     wert.ToUpper() == "TRUE")
                {
                    this.grpMandantenwechsel.Visible = true;
                    this.chkMandantenwechsel.Visible = true;
                }
                else
                {
                    this.grpMandantenwechsel.Visible = false;
                    this.chkMandantenwechsel.Visible = false;
                }

                // Same option, different caption: environments flagged IsMP0, IsMPI or IsMPII call
                // it a company switch instead of a client switch.
                if (Controller.WorkItem.Services.Get<IInstalledEnvironmentManager>().GetInstalledEnvironment().IsMP0 ||
                    Controller.WorkItem.Services.Get<IInstalledEnvironmentManager>().GetInstalledEnvironment().IsMPI ||
                    Controller.WorkItem.Services.Get<IInstalledEnvironmentManager>().GetInstalledEnvironment().IsMPII)
                {
                    this.grpMandantenwechsel.Text = "Unternehmenswechsel";
                }
                else
                {
                    this.grpMandantenwechsel.Text = "Mandantenwechsel";
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent always creates components, so this cleanup runs whenever
            // disposing is true; it detaches the controller lists and unhooks the handlers before
            // the container is disposed.
            if (disposing && components != null)
            {
                // Clean UpField
                Controller.APContext = null;
                Controller.BelegeQueryCollection = null;
                Controller.DokumenteQueryCollection = null;
                Controller.ContentType = null;
                Controller.BelegeStatusList = null;
                Controller.DokumenteStatusList = null;
                Controller.ClearFields();

                this.extendedComboBoxFilter.SelectedItemChanged -= this.extendedComboBoxFilter_SelectedItemChanged;
                this.extendedComboBoxStatus.SelectedItemChanged -= this.extendedComboBoxStatus_SelectedItemChanged;
                this.CheckBoxUseArchive.CheckedChanged -= this.CheckBoxUseArchive_CheckedChanged;
                this.CheckBoxQuickInfoStart.CheckedChanged -= this.CheckBoxQuickInfoStart_CheckedChanged;

                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void SetUserSettingsToView()
        {
            using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.PlugIn.Dibu", this))
            {
                // Publishes the settings object in work-item state, so other parts of the work
                // item see the same instance this tab edits.
                Controller.WorkItem.State["PeldeRel.PlugIn.Arbeitsplatz.StateKeys.DibuSessionSettings"] = Controller.SessionSettings;

                switch (Controller.ContentType)
                {
                    case "Dokumente":
                    {
                        Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "ContentType = Dokumente");
                        
                        // Setting for Availbale content     
                        this.CheckBoxUseArchive.Checked      = Controller.SessionSettings.DocumentVisible;
                        // Archive visibility is applied first: if its handler unchecks the
                        // archive, it moves StartingQuickInfo to the other type, and this line
                        // then yields false.
                        this.CheckBoxQuickInfoStart.Checked  = Controller.SessionSettings.StartingQuickInfo.Equals("Dokumente");
                        this.extendedComboBoxStatus.SelectedText   = Controller.SessionSettings.DocumentStatusToSet;

                        // Mandantenwechselkompfort
                        this.chkMandantenwechsel.CheckedChanged -= this.chkMandantenwechsel_CheckedChanged;
                        this.chkMandantenwechsel.Checked = Controller.SessionSettings.DocumentMandantenwechsel;
                        this.chkMandantenwechsel.CheckedChanged += this.chkMandantenwechsel_CheckedChanged;

                        if (Controller.DokumenteQueryCollection != null)
                        {
                            foreach (IQuery query in Controller.DokumenteQueryCollection)
                            {
                                // Ids are compared as strings. A stored id that matches no query
                                // leaves the current selection unchanged; if several match, the
                                // last one wins.
                                if (Controller.SessionSettings.DocumentFilterIdAtStart.Equals(query.Id.ToString()))
                                {
                                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Selecting Filter: " + query.Name);
                                    this.extendedComboBoxFilter.SelectedValue = query.Id;
                                }
                            }
                        }

                        if (Controller.DokumenteStatusList != null)
                        {
                            foreach (string status in Controller.DokumenteStatusList)
                            {
                                if (Controller.SessionSettings.DocumentStatusToSet.Equals(status))
                                {
                                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Selecting Status: " + status);
                                    this.extendedComboBoxStatus.SelectedItem = status;
                                }
                            }
                        }

                        this.extendedGroupBoxBelegUebersicht.Text = string.Format("Auswahl der {0} für das Buchen", "Dokumente");
                        this.extendedGroupBox2.Text = string.Format("Behandlung der {0} nach dem Buchen", "Dokumente");
                        break;
                    }

                    case "Belege":
                    {
                        Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "ContentType = Belege");
                        
                        // Setting for Availbale content     
                        this.CheckBoxUseArchive.Checked = Controller.SessionSettings.BelegVisible;
                        this.CheckBoxQuickInfoStart.Checked = Controller.SessionSettings.StartingQuickInfo.Equals("Belege");
                        this.extendedComboBoxStatus.SelectedText = Controller.SessionSettings.BelegStatusToSet;

                        // Mandantenwechselkompfort
                        this.chkMandantenwechsel.CheckedChanged -= this.chkMandantenwechsel_CheckedChanged;
                        this.chkMandantenwechsel.Checked = Controller.SessionSettings.BelegMandantenwechsel;
                        this.chkMandantenwechsel.CheckedChanged += this.chkMandantenwechsel_CheckedChanged;

                        if (Controller.BelegeQueryCollection != null)
                        {
                            foreach (IQuery query in Controller.BelegeQueryCollection)
                            {
                                if (Controller.SessionSettings.BelegFilterIdAtStart.Equals(query.Id.ToString()))
                                {
                                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Selecting Filter: " + query.Name);
                                    this.extendedComboBoxFilter.SelectedValue = query.Id;
                                }
                            }
                        }

                        if (Controller.BelegeStatusList != null)
                        {
                            foreach (string status in Controller.BelegeStatusList)
                            {
                                if (Controller.SessionSettings.BelegStatusToSet.Equals(status))
                                {
                                    Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", "Selecting Status: " + status);
                                    this.extendedComboBoxStatus.SelectedItem = status;
                                }
                            }
                        }

                        this.extendedGroupBoxBelegUebersicht.Text = string.Format("Auswahl der {0} für das Buchen", "Belege");
                        this.extendedGroupBox2.Text = string.Format("Behandlung der {0} nach dem Buchen", "Belege");
                        break;
                    }
                }
            }
        }

        private void SetData()
        {
            using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.PlugIn.Dibu", this))
            {
                // Binding a DataSource can raise SelectedItemChanged; the flag makes those
                // handlers return early until the lists are set up.
                this.IsSettingData = true;

                // Setup Filter Box
                this.BindingSourceFilter.DataSource = this.Controller.GetQueries();
                this.extendedComboBoxFilter.DataBindings.Clear();
                this.extendedComboBoxFilter.DataSource = this.BindingSourceFilter;
                this.extendedComboBoxFilter.DisplayMember = "Name";
                // The filter box shows each query's Name and returns its id as SelectedValue,
                // which the filter handler stores as a string.
                this.extendedComboBoxFilter.ValueMember = "ID";

                // Setup Status Box
                this.BindingSourceStatus.DataSource = Controller.GetStatus();
                this.extendedComboBoxStatus.DataBindings.Clear();
                // No DisplayMember or ValueMember is set for the status list, unlike the filter
                // box.
                this.extendedComboBoxStatus.DataSource = this.BindingSourceStatus;

                this.CheckBoxUseArchive.Text           = string.Format("{0} Archiv anzeigen", Controller.ContentType);
                // Captions name the content type, e.g. "Belege Archiv anzeigen" on the Belege tab.
                this.CheckBoxQuickInfoStart.Text       = string.Format("Beim Öffnen der Belegübersicht das {0} Archiv zuerst anzeigen", Controller.ContentType);

                this.IsSettingData = false;
            }
        }

        private void CheckBoxUseArchive_CheckedChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
            {
                switch (Controller.ContentType)
                {
                    case "Dokumente":
                        Controller.SessionSettings.DocumentVisible = this.CheckBoxUseArchive.Checked;
                        break;
                    case "Belege":
                        Controller.SessionSettings.BelegVisible = this.CheckBoxUseArchive.Checked;
                        break;
                }

                // The start-first option only makes sense for a visible archive, so it is enabled
                // exactly when this archive is used.
                this.CheckBoxQuickInfoStart.Enabled = this.CheckBoxUseArchive.Checked;

                if (!this.CheckBoxUseArchive.Checked)
                {
                    // This raises CheckBoxQuickInfoStart_CheckedChanged, which blanks
                    // StartingQuickInfo; the switch below must run afterwards to replace that
                    // blank. Example: unchecking on the Belege tab gives BelegVisible false and
                    // StartingQuickInfo "Dokumente".
                    this.CheckBoxQuickInfoStart.Checked = false;

                    switch (Controller.ContentType)
                    {
                        case "Dokumente":
                            Controller.SessionSettings.StartingQuickInfo = "Belege";
                            break;
                        case "Belege":
                            Controller.SessionSettings.StartingQuickInfo = "Dokumente";
                            break;
                    }
                }
            }
        }

        private void CheckBoxQuickInfoStart_CheckedChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
            {
                // StartingQuickInfo holds the single type that opens first, so checking here takes
                // it over from the other tab, e.g. "Dokumente" becomes "Belege".
                if (this.CheckBoxQuickInfoStart.Checked)
                {
                    switch (Controller.ContentType)
                    {
                        case "Dokumente":
                            Controller.SessionSettings.StartingQuickInfo = "Dokumente";
                            break;
                        case "Belege":
                            Controller.SessionSettings.StartingQuickInfo = "Belege";
                            break;
                    }
                }
                else
                {
                    // A user uncheck clears the choice, so neither type starts first. A
                    // programmatic uncheck from TabChanged keeps it: switching from the Dokumente
                    // tab, where it is checked, to the Belege tab would otherwise erase
                    // "Dokumente".
                    if (this.TabChangingIsRunning == false)
                    {
                        switch (Controller.ContentType)
                        {
                            case "Dokumente":
                                Controller.SessionSettings.StartingQuickInfo = string.Empty;
                                break;
                            case "Belege":
                                Controller.SessionSettings.StartingQuickInfo = string.Empty;
                                break;
                        }
                    }
                }
            }
        }

        private void extendedComboBoxFilter_SelectedItemChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
            {
                if (this.IsSettingData)
                {
                    return;
                }

                // Convert.ToString turns a null SelectedValue into an empty string, so a cleared
                // selection returns below and keeps the stored filter id.
                var serlectedValue = Convert.ToString(this.extendedComboBoxFilter.SelectedValue);

                if (string.IsNullOrEmpty(serlectedValue))
                {
                    return;
                }

                switch (Controller.ContentType)
                {
                    case "Dokumente":
                        Controller.SessionSettings.DocumentFilterIdAtStart = serlectedValue;
                        break;
                    case "Belege":
                        Controller.SessionSettings.BelegFilterIdAtStart = serlectedValue;
                        break;
                }
            }
        }

        private void extendedComboBoxStatus_SelectedItemChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
            {
                if (this.IsSettingData)
                {
                    return;
                }

                switch (Controller.ContentType)
                {
                    case "Dokumente":
                        // The status text is stored as a string and compared by Equals against the
                        // status list when the tab is loaded again.
                        Controller.SessionSettings.DocumentStatusToSet = this.extendedComboBoxStatus.SelectedValue.ToString();
                        break;
                    case "Belege":
                        Controller.SessionSettings.BelegStatusToSet = this.extendedComboBoxStatus.SelectedValue.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Called on the UI thread for every tab change; data.Data carries the content type of the
        /// tab being activated, and only the matching instance reacts.
        /// </summary>
        [EventSubscription("topic://DibuSettingDialogTabChanged", ThreadOption.UserInterface)]
        public void TabChanged(object sender, DataEventArgs<string> data)
        {
            using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, data))
            {
                if (Controller.ContentType != null &&
                    Controller.ContentType.Equals(data.Data))
                {
                    TabChangingIsRunning = true;
                    // Re-reads the shared value, because the other tab may have claimed or
                    // released the start-first choice since this one was shown.
                    this.CheckBoxQuickInfoStart.Checked = Controller.SessionSettings.StartingQuickInfo.Equals(Controller.ContentType);

                    switch (Controller.ContentType)
                    {
                        case "Dokumente":
                            // Start-first is offered only while both archives are visible. The
                            // archive checkbox is enabled only while the other archive is visible,
                            // so both can never be hidden: with BelegVisible false, the Dokumente
                            // box is disabled.
                            this.CheckBoxQuickInfoStart.Enabled = !(Controller.SessionSettings.BelegVisible == false || Controller.SessionSettings.DocumentVisible == false);
                            this.CheckBoxUseArchive.Enabled = Controller.SessionSettings.BelegVisible;
                            break;
                        case "Belege":
                            this.CheckBoxQuickInfoStart.Enabled = !(Controller.SessionSettings.DocumentVisible == false || Controller.SessionSettings.BelegVisible == false);
                            this.CheckBoxUseArchive.Enabled = Controller.SessionSettings.DocumentVisible;
                            break;
                    }
                    TabChangingIsRunning = false;
                }
            }
        }

        private void chkMandantenwechsel_CheckedChanged(object sender, EventArgs e)
        {
            using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.PlugIn.Dibu", this, sender, e))
            {
                switch (Controller.ContentType)
                {
                    case "Dokumente":
                        Controller.SessionSettings.DocumentMandantenwechsel = this.chkMandantenwechsel.Checked;
                        break;
                    case "Belege":
                        Controller.SessionSettings.BelegMandantenwechsel = this.chkMandantenwechsel.Checked;
                        break;
                }

                // Raises a string flag in work-item state so other code can tell that the
                // client-switch choice was changed in this dialog.
                Controller.WorkItem.State["PeldeRel.PlugIn.Arbeitsplatz.StateKeys.MandantenwechselChanged"] = "1";
            }
        }

        /// <summary>
        /// Builds a 15-row, 2-column table. Controls sit in rows 0, 2, 3, 5, 7, 9, 11, 13 and 14;
        /// the rows in between are fixed spacers of 10 or 15 pixels. Both BindingSources are owned
        /// by components, so Dispose releases them with it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.extendedGroupBoxBelegUebersicht = new ExtendedGroupBox();
            this.extendedComboBoxFilter = new ExtendedComboBox();
            this.extendedGroupBox1 = new ExtendedGroupBox();
            this.CheckBoxUseArchive = new ExtendedCheckBox();
            this.CheckBoxQuickInfoStart = new ExtendedCheckBox();
            this.extendedTableLayoutPanel1 = new ExtendedTableLayoutPanel();
            this.extendedComboBoxStatus = new ExtendedComboBox();
            this.extendedGroupBox2 = new ExtendedGroupBox();
            this.grpMandantenwechsel = new ExtendedGroupBox();
            this.chkMandantenwechsel = new ExtendedCheckBox();
            this.BindingSourceFilter = new BindingSource(this.components);
            this.BindingSourceStatus = new BindingSource(this.components);
            this.extendedTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BindingSourceFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BindingSourceStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // extendedGroupBoxBelegUebersicht
            // 
            this.extendedTableLayoutPanel1.SetColumnSpan(this.extendedGroupBoxBelegUebersicht, 2);
            this.extendedGroupBoxBelegUebersicht.Dock = DockStyle.Fill;
            this.extendedGroupBoxBelegUebersicht.Location = new System.Drawing.Point(0, 85);
            this.extendedGroupBoxBelegUebersicht.Margin = new Padding(0);
            this.extendedGroupBoxBelegUebersicht.Name = "extendedGroupBoxBelegUebersicht";
            this.extendedGroupBoxBelegUebersicht.Size = new System.Drawing.Size(470, 15);
            this.extendedGroupBoxBelegUebersicht.TabIndex = 4;
            this.extendedGroupBoxBelegUebersicht.TabStop = false;
            this.extendedGroupBoxBelegUebersicht.Text = "Belegübersicht";
            // 
            // extendedComboBoxFilter
            // 
            this.extendedComboBoxFilter.AutoSetCaption = false;
            this.extendedComboBoxFilter.Caption = "Beim Öffnen mit folgendem Filter starten:";
            this.extendedComboBoxFilter.CaptionWidth = 118;
            this.extendedTableLayoutPanel1.SetColumnSpan(this.extendedComboBoxFilter, 2);
            this.extendedComboBoxFilter.Dock = DockStyle.Fill;
            this.extendedComboBoxFilter.DropDownStyle = ExtendedComboBox.ExtendedComboBoxStyle.DropDownList;
            this.extendedComboBoxFilter.Location = new System.Drawing.Point(0, 110);
            this.extendedComboBoxFilter.Margin = new Padding(0);
            this.extendedComboBoxFilter.Name = "extendedComboBoxFilter";
            this.extendedComboBoxFilter.Size = new System.Drawing.Size(470, 41);
            this.extendedComboBoxFilter.TabIndex = 5;
            this.extendedComboBoxFilter.SelectedItemChanged += new EventHandler(this.extendedComboBoxFilter_SelectedItemChanged);
            // 
            // extendedGroupBox1
            // 
            this.extendedGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.extendedTableLayoutPanel1.SetColumnSpan(this.extendedGroupBox1, 2);
            this.extendedGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.extendedGroupBox1.Margin = new Padding(0);
            this.extendedGroupBox1.Name = "extendedGroupBox1";
            this.extendedGroupBox1.Size = new System.Drawing.Size(470, 13);
            this.extendedGroupBox1.TabIndex = 6;
            this.extendedGroupBox1.TabStop = false;
            this.extendedGroupBox1.Text = "Archivverwendung";
            // 
            // CheckBoxUseArchive
            // 
            this.extendedTableLayoutPanel1.SetColumnSpan(this.CheckBoxUseArchive, 2);
            this.CheckBoxUseArchive.Dock = DockStyle.Fill;
            this.CheckBoxUseArchive.Location = new System.Drawing.Point(0, 25);
            this.CheckBoxUseArchive.Margin = new Padding(0);
            this.CheckBoxUseArchive.Name = "CheckBoxUseArchive";
            this.CheckBoxUseArchive.Size = new System.Drawing.Size(470, 25);
            this.CheckBoxUseArchive.TabIndex = 7;
            this.CheckBoxUseArchive.Text = "Archiv verwenden";
            this.CheckBoxUseArchive.UseVisualStyleBackColor = true;
            this.CheckBoxUseArchive.CheckedChanged += new EventHandler(this.CheckBoxUseArchive_CheckedChanged);
            // 
            // CheckBoxQuickInfoStart
            // 
            this.extendedTableLayoutPanel1.SetColumnSpan(this.CheckBoxQuickInfoStart, 2);
            this.CheckBoxQuickInfoStart.Dock = DockStyle.Fill;
            this.CheckBoxQuickInfoStart.Location = new System.Drawing.Point(0, 50);
            this.CheckBoxQuickInfoStart.Margin = new Padding(0);
            this.CheckBoxQuickInfoStart.Name = "CheckBoxQuickInfoStart";
            this.CheckBoxQuickInfoStart.Size = new System.Drawing.Size(470, 25);
            this.CheckBoxQuickInfoStart.TabIndex = 8;
            this.CheckBoxQuickInfoStart.Text = "Beim Starten die Belegübersicht zuerst laden";
            this.CheckBoxQuickInfoStart.UseVisualStyleBackColor = true;
            this.CheckBoxQuickInfoStart.CheckedChanged += new EventHandler(this.CheckBoxQuickInfoStart_CheckedChanged);
            // 
            // extendedTableLayoutPanel1
            // 
            this.extendedTableLayoutPanel1.AutoSize = true;
            this.extendedTableLayoutPanel1.ColumnCount = 2;
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.extendedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.extendedTableLayoutPanel1.Controls.Add(this.extendedComboBoxStatus, 0, 11);
            this.extendedTableLayoutPanel1.Controls.Add(this.extendedGroupBox2, 0, 9);
            this.extendedTableLayoutPanel1.Controls.Add(this.extendedGroupBox1, 0, 0);
            this.extendedTableLayoutPanel1.Controls.Add(this.extendedComboBoxFilter, 0, 7);
            this.extendedTableLayoutPanel1.Controls.Add(this.CheckBoxQuickInfoStart, 0, 3);
            this.extendedTableLayoutPanel1.Controls.Add(this.extendedGroupBoxBelegUebersicht, 0, 5);
            this.extendedTableLayoutPanel1.Controls.Add(this.CheckBoxUseArchive, 0, 2);
            this.extendedTableLayoutPanel1.Controls.Add(this.grpMandantenwechsel, 0, 13);
            this.extendedTableLayoutPanel1.Controls.Add(this.chkMandantenwechsel, 0, 14);
            this.extendedTableLayoutPanel1.Dock = DockStyle.Fill;
            this.extendedTableLayoutPanel1.Location = new System.Drawing.Point(10, 10);
            this.extendedTableLayoutPanel1.Name = "extendedTableLayoutPanel1";
            this.extendedTableLayoutPanel1.RowCount = 15;
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.extendedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.extendedTableLayoutPanel1.Size = new System.Drawing.Size(470, 283);
            this.extendedTableLayoutPanel1.TabIndex = 9;
            // 
            // extendedComboBoxStatus
            // 
            this.extendedComboBoxStatus.Caption = "Status ändern auf:";
            this.extendedComboBoxStatus.CaptionWidth = 91;
            this.extendedTableLayoutPanel1.SetColumnSpan(this.extendedComboBoxStatus, 2);
            this.extendedComboBoxStatus.Dock = DockStyle.Fill;
            this.extendedComboBoxStatus.DropDownStyle = ExtendedComboBox.ExtendedComboBoxStyle.DropDownList;
            this.extendedComboBoxStatus.Location = new System.Drawing.Point(0, 185);
            this.extendedComboBoxStatus.Margin = new Padding(0);
            this.extendedComboBoxStatus.Name = "extendedComboBoxStatus";
            this.extendedComboBoxStatus.Size = new System.Drawing.Size(470, 41);
            this.extendedComboBoxStatus.TabIndex = 11;
            this.extendedComboBoxStatus.SelectedItemChanged += new EventHandler(this.extendedComboBoxStatus_SelectedItemChanged);
            // 
            // extendedGroupBox2
            // 
            this.extendedTableLayoutPanel1.SetColumnSpan(this.extendedGroupBox2, 2);
            this.extendedGroupBox2.Dock = DockStyle.Fill;
            this.extendedGroupBox2.Location = new System.Drawing.Point(0, 160);
            this.extendedGroupBox2.Margin = new Padding(0);
            this.extendedGroupBox2.Name = "extendedGroupBox2";
            this.extendedGroupBox2.Size = new System.Drawing.Size(470, 15);
            this.extendedGroupBox2.TabIndex = 9;
            this.extendedGroupBox2.TabStop = false;
            this.extendedGroupBox2.Text = "Belege buchen";
            // 
            // grpMandantenwechsel
            // 
            this.extendedTableLayoutPanel1.SetColumnSpan(this.grpMandantenwechsel, 2);
            this.grpMandantenwechsel.Dock = DockStyle.Fill;
            this.grpMandantenwechsel.Location = new System.Drawing.Point(3, 238);
            this.grpMandantenwechsel.Name = "grpMandantenwechsel";
            this.grpMandantenwechsel.Size = new System.Drawing.Size(464, 17);
            this.grpMandantenwechsel.TabIndex = 12;
            this.grpMandantenwechsel.Text = "Mandantenwechsel";
            // 
            // chkMandantenwechsel
            // 
            this.chkMandantenwechsel.AutoSize = true;
            this.chkMandantenwechsel.Location = new System.Drawing.Point(3, 261);
            this.chkMandantenwechsel.Name = "chkMandantenwechsel";
            this.chkMandantenwechsel.Size = new System.Drawing.Size(130, 17);
            this.chkMandantenwechsel.TabIndex = 13;
            this.chkMandantenwechsel.Text = "Auswahlliste anzeigen";
            this.chkMandantenwechsel.UseVisualStyleBackColor = true;
            this.chkMandantenwechsel.CheckedChanged += new EventHandler(this.chkMandantenwechsel_CheckedChanged);
            // 
            // AccountingSettingDialogTabContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.extendedTableLayoutPanel1);
            this.Name = "AccountingSettingDialogTabContent";
            this.Padding = new Padding(10);
            this.Size = new System.Drawing.Size(490, 303);
            this.extendedTableLayoutPanel1.ResumeLayout(false);
            this.extendedTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BindingSourceFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BindingSourceStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
  }
}
