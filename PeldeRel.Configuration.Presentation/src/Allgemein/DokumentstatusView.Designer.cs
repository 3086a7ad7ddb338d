using System;
using System.Linq;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    public partial class DokumentstatusView : global::System.Windows.Forms.UserControl
    {
        private PeldeRel.Configuration.Interface.IGridPresentation gridPresentation;

        private DokumentstatusController controller;

        /// <summary>
        /// Controller der View.
        /// </summary>
        [global::Torderel.Framework.ObjectBuilder.CreateNew]
        public DokumentstatusController Controller
        {
            get
            {
                return this.controller;
            }
            set
            {
                this.controller = value;
                this.controller.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ControllerPropertyChanged);
            }
        }

        #region Event Handling

        void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "STATUS_KONTEXT" ||
                e.PropertyName == "STATUS_KOLI")
            {
                if(Controller.SelectedRowDokumentstatus != null)
                    Controller.WorkItem.Services.Get<PeldeRel.Configuration.Interface.Services.IDmsDataManger>().SaveDokuStatusKontextOrKoliChanges(Controller.SelectedRowDokumentstatus);

            }


        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (this.gridDokumentstatus.Created)
            {
                this.bindingSourceDokumentstatus.DataSource = Controller.DokumentstatusData;
                this.gridDokumentstatus.DataSource = this.bindingSourceDokumentstatus;
                Controller.DokumentstatusData.ListChanged += new System.ComponentModel.ListChangedEventHandler(DokumentstatusDataListChanged);

                this.gridDokumentstatus.HeaderClickAction = global::Torderel.Framework.Windows.Controls.GridHeaderClickAction.NoAction;
                this.gridDokumentstatus.AddSortedColumns(0, new string[] { "STATUS_REIHENFOLGE" });

                gridDokumentstatus.OwnerWorkItem = Controller.WorkItem;
                var bodyContextMenuHandle = this.gridDokumentstatus.CommandBarHost.AddNewControlTemplate("Dokumentstatus.bodyContextMenu", "Dokumentstatus.bodyContextMenu", Torderel.Framework.PresentationModel.CommandBars.CommandBarControlTemplateStyle.ControlPopup);
                var renameAction = this.gridDokumentstatus.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.DokumentstatusRenameAction", "Umbenennen",
                    Torderel.Framework.PresentationModel.CommandBars.CommandBarControlTemplateStyle.ButtonTextAndIcon);

                var deleteAction = this.gridDokumentstatus.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.DokumentstatusDeleteAction", "Löschen",
                    Torderel.Framework.PresentationModel.CommandBars.CommandBarControlTemplateStyle.ButtonTextAndIcon);
                bodyContextMenuHandle.AddControlTemplate(renameAction);
                bodyContextMenuHandle.AddControlTemplate(deleteAction);

                gridDokumentstatus.BodyContextMenuKey = "Dokumentstatus.bodyContextMenu";
                gridDokumentstatus.HeaderContextMenuKey = "Dokumentstatus.bodyContextMenu";
            }

            var actionSourceDokumentstatusAdd = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.DokumentstatusNewEntryAction");
            if (actionSourceDokumentstatusAdd != null)
            {
                actionSourceDokumentstatusAdd.AddNewActionTargetBinding(this.lnkAddDokumentstatus, "LinkClicked");
            }
        }

        private void DokumentstatusDataListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            NoEditStatusDisableCells();
            SaveReihenfolge();
        }

        /// <summary>
        /// Handles the InitializeLayout event of the gridDokumentstatus control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void GridDokumentstatusInitializeLayout(object sender, EventArgs e)
        {
            GridPresentation.FormatGrid(this.gridDokumentstatus, typeof(PeldeRel.Configuration.Interface.Business.IStatus));
            NoEditStatusDisableCells();
        }

        private void NoEditStatusDisableCells()
        {
            foreach(var row in this.gridDokumentstatus.GetRows(0))
            {
                PeldeRel.Configuration.Interface.Business.IStatus dokuStatus = row.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
                if (dokuStatus != null)
                {
                    if (dokuStatus.StatusNichteditierbar)
                    {
                        foreach (var cell in this.gridDokumentstatus.GetCells(row))
                        {
                            if (cell.ColumnKey == "STATUS_KONTEXT" ||
                                cell.ColumnKey == "STATUS_KOLI")
                            {
                                cell.Activation = Torderel.Framework.Windows.Controls.Activation.Disabled;
                            }

                        }
                    }
                }
            }
        }
        #endregion

        private void BtnUpClick(object sender, EventArgs e)
        {
            if (this.gridDokumentstatus.ActiveRow == null)
                return;
            var selectedRow = this.gridDokumentstatus.ActiveRow.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
            PeldeRel.Configuration.Interface.Business.IStatus otherSelectedRow = null;

            foreach ( var row in this.gridDokumentstatus.GetRows(0))
            {
                var dokuStatus = row.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
                if (selectedRow!=null && dokuStatus != null)
                if(dokuStatus.StatusReihenfolge == selectedRow.StatusReihenfolge-1)
                    {
                        otherSelectedRow = row.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
                        break;
                    }
            } 

            if (selectedRow != null && otherSelectedRow != null)
            {
                var row1Order = otherSelectedRow.StatusReihenfolge;

                otherSelectedRow.StatusReihenfolge = selectedRow.StatusReihenfolge;
                selectedRow.StatusReihenfolge = row1Order;
            }

            this.gridDokumentstatus.RefreshSort(0);

            foreach (var row in this.gridDokumentstatus.GetRows().Where(row => row.BindedObject == selectedRow))
            {
                // ReSharper disable ImpureMethodCallOnReadonlyValueField
                row.Selected = true;
                row.Activate();
                // ReSharper restore ImpureMethodCallOnReadonlyValueField

                this.RefreshUpDownDokumentstatusButtons(row);
                break;
            }

            this.SaveReihenfolge();
        }

        private void BtnDownClick(object sender, EventArgs e)
        {
            if (this.gridDokumentstatus.ActiveRow == null)
                return;
            var selectedRow = this.gridDokumentstatus.ActiveRow.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
            PeldeRel.Configuration.Interface.Business.IStatus otherSelectedRow = null;

            foreach (var row in this.gridDokumentstatus.GetRows(0))
            {
                var dokuStatus = row.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
                if(selectedRow!=null && dokuStatus != null)
                    if (dokuStatus.StatusReihenfolge == selectedRow.StatusReihenfolge + 1)
                    {
                        otherSelectedRow = row.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
                        break;
                    }
            }

            if (selectedRow != null && otherSelectedRow != null)
            {
                var row1Order = otherSelectedRow.StatusReihenfolge;

                otherSelectedRow.StatusReihenfolge = selectedRow.StatusReihenfolge;
                selectedRow.StatusReihenfolge = row1Order;
            }

            this.gridDokumentstatus.RefreshSort(0);

            foreach (var row in this.gridDokumentstatus.GetRows().Where(row => row.BindedObject == selectedRow))
            {
                // ReSharper disable ImpureMethodCallOnReadonlyValueField
                row.Selected = true;
                row.Activate();
                // ReSharper restore ImpureMethodCallOnReadonlyValueField

                this.RefreshUpDownDokumentstatusButtons(row);
                break;
            }

            this.SaveReihenfolge();
        }

        private void GridDokumentstatusSelectionChanged(object sender, Torderel.Framework.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.gridDokumentstatus.ActiveRow != null)
            {
                if (e.Selection.Rows.Count > 0)
                {
                    var currentRow = e.Selection.Rows[0];

                    this.Controller.WorkItem.State["PeldeRel.Configuration.DokumentstatusSelectedRow"] = currentRow.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
                }

                this.RefreshUpDownDokumentstatusButtons(this.gridDokumentstatus.ActiveRow);
            }
        }

        private void RefreshUpDownDokumentstatusButtons(Torderel.Framework.Windows.Controls.GridRow selectedRow)
        {
            if (selectedRow.Index == 0)
            {
                this.btnUpDokumentstatus.Enabled = false;
            }
            else
            {
                this.btnUpDokumentstatus.Enabled = true;
            }

            if (selectedRow.Index == this.gridDokumentstatus.VisibleRowCount - 1)
            {
                this.btnDownDokumentstatus.Enabled = false;
            }
            else
            {
                this.btnDownDokumentstatus.Enabled = true;
            }
        }

        private void SaveReihenfolge()
        {
            foreach (var row in this.gridDokumentstatus.GetRows(0))
            {
                var statusZuMandant = row.BindedObject as PeldeRel.Configuration.Interface.Business.IStatus;
                if (statusZuMandant != null)
                {
                    statusZuMandant.StatusReihenfolge = row.Index + 1;
                    Controller.WorkItem.Services.Get<PeldeRel.Configuration.Interface.Services.IDmsDataManger>().SaveReihenfolgeDokumentstatus(statusZuMandant);
                }
            }
        }

 
        private void GridDokumentstatusKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                var actionSourceRefreshDokumente = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.RefreshDokumente");
                if (actionSourceRefreshDokumente != null)
                {
                    actionSourceRefreshDokumente.Execute();
                }
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpDokumentstatus = new System.Windows.Forms.TabPage();
            this.tableLayoutContent = new System.Windows.Forms.TableLayoutPanel();
            this.gridDokumentstatus = new Torderel.Framework.Windows.Controls.ExtendedGrid();
            this.lnkAddDokumentstatus = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnUpDokumentstatus = new System.Windows.Forms.Button();
            this.btnDownDokumentstatus = new System.Windows.Forms.Button();
            this.tpBelegstatus = new System.Windows.Forms.TabPage();
            this.smartPartPlaceholder1 = new Torderel.Framework.Windows.Forms.SmartPartPlaceholder();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tpDokumentstatus.SuspendLayout();
            this.tableLayoutContent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tpBelegstatus.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpDokumentstatus);
            this.tabControl1.Controls.Add(this.tpBelegstatus);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 50);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(656, 491);
            this.tabControl1.TabIndex = 1;
            // 
            // tpDokumentstatus
            // 
            this.tpDokumentstatus.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.tpDokumentstatus.Controls.Add(this.tableLayoutContent);
            this.tpDokumentstatus.Location = new System.Drawing.Point(4, 22);
            this.tpDokumentstatus.Margin = new System.Windows.Forms.Padding(0);
            this.tpDokumentstatus.Name = "tpDokumentstatus";
            this.tpDokumentstatus.Size = new System.Drawing.Size(648, 465);
            this.tpDokumentstatus.TabIndex = 1;
            this.tpDokumentstatus.Text = "Dokumentstatus";
            // 
            // tableLayoutContent
            // 
            this.tableLayoutContent.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.tableLayoutContent.ColumnCount = 2;
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutContent.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutContent.Controls.Add(this.gridDokumentstatus, 0, 2);
            this.tableLayoutContent.Controls.Add(this.lnkAddDokumentstatus, 0, 0);
            this.tableLayoutContent.Controls.Add(this.tableLayoutPanel1, 1, 2);
            this.tableLayoutContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutContent.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutContent.Name = "tableLayoutContent";
            this.tableLayoutContent.RowCount = 4;
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutContent.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutContent.Size = new System.Drawing.Size(648, 465);
            this.tableLayoutContent.TabIndex = 1;
            // 
            // gridDokumentstatus
            // 
            this.gridDokumentstatus.ActiveCell = null;
            this.gridDokumentstatus.ActiveRow = null;
            this.gridDokumentstatus.AlphaNumericComparisonMode = Torderel.Framework.Windows.Controls.AlphaNumericComparisonMode.Default;
            this.gridDokumentstatus.AutoFitStyle = Torderel.Framework.Windows.Controls.AutoFitStyle.ResizeAllColumns;
            this.gridDokumentstatus.BodyContextMenuKey = null;
            this.gridDokumentstatus.CalcFrequency = Torderel.Framework.Windows.Controls.CalcFrequency.Asynchronous;
            this.gridDokumentstatus.CommandBarHost = null;
            this.gridDokumentstatus.DefaultSettings = null;
            this.gridDokumentstatus.DefaultSettingsContextKey = null;
            this.gridDokumentstatus.DeferredCalculationsEnabled = false;
            this.gridDokumentstatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDokumentstatus.GotoSearchStrategy = null;
            this.gridDokumentstatus.GridSettingsChanged = true;
            this.gridDokumentstatus.GroupByRowContextMenuKey = null;
            this.gridDokumentstatus.HeaderContextMenuKey = null;
            this.gridDokumentstatus.InputDataPrompt = "Bitte geben Sie ein Filterkriterium ein.";
            this.gridDokumentstatus.Key = null;
            this.gridDokumentstatus.Location = new System.Drawing.Point(0, 30);
            this.gridDokumentstatus.Margin = new System.Windows.Forms.Padding(0);
            this.gridDokumentstatus.Name = "gridDokumentstatus";
            this.gridDokumentstatus.NoDataPrompt = "Keine Daten vorhanden";
            this.gridDokumentstatus.OwnerWorkItem = null;
            this.gridDokumentstatus.PrintTorderelIcon = false;
            this.gridDokumentstatus.PrintFooter = false;
            this.gridDokumentstatus.PrintHeader = false;
            this.gridDokumentstatus.PrintOrientationLandscape = false;
            this.gridDokumentstatus.ReadOnly = false;
            this.gridDokumentstatus.ResetColumnCaption = true;
            this.gridDokumentstatus.SelectedValue = null;
            this.gridDokumentstatus.SimpleSearchProvider = null;
            this.gridDokumentstatus.Size = new System.Drawing.Size(618, 425);
            this.gridDokumentstatus.TabIndex = 3;
            this.gridDokumentstatus.UniversalLayoutGridSettings = null;
            this.gridDokumentstatus.UniversalLayoutGridSettingsContext = null;
            this.gridDokumentstatus.UseCalcManager = false;
            this.gridDokumentstatus.UseDefaultColors = true;
            this.gridDokumentstatus.ValueMember = null;
            this.gridDokumentstatus.SelectionChanged += new System.EventHandler<Torderel.Framework.Windows.Controls.SelectionChangedEventArgs>(this.GridDokumentstatusSelectionChanged);
            this.gridDokumentstatus.KeyDown += new System.EventHandler<System.Windows.Forms.KeyEventArgs>(this.GridDokumentstatusKeyDown);
            this.gridDokumentstatus.InitializeLayout += new System.EventHandler<System.EventArgs>(this.GridDokumentstatusInitializeLayout);
            // 
            // lnkAddDokumentstatus
            // 
            this.lnkAddDokumentstatus.DefaultImageType = Torderel.Framework.Windows.Controls.DefaultImageType.Add;
            this.lnkAddDokumentstatus.HintContent = null;
            this.lnkAddDokumentstatus.Location = new System.Drawing.Point(0, 0);
            this.lnkAddDokumentstatus.Margin = new System.Windows.Forms.Padding(0);
            this.lnkAddDokumentstatus.Name = "lnkAddDokumentstatus";
            this.lnkAddDokumentstatus.Size = new System.Drawing.Size(174, 25);
            this.lnkAddDokumentstatus.TabIndex = 2;
            this.lnkAddDokumentstatus.TextContent = "Neuen Dokumentstatus anlegen";
            this.lnkAddDokumentstatus.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkAddDokumentstatus.TextContentForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lnkAddDokumentstatus.TextContentHoverForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.lnkAddDokumentstatus.UseDefaultImageContent = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnUpDokumentstatus, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDownDokumentstatus, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(618, 30);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(30, 425);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // btnUpDokumentstatus
            // 
            this.btnUpDokumentstatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUpDokumentstatus.Image = ResourcesConfiguration.FI_Sortieren_nach_oben_16x16;
            this.btnUpDokumentstatus.Location = new System.Drawing.Point(3, 186);
            this.btnUpDokumentstatus.Name = "btnUpDokumentstatus";
            this.btnUpDokumentstatus.Size = new System.Drawing.Size(24, 23);
            this.btnUpDokumentstatus.TabIndex = 4;
            this.btnUpDokumentstatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnUpDokumentstatus, "Ändert die Reihenfolge der Dokumentstatus-Begriffe im Kontextmenü und in den kontextbezogenen Links");
            this.btnUpDokumentstatus.UseVisualStyleBackColor = true;
            this.btnUpDokumentstatus.Click += new System.EventHandler(this.BtnUpClick);
            // 
            // btnDownDokumentstatus
            // 
            this.btnDownDokumentstatus.Image = ResourcesConfiguration.FI_Sortieren_nach_unten_16x16;
            this.btnDownDokumentstatus.Location = new System.Drawing.Point(3, 215);
            this.btnDownDokumentstatus.Name = "btnDownDokumentstatus";
            this.btnDownDokumentstatus.Size = new System.Drawing.Size(24, 23);
            this.btnDownDokumentstatus.TabIndex = 5;
            this.btnDownDokumentstatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnDownDokumentstatus, "Ändert die Reihenfolge der Dokumentstatus-Begriffe im Kontextmenü und in den kontextbezogenen Links");
            this.btnDownDokumentstatus.UseVisualStyleBackColor = true;
            this.btnDownDokumentstatus.Click += new System.EventHandler(this.BtnDownClick);
            // 
            // tpBelegstatus
            // 
            this.tpBelegstatus.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.tpBelegstatus.Controls.Add(this.smartPartPlaceholder1);
            this.tpBelegstatus.Location = new System.Drawing.Point(4, 22);
            this.tpBelegstatus.Margin = new System.Windows.Forms.Padding(0);
            this.tpBelegstatus.Name = "tpBelegstatus";
            this.tpBelegstatus.Size = new System.Drawing.Size(648, 465);
            this.tpBelegstatus.TabIndex = 0;
            this.tpBelegstatus.Text = "Belegstatus";
            // 
            // smartPartPlaceholder1
            // 
            this.smartPartPlaceholder1.BackColor = System.Drawing.Color.Transparent;
            this.smartPartPlaceholder1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartPartPlaceholder1.Location = new System.Drawing.Point(0, 0);
            this.smartPartPlaceholder1.Name = "smartPartPlaceholder1";
            this.smartPartPlaceholder1.Size = new System.Drawing.Size(648, 465);
            this.smartPartPlaceholder1.SmartPartName = "PeldeRel.Configuration.Presentation.BelegstatusView";
            this.smartPartPlaceholder1.TabIndex = 0;
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tabControl1, 0, 2);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(656, 541);
            this.tableLayoutPanelMain.TabIndex = 1;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(228, 227, 226);
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15, 15, 15);
            this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(656, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "  Hier können Sie Einstellungen zum Dokument- oder Belegstatus vornehmen.";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
            // 
            // DokumentstatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 242, 239);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "DokumentstatusView";
            this.Size = new System.Drawing.Size(656, 541);
            this.tabControl1.ResumeLayout(false);
            this.tpDokumentstatus.ResumeLayout(false);
            this.tableLayoutContent.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tpBelegstatus.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpDokumentstatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutContent;
        private Torderel.Framework.Windows.Controls.ExtendedGrid gridDokumentstatus;
        private Torderel.Framework.Windows.Controls.ExtendedLinkLabel lnkAddDokumentstatus;
        private System.Windows.Forms.TabPage tpBelegstatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private Torderel.Framework.Windows.Controls.ExtendedLabel extendedLabel1;
        private System.Windows.Forms.Button btnUpDokumentstatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnDownDokumentstatus;
        private Torderel.Framework.Windows.Forms.SmartPartPlaceholder smartPartPlaceholder1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
