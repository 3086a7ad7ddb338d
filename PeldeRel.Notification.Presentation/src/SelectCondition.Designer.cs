namespace PeldeRel.Notification.Presentation
{
    partial class SelectCondition
    {
        private System.ComponentModel.IContainer components = null;
        private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
        private Torderel.Framework.Windows.Controls.ExtendedPanel extendedPanel1;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkShowEmptyFilter;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblShowEmptyFilter;
        private Torderel.Framework.Windows.Controls.ExtendedPanel panelTimeStamp;
        private Torderel.Framework.Windows.Controls.ExtendedPanel extendedPanel2;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblTimeStampText;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdEdit;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtTimeStamp;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblSunday;
        private Torderel.Framework.Windows.Controls.ExtendedGrid grdPointOfTimes;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblSaturday;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblMonday;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblFriday;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkMonday;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblThursday;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkTuesday;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblWednesday;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkWednesday;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblTuesday;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkThursday;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkFriday;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkSunday;
        private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkSaturday;
        private Torderel.Framework.Windows.Controls.ExtendedPanel panelInterval;
        private Torderel.Framework.Windows.Controls.ExtendedPanel panelOneTime;
        private Torderel.Framework.Windows.Controls.ExtendedOptionSet optSetTimeMonitoring;
        private Torderel.Framework.Windows.Controls.ExtendedPanel panelIntervalWithTimeStamp;
        private Torderel.Framework.Windows.Controls.ExtendedPanel extendedPanel4;
        private Torderel.Framework.Windows.Controls.ExtendedPanel extendedPanel3;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbRepeatingInterval;
        private Torderel.Framework.Windows.Controls.ExtendedTextBox txtIntervalWithTimeStamp;
        private Torderel.Framework.Windows.Controls.ExtendedPanel extendedPanel5;
        private Torderel.Framework.Windows.Controls.ExtendedComboBox cmbInterval;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel2;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Torderel.Framework.Windows.Controls.ExtendedLabel lblInfoText;
        private Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider infoProvider;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
            this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
            this.extendedPanel1 = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.lblInfoText = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.panelTimeStamp = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.extendedPanel2 = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.lblTimeStampText = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdEdit = new System.Windows.Forms.Button();
            this.txtTimeStamp = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.lblSunday = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.grdPointOfTimes = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.lblSaturday = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblMonday = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.lblFriday = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.chkMonday = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.lblThursday = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.chkTuesday = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.lblWednesday = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.chkWednesday = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.lblTuesday = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.chkThursday = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkFriday = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkSunday = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkSaturday = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.panelInterval = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.extendedPanel5 = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmbInterval = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.panelIntervalWithTimeStamp = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.extendedPanel4 = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.txtIntervalWithTimeStamp = new Torderel.Framework.Windows.Controls.ExtendedTextBox();
            this.extendedPanel3 = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.cmbRepeatingInterval = new Torderel.Framework.Windows.Controls.ExtendedComboBox();
            this.panelOneTime = new Torderel.Framework.Windows.Controls.ExtendedPanel(this.components);
            this.optSetTimeMonitoring = new Torderel.Framework.Windows.Controls.ExtendedOptionSet();
            this.lblShowEmptyFilter = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.chkShowEmptyFilter = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel1)).BeginInit();
            this.extendedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTimeStamp)).BeginInit();
            this.panelTimeStamp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel2)).BeginInit();
            this.extendedPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelInterval)).BeginInit();
            this.panelInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel5)).BeginInit();
            this.extendedPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelIntervalWithTimeStamp)).BeginInit();
            this.panelIntervalWithTimeStamp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel4)).BeginInit();
            this.extendedPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel3)).BeginInit();
            this.extendedPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelOneTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // windowSmartPartInfo
            // 
            this.windowSmartPartInfo.AcceptButton = null;
            this.windowSmartPartInfo.CancelButton = null;
            this.windowSmartPartInfo.Description = "";
            this.windowSmartPartInfo.MinimumSize = new System.Drawing.Size(430, 370);
            this.windowSmartPartInfo.Title = "";
            // 
            // infoProvider
            // 
            this.infoProvider.Items.Add(this.windowSmartPartInfo);
            // 
            // extendedPanel1
            // 
            this.extendedPanel1.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.WorkArea;
            this.extendedPanel1.BackColor = System.Drawing.Color.White;
            this.extendedPanel1.Controls.Add(this.lblInfoText);
            this.extendedPanel1.Controls.Add(this.panelTimeStamp);
            this.extendedPanel1.Controls.Add(this.panelInterval);
            this.extendedPanel1.Controls.Add(this.panelIntervalWithTimeStamp);
            this.extendedPanel1.Controls.Add(this.panelOneTime);
            this.extendedPanel1.Controls.Add(this.optSetTimeMonitoring);
            this.extendedPanel1.Controls.Add(this.lblShowEmptyFilter);
            this.extendedPanel1.Controls.Add(this.chkShowEmptyFilter);
            this.extendedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedPanel1.Location = new System.Drawing.Point(0, 0);
            this.extendedPanel1.Name = "extendedPanel1";
            this.extendedPanel1.Size = new System.Drawing.Size(430, 399);
            this.extendedPanel1.TabIndex = 0;
            // 
            // lblInfoText
            // 
            this.lblInfoText.Location = new System.Drawing.Point(26, 281);
            this.lblInfoText.Name = "lblInfoText";
            this.lblInfoText.Size = new System.Drawing.Size(389, 69);
            this.lblInfoText.TabIndex = 17;
            // 
            // panelTimeStamp
            // 
            this.panelTimeStamp.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.None;
            this.panelTimeStamp.Controls.Add(this.extendedPanel2);
            this.panelTimeStamp.Location = new System.Drawing.Point(9, 61);
            this.panelTimeStamp.Name = "panelTimeStamp";
            this.panelTimeStamp.Size = new System.Drawing.Size(414, 214);
            this.panelTimeStamp.TabIndex = 12;
            // 
            // extendedPanel2
            // 
            this.extendedPanel2.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.InputArea;
            this.extendedPanel2.BackColor = System.Drawing.Color.FromArgb(233, 241, 218);
            this.extendedPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.extendedPanel2.Controls.Add(this.lblTimeStampText);
            this.extendedPanel2.Controls.Add(this.cmdCancel);
            this.extendedPanel2.Controls.Add(this.cmdEdit);
            this.extendedPanel2.Controls.Add(this.txtTimeStamp);
            this.extendedPanel2.Controls.Add(this.lblSunday);
            this.extendedPanel2.Controls.Add(this.grdPointOfTimes);
            this.extendedPanel2.Controls.Add(this.lblSaturday);
            this.extendedPanel2.Controls.Add(this.lblMonday);
            this.extendedPanel2.Controls.Add(this.lblFriday);
            this.extendedPanel2.Controls.Add(this.chkMonday);
            this.extendedPanel2.Controls.Add(this.lblThursday);
            this.extendedPanel2.Controls.Add(this.chkTuesday);
            this.extendedPanel2.Controls.Add(this.lblWednesday);
            this.extendedPanel2.Controls.Add(this.chkWednesday);
            this.extendedPanel2.Controls.Add(this.lblTuesday);
            this.extendedPanel2.Controls.Add(this.chkThursday);
            this.extendedPanel2.Controls.Add(this.chkFriday);
            this.extendedPanel2.Controls.Add(this.chkSunday);
            this.extendedPanel2.Controls.Add(this.chkSaturday);
            this.extendedPanel2.Location = new System.Drawing.Point(17, 3);
            this.extendedPanel2.Name = "extendedPanel2";
            this.extendedPanel2.Size = new System.Drawing.Size(389, 204);
            this.extendedPanel2.TabIndex = 13;
            // 
            // lblTimeStampText
            // 
            this.lblTimeStampText.Location = new System.Drawing.Point(8, 107);
            this.lblTimeStampText.Name = "lblTimeStampText";
            this.lblTimeStampText.Size = new System.Drawing.Size(191, 21);
            this.lblTimeStampText.TabIndex = 48;
            this.lblTimeStampText.Text = "Zeitpunkt neu anlegen:";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(292, 172);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(85, 23);
            this.cmdCancel.TabIndex = 47;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
            // 
            // cmdEdit
            // 
            this.cmdEdit.Location = new System.Drawing.Point(201, 172);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(85, 23);
            this.cmdEdit.TabIndex = 46;
            this.cmdEdit.Text = "Übernehmen";
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdEdit.Click += new System.EventHandler(this.CmdEditClick);
            // 
            // txtTimeStamp
            // 
            this.txtTimeStamp.Caption = "Zeitpunkt (HH:MM)";
            this.txtTimeStamp.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Top;
            this.txtTimeStamp.CaptionWidth = 98;
            this.txtTimeStamp.TorderelFormatType = Torderel.Framework.Windows.Controls.FormatType.Time;
            this.txtTimeStamp.FormatString = "HH:mm";
            this.txtTimeStamp.InputMask = "HH:mm";
            this.txtTimeStamp.Location = new System.Drawing.Point(8, 128);
            this.txtTimeStamp.Name = "txtTimeStamp";
            this.txtTimeStamp.Size = new System.Drawing.Size(110, 40);
            this.txtTimeStamp.TabIndex = 31;
            this.txtTimeStamp.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            this.txtTimeStamp.Validating += new System.ComponentModel.CancelEventHandler(this.TxtTimeStampValidating);
            // 
            // lblSunday
            // 
            this.lblSunday.Location = new System.Drawing.Point(337, 128);
            this.lblSunday.Name = "lblSunday";
            this.lblSunday.Size = new System.Drawing.Size(35, 19);
            this.lblSunday.TabIndex = 45;
            this.lblSunday.Text = "So";
            this.lblSunday.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            // 
            // grdPointOfTimes
            // 
            this.grdPointOfTimes.ActiveCell = null;
            this.grdPointOfTimes.ActiveRow = null;
            this.grdPointOfTimes.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.Default;
            this.grdPointOfTimes.BodyContextMenuKey = null;
            this.grdPointOfTimes.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Synchronous;
            this.grdPointOfTimes.CommandBarHost = null;
            this.grdPointOfTimes.DefaultSettingsContextKey = null;
            this.grdPointOfTimes.DeferredCalculationsEnabled = false;
            this.grdPointOfTimes.GotoSearchStrategy = null;
            this.grdPointOfTimes.GridSettingsChanged = false;
            this.grdPointOfTimes.GroupByRowContextMenuKey = null;
            this.grdPointOfTimes.HeaderContextMenuKey = null;
            this.grdPointOfTimes.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.grdPointOfTimes.Key = null;
            this.grdPointOfTimes.Location = new System.Drawing.Point(8, 7);
            this.grdPointOfTimes.Name = "grdPointOfTimes";
            this.grdPointOfTimes.NoDataPrompt = "Keine Daten vorhanden";
            this.grdPointOfTimes.OwnerWorkItem = null;
            this.grdPointOfTimes.PrintTorderelIcon = false;
            this.grdPointOfTimes.PrintFooter = false;
            this.grdPointOfTimes.PrintHeader = false;
            this.grdPointOfTimes.PrintOrientationLandscape = false;
            this.grdPointOfTimes.ResetColumnCaption = true;
            this.grdPointOfTimes.SelectedValue = null;
            this.grdPointOfTimes.SimpleSearchProvider = null;
            this.grdPointOfTimes.Size = new System.Drawing.Size(371, 98);
            this.grdPointOfTimes.TabIndex = 30;
            this.grdPointOfTimes.UniversalLayoutGridSettings = null;
            this.grdPointOfTimes.UniversalLayoutGridSettingsContext = null;
            this.grdPointOfTimes.UseCalcManager = false;
            this.grdPointOfTimes.UseDefaultColors = true;
            this.grdPointOfTimes.ValueMember = null;
            this.grdPointOfTimes.DataSourceChanged += new System.EventHandler(this.GrdPointOfTimesDataSourceChanged);
            // 
            // lblSaturday
            // 
            this.lblSaturday.Location = new System.Drawing.Point(297, 128);
            this.lblSaturday.Name = "lblSaturday";
            this.lblSaturday.Size = new System.Drawing.Size(35, 19);
            this.lblSaturday.TabIndex = 44;
            this.lblSaturday.Text = "Sa";
            this.lblSaturday.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            // 
            // lblMonday
            // 
            this.lblMonday.Location = new System.Drawing.Point(117, 128);
            this.lblMonday.Name = "lblMonday";
            this.lblMonday.Size = new System.Drawing.Size(35, 19);
            this.lblMonday.TabIndex = 39;
            this.lblMonday.Text = "Mo";
            this.lblMonday.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            // 
            // lblFriday
            // 
            this.lblFriday.Location = new System.Drawing.Point(261, 128);
            this.lblFriday.Name = "lblFriday";
            this.lblFriday.Size = new System.Drawing.Size(35, 19);
            this.lblFriday.TabIndex = 43;
            this.lblFriday.Text = "Fr";
            this.lblFriday.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            // 
            // chkMonday
            // 
            this.chkMonday.AutoSize = true;
            this.chkMonday.Location = new System.Drawing.Point(129, 150);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(15, 14);
            this.chkMonday.TabIndex = 32;
            this.chkMonday.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkMonday.UseVisualStyleBackColor = true;
            // 
            // lblThursday
            // 
            this.lblThursday.Location = new System.Drawing.Point(226, 128);
            this.lblThursday.Name = "lblThursday";
            this.lblThursday.Size = new System.Drawing.Size(35, 19);
            this.lblThursday.TabIndex = 42;
            this.lblThursday.Text = "Do";
            this.lblThursday.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            // 
            // chkTuesday
            // 
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Location = new System.Drawing.Point(165, 150);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(15, 14);
            this.chkTuesday.TabIndex = 33;
            this.chkTuesday.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkTuesday.UseVisualStyleBackColor = true;
            // 
            // lblWednesday
            // 
            this.lblWednesday.Location = new System.Drawing.Point(189, 128);
            this.lblWednesday.Name = "lblWednesday";
            this.lblWednesday.Size = new System.Drawing.Size(35, 19);
            this.lblWednesday.TabIndex = 41;
            this.lblWednesday.Text = "Mi";
            this.lblWednesday.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            // 
            // chkWednesday
            // 
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Location = new System.Drawing.Point(201, 150);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(15, 14);
            this.chkWednesday.TabIndex = 34;
            this.chkWednesday.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkWednesday.UseVisualStyleBackColor = true;
            // 
            // lblTuesday
            // 
            this.lblTuesday.Location = new System.Drawing.Point(153, 128);
            this.lblTuesday.Name = "lblTuesday";
            this.lblTuesday.Size = new System.Drawing.Size(35, 19);
            this.lblTuesday.TabIndex = 40;
            this.lblTuesday.Text = "Di";
            this.lblTuesday.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            // 
            // chkThursday
            // 
            this.chkThursday.AutoSize = true;
            this.chkThursday.Location = new System.Drawing.Point(237, 150);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(15, 14);
            this.chkThursday.TabIndex = 35;
            this.chkThursday.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkThursday.UseVisualStyleBackColor = true;
            // 
            // chkFriday
            // 
            this.chkFriday.AutoSize = true;
            this.chkFriday.Location = new System.Drawing.Point(273, 150);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(15, 14);
            this.chkFriday.TabIndex = 36;
            this.chkFriday.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkFriday.UseVisualStyleBackColor = true;
            // 
            // chkSunday
            // 
            this.chkSunday.AutoSize = true;
            this.chkSunday.Location = new System.Drawing.Point(349, 150);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(15, 14);
            this.chkSunday.TabIndex = 38;
            this.chkSunday.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkSunday.UseVisualStyleBackColor = true;
            // 
            // chkSaturday
            // 
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Location = new System.Drawing.Point(309, 150);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(15, 14);
            this.chkSaturday.TabIndex = 37;
            this.chkSaturday.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.chkSaturday.UseVisualStyleBackColor = true;
            // 
            // panelInterval
            // 
            this.panelInterval.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.WorkArea;
            this.panelInterval.BackColor = System.Drawing.Color.White;
            this.panelInterval.Controls.Add(this.extendedPanel5);
            this.panelInterval.Location = new System.Drawing.Point(9, 61);
            this.panelInterval.Name = "panelInterval";
            this.panelInterval.Size = new System.Drawing.Size(414, 214);
            this.panelInterval.TabIndex = 13;
            // 
            // extendedPanel5
            // 
            this.extendedPanel5.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.InputArea;
            this.extendedPanel5.BackColor = System.Drawing.Color.FromArgb(233, 241, 218);
            this.extendedPanel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.extendedPanel5.Controls.Add(this.extendedLabel2);
            this.extendedPanel5.Controls.Add(this.cmbInterval);
            this.extendedPanel5.Location = new System.Drawing.Point(13, 11);
            this.extendedPanel5.Name = "extendedPanel5";
            this.extendedPanel5.Size = new System.Drawing.Size(389, 35);
            this.extendedPanel5.TabIndex = 15;
            // 
            // extendedLabel2
            // 
            this.extendedLabel2.Location = new System.Drawing.Point(3, 5);
            this.extendedLabel2.Name = "extendedLabel2";
            this.extendedLabel2.Size = new System.Drawing.Size(109, 23);
            this.extendedLabel2.TabIndex = 18;
            this.extendedLabel2.Text = "Wiederholen jede:";
            this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
            // 
            // cmbInterval
            // 
            this.cmbInterval.Caption = "Wiederholen jede:";
            this.cmbInterval.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.cmbInterval.Location = new System.Drawing.Point(118, 5);
            this.cmbInterval.Name = "cmbInterval";
            this.cmbInterval.Size = new System.Drawing.Size(149, 23);
            this.cmbInterval.TabIndex = 16;
            // 
            // panelIntervalWithTimeStamp
            // 
            this.panelIntervalWithTimeStamp.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.WorkArea;
            this.panelIntervalWithTimeStamp.BackColor = System.Drawing.Color.White;
            this.panelIntervalWithTimeStamp.Controls.Add(this.extendedPanel4);
            this.panelIntervalWithTimeStamp.Controls.Add(this.extendedPanel3);
            this.panelIntervalWithTimeStamp.Location = new System.Drawing.Point(9, 61);
            this.panelIntervalWithTimeStamp.Name = "panelIntervalWithTimeStamp";
            this.panelIntervalWithTimeStamp.Size = new System.Drawing.Size(414, 214);
            this.panelIntervalWithTimeStamp.TabIndex = 16;
            // 
            // extendedPanel4
            // 
            this.extendedPanel4.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.InputArea;
            this.extendedPanel4.BackColor = System.Drawing.Color.FromArgb(233, 241, 218);
            this.extendedPanel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.extendedPanel4.Controls.Add(this.txtIntervalWithTimeStamp);
            this.extendedPanel4.Location = new System.Drawing.Point(13, 22);
            this.extendedPanel4.Name = "extendedPanel4";
            this.extendedPanel4.Size = new System.Drawing.Size(389, 32);
            this.extendedPanel4.TabIndex = 15;
            // 
            // txtIntervalWithTimeStamp
            // 
            this.txtIntervalWithTimeStamp.Caption = "Zeitpunkt (HH:MM)";
            this.txtIntervalWithTimeStamp.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.Left;
            this.txtIntervalWithTimeStamp.CaptionWidth = 100;
            this.txtIntervalWithTimeStamp.TorderelFormatType = Torderel.Framework.Windows.Controls.FormatType.Time;
            this.txtIntervalWithTimeStamp.FormatString = "HH:mm";
            this.txtIntervalWithTimeStamp.InputMask = "HH:mm";
            this.txtIntervalWithTimeStamp.Location = new System.Drawing.Point(3, 3);
            this.txtIntervalWithTimeStamp.Name = "txtIntervalWithTimeStamp";
            this.txtIntervalWithTimeStamp.Size = new System.Drawing.Size(213, 22);
            this.txtIntervalWithTimeStamp.TabIndex = 32;
            this.txtIntervalWithTimeStamp.TextAlign = Torderel.Framework.Windows.Controls.Alignment.Center;
            this.txtIntervalWithTimeStamp.Validating += new System.ComponentModel.CancelEventHandler(this.TxtIntervalWithTimeStampValidating);
            this.txtIntervalWithTimeStamp.Validated += new System.EventHandler(this.TxtIntervalWithTimeStampValidated);
            // 
            // extendedPanel3
            // 
            this.extendedPanel3.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.InputArea;
            this.extendedPanel3.BackColor = System.Drawing.Color.FromArgb(233, 241, 218);
            this.extendedPanel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.extendedPanel3.Controls.Add(this.extendedLabel1);
            this.extendedPanel3.Controls.Add(this.cmbRepeatingInterval);
            this.extendedPanel3.Location = new System.Drawing.Point(13, 60);
            this.extendedPanel3.Name = "extendedPanel3";
            this.extendedPanel3.Size = new System.Drawing.Size(389, 35);
            this.extendedPanel3.TabIndex = 14;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.Location = new System.Drawing.Point(3, 5);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(109, 23);
            this.extendedLabel1.TabIndex = 17;
            this.extendedLabel1.Text = "Wiederholen jede:";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
            // 
            // cmbRepeatingInterval
            // 
            this.cmbRepeatingInterval.Caption = "Wiederholen jede:";
            this.cmbRepeatingInterval.CaptionAlign = Torderel.Framework.Windows.Controls.CaptionAlignment.None;
            this.cmbRepeatingInterval.Location = new System.Drawing.Point(118, 5);
            this.cmbRepeatingInterval.Name = "cmbRepeatingInterval";
            this.cmbRepeatingInterval.Size = new System.Drawing.Size(149, 23);
            this.cmbRepeatingInterval.TabIndex = 16;
            // 
            // panelOneTime
            // 
            this.panelOneTime.Area = Torderel.Framework.Windows.Controls.ExtendedPanel.Areas.WorkArea;
            this.panelOneTime.BackColor = System.Drawing.Color.White;
            this.panelOneTime.Location = new System.Drawing.Point(9, 61);
            this.panelOneTime.Name = "panelOneTime";
            this.panelOneTime.Size = new System.Drawing.Size(414, 214);
            this.panelOneTime.TabIndex = 14;
            // 
            // optSetTimeMonitoring
            // 
            this.optSetTimeMonitoring.Location = new System.Drawing.Point(10, 8);
            this.optSetTimeMonitoring.Name = "optSetTimeMonitoring";
            this.optSetTimeMonitoring.Size = new System.Drawing.Size(413, 41);
            this.optSetTimeMonitoring.TabIndex = 15;
            this.optSetTimeMonitoring.SelectedItemChanged += new System.EventHandler(this.OptSetTimeMonitoringSelectedItemChanged);
            // 
            // lblShowEmptyFilter
            // 
            this.lblShowEmptyFilter.Location = new System.Drawing.Point(26, 356);
            this.lblShowEmptyFilter.Name = "lblShowEmptyFilter";
            this.lblShowEmptyFilter.Size = new System.Drawing.Size(297, 30);
            this.lblShowEmptyFilter.TabIndex = 11;
            this.lblShowEmptyFilter.Text = "Benachrichtigung anzeigen, auch wenn keine neuen Dokumente in dem angegebenen Filter vorhanden sind.";
            this.lblShowEmptyFilter.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
            // 
            // chkShowEmptyFilter
            // 
            this.chkShowEmptyFilter.AutoSize = true;
            this.chkShowEmptyFilter.Location = new System.Drawing.Point(329, 364);
            this.chkShowEmptyFilter.Name = "chkShowEmptyFilter";
            this.chkShowEmptyFilter.Size = new System.Drawing.Size(15, 14);
            this.chkShowEmptyFilter.TabIndex = 10;
            this.chkShowEmptyFilter.UseVisualStyleBackColor = true;
            this.chkShowEmptyFilter.CheckedChanged += new System.EventHandler(this.ChkShowEmptyFilterCheckedChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // SelectCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.extendedPanel1);
            this.Name = "SelectCondition";
            this.Size = new System.Drawing.Size(430, 399);
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel1)).EndInit();
            this.extendedPanel1.ResumeLayout(false);
            this.extendedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTimeStamp)).EndInit();
            this.panelTimeStamp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel2)).EndInit();
            this.extendedPanel2.ResumeLayout(false);
            this.extendedPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelInterval)).EndInit();
            this.panelInterval.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel5)).EndInit();
            this.extendedPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelIntervalWithTimeStamp)).EndInit();
            this.panelIntervalWithTimeStamp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel4)).EndInit();
            this.extendedPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.extendedPanel3)).EndInit();
            this.extendedPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelOneTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
