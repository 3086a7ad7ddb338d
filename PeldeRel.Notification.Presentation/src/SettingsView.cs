/*
 * Settings page for desktop notifications, registered as smart part
 * "PeldeRel.Notification.Smartpart.Settings". OnLoad checks that two environment components are
 * installed and, if so, wires the add link, fills the profile combo and preselects a "User.File"
 * profile. Choosing a profile writes the file type into the work item state and calls
 * Controller.GetData. When the controller reports a change under the scheduled-object state key,
 * the view rebuilds its panel list: one collapsible panel per task of the matching scheduler, each
 * with a grid of the task's filters and edit and remove links bound to actions that carry that
 * task. The auto start check box writes Enabled to the schedulers of the selected profile's type,
 * and Persist hands the scheduler list in the state to the settings manager.
 */
using PeldeRel.Notification.Interface;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Skinning;
using Torderel.Framework.Services;
using Torderel.Framework.WorkItemModel;
using System;
using System.Windows.Forms;
using PeldeRel.Notification.Presentation.Properties;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.Environment;
using System.Collections.Generic;
using System.Linq;
using Torderel.Arbeitsplatz.Core.Presentation;
using Torderel.Framework.MicroParts;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.Windows.Controls;
using System.Text;
using System.Drawing;
using Torderel.Framework.Logging;

namespace PeldeRel.Notification.Presentation
{
	/// <summary>
	/// SmartPart of DMS Desktopbenachrichtigung
	/// </summary>
	[SmartPart("PeldeRel.Notification.Smartpart.Settings")]
	[ActionContext("View")]
	public class SettingsView : System.Windows.Forms.UserControl, IBuilderAware, ISmartPartInfoProvider, IPropertyPageBase
	{
		#region Felder

		/// <summary>
		/// Injected by the builder; supplies the services used for grid formatting, the settings
		/// manager and the action manager, and is the parent for the overview work item started
		/// from the combo's key handler.
		/// </summary>
		readonly WorkItem workItem;

		private SettingsController controller;

		private IGridPresentation gridPresentation;

		private ISkinningManager skinningManager;

		/// <summary>
		/// Created on the first profile selection; only the selected profile's caption is written
		/// to it.
		/// </summary>
		private LastUsedProfilSettings lastUsedProfilPeriodWatchSettings;

		/// <summary>
		/// Assigned only in Persist, from the work item state.
		/// </summary>
		IList<object> taskScheduler;
		/// <summary>
		/// The id passed to OnBuiltUp, returned by the Key property.
		/// </summary>
		private string key;
		private INotificationSettingsManager notificationSettingsManager;

		private System.ComponentModel.IContainer components;

		#endregion

		#region EigeneEreignisse

		public event EventHandler RefreshSmartPartInfo;

		#endregion

		#region Konstruktoren

		public SettingsView([ServiceDependency] WorkItem workItem)
		{

			this.workItem = workItem;
			this.InitializeComponent();
		}

		#endregion
		#region Ereignishandler

		/// <summary>
		/// Property names arrive as full state key strings. The topmost flag is copied only while
		/// the view sits in a parent form.
		/// </summary>
		private void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "PeldeRel.Notification.StateKeys.StateSettingsSchedulerTopmost":
					if (this.ParentForm != null)
					{
						this.ParentForm.TopMost = this.Controller.SettingsTopmost;
					}
					break;

				case "PeldeRel.Notification.StateKeys.StateSettingsSchedulerScheduledObject":
					// A rebuild is done for each scheduler whose Type equals the controller's
					// FileType. Each rebuild clears the panel first, so if several match, only the
					// last one stays visible. RefreshGrids below runs even when there is no
					// scheduler data.
					if (this.Controller.SettingsSchedulerPresentationData != null)
					{
						foreach (var scheduler in this.Controller.SettingsSchedulerPresentationData.Cast<ITaskScheduler>().Where(scheduler => scheduler.Type == Controller.FileType))
						{
							this.bindingSourceScheduler.DataSource = scheduler.Tasks;
							this.CreateOverview(scheduler.Tasks, scheduler.Enabled);
						}
					}

					this.RefreshGrids();
					break;
			}
		}

		private void CreateOverview(IEnumerable<ITask> settings, bool schedulerEnabled)
		{
			// Skins are released before the controls are cleared, and ApplySkinRecursively at the
			// end skins the whole rebuilt tree, so every panel and grid added below gets skinned.
			this.ReleaseSkinRecursively(this.flowLayoutPanel);

			// Remove all controls from FLP                   
			this.flowLayoutPanel.Controls.Clear();

			((CheckBox)this.chkAutoStart).Checked = schedulerEnabled;

			var selectedItem = this.cmbProfiles.SelectedItem as ISettingsProfile;
			if (selectedItem != null)
			{
				// This runs after the Checked assignment above, which can raise CheckedChanged and
				// so IsAutoStart. It therefore overrides the add link state IsAutoStart chose. A
				// non-admin on an "Office.File" profile keeps the link disabled even with the box
				// checked, and any other case enables it even with the box unchecked.
				if (selectedItem.Type == "Office.File" && Controller.ApplicationUser.IsAdmin == false)
				{
					((Control)this.chkAutoStart).Enabled = false;
					((Control)this.lnkAddMonitoring).Enabled = false;
				}
				else
				{
					((Control)this.chkAutoStart).Enabled = true;
					((Control)this.lnkAddMonitoring).Enabled = true;
				}
			}

			foreach (var setting in settings)
			{
				// Create new ExtendedCollapsiblePanel and set its properties appropriately
				if (setting.Actions.Count > 0 && setting.Actions[0] is IExecAction)
				{
					var extPanel = new ExtendedCollapsiblePanel
					{
						Caption = "Benachrichtigung \"" + setting.Name + "\"",
						Margin = new Padding(3, 1, 0, 0),
						Name = "extpanel" + this.flowLayoutPanel.Controls.Count + 1,
						Size = new System.Drawing.Size(this.flowLayoutPanel.Width - 20, 120)
					};

					var grid = new SchedulerView
					{
						Width = this.flowLayoutPanel.Width - 20,
						Dock = DockStyle.Fill
					};
					if (setting.Actions.Count > 0)
					{
						var action = setting.Actions[0] as IExecAction;

						IList<Guid> selectedFilterList;

						if (action != null)
						{
							// The argument holds comma-separated filter GUIDs. Empty entries and
							// parts that fail Utilities.IsGuid are dropped, so "<guid1>,,abc"
							// yields only guid1. The grid then shows the controller's filters
							// whose Identifier is in that list, in the controller's order. GUIDs
							// with no matching filter are ignored.
							var filterArray = action.Argument.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

							selectedFilterList = filterArray.Where(filterGuid => Utilities.IsGuid(filterGuid)).Select(filterGuid => new Guid(filterGuid)).ToList();

							//Get Filter
							var targetFilter =
								this.Controller.Filter.Where(filter => selectedFilterList.Contains(filter.Identifier)).ToList();

							//Bind datasource to grid
							grid.grdFilter.DataSource = targetFilter;
						}
					}

					//Adding Editaction to extendedpanel
					var editController = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Notification.Action.EditMonitoring");

					// The link gets a plain target binding, a status binding from the action's
					// Executable to its Enabled, and an adapter whose ActionParameterProvider
					// hands this panel's task to EditMonitoring.
					if (editController != null)
					{
						// Add the binding for the event
						editController.AddNewActionTargetBinding(grid.lnkEditNotification, "LinkClicked");
						editController.AddNewActionStatusBinding(grid.lnkEditNotification, "Enabled", "Executable");

						// In the ActionManager the Action is treated as a AlwaysExec Action. In order to change the status from
						// the outside manually, a Target must exists and a parameter passed, which references a child of type IActionStatusContext.
						// To keep things simple you pass an implementation of that interface as a parameter back to the source.
						IActionTargetAdapter editTargetAdapter = new ActionTargetAdapterWithEventMapping(this.workItem.Services.Get<IActionManager>(), "PeldeRel.Notification.Action.EditMonitoring", grid.lnkEditNotification, new ActionParameterProvider<ITask>(setting), "LinkClicked");
						editController.AddNewActionTargetBinding(editTargetAdapter);

						// Same lock rule as for the add link, applied to this panel's edit link
						// after its bindings are set.
						if ((selectedItem != null) &&
							selectedItem.Type == "Office.File" &&
							this.Controller.ApplicationUser.IsAdmin == false)
						{
							grid.lnkEditNotification.Enabled = false;
						}
					}

					//Adding Deleteaction to extendedpanel
					var deleteController = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Notification.Action.RemoveMonitoring");
					// Mirrors the edit wiring for RemoveMonitoring, again passing this panel's
					// task as the parameter.
					if (deleteController != null)
					{
						// Add the binding for the event
						deleteController.AddNewActionTargetBinding(grid.lnkRemoveNotification, "LinkClicked");
						deleteController.AddNewActionStatusBinding(grid.lnkRemoveNotification, "Enabled", "Executable");

						// In the ActionManager the Action is treated as a AlwaysExec Action. In order to change the status from
						// the outside manually, a Target must exists and a parameter passed, which references a child of type IActionStatusContext.
						// To keep things simple you pass an implementation of that interface as a parameter back to the source.
						IActionTargetAdapter deleteTargetAdapter = new ActionTargetAdapterWithEventMapping(this.workItem.Services.Get<IActionManager>(), "PeldeRel.Notification.Action.RemoveMonitoring", grid.lnkRemoveNotification, new ActionParameterProvider<ITask>(setting), "LinkClicked");
						deleteController.AddNewActionTargetBinding(deleteTargetAdapter);

						if ((selectedItem != null) &&
							selectedItem.Type == "Office.File" &&
							this.Controller.ApplicationUser.IsAdmin == false)
						{
							grid.lnkRemoveNotification.Enabled = false;
						}
					}

					// Add the scheduler view to the panel
					extPanel.Controls.Add(grid);

					// Add the panel to the FLP
					this.flowLayoutPanel.Controls.Add(extPanel);
				}
			}
			this.ApplySkinRecursively(this.flowLayoutPanel);
		}

		/// <summary>
		/// Depth first: each control is skinned before its children.
		/// </summary>
		private void ApplySkinRecursively(Control parentControl)
		{
			// This is where we exit the recursion            
			if (parentControl == null)
			{
				return;
			}

			// Apply the skin to the parent
			this.SkinningManager.ApplySkin(parentControl);

			// Iterate through the parent's child controls
			foreach (Control childControl in parentControl.Controls)
			{
				this.ApplySkinRecursively(childControl);
			}
		}

		/// <summary>
		/// Same traversal as ApplySkinRecursively, releasing instead of applying.
		/// </summary>
		private void ReleaseSkinRecursively(Control parentControl)
		{
			// This is where we exit the recursion            
			if (parentControl == null)
			{
				return;
			}

			// Release the skin from the parent
			this.SkinningManager.ReleaseSkin(parentControl);

			// Iterate through the parent's child controls
			foreach (Control childControl in parentControl.Controls)
			{
				this.ReleaseSkinRecursively(childControl);
			}
		}

		private void RefreshGrids()
		{
			if (flowLayoutPanel != null)
			{
				// The true argument makes Find search every nested control, so grids inside the
				// generated panels are found by the name "grdFilter".
				var controls = this.flowLayoutPanel.Controls.Find("grdFilter", true);

				if (controls.Length > 0)
				{
					// Only controls whose exact type is ExtendedGrid and whose handle is already
					// created are formatted; the rest keep their current look.
					foreach (
						var grid in
							controls.Where(control => control.GetType() == typeof(ExtendedGrid) && control.Created)
								.OfType<ExtendedGrid>())
					{
						grid.SetColumnHeadersVisible(0, false);
						GridPresentation.FormatGrid(grid, typeof(ISchedulerFilter));
					}
				}
			}
		}

		private void FireRefreshSmartPartInfo()
		{
			// Copying the delegate first means the null check and the call use the same handler
			// list.
			var handler = this.RefreshSmartPartInfo;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
		#endregion


		#region Helper
		/// <summary> 
		/// Releases unmanaged resources and optionally releases managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to releases only unmanaged resources.</param>
		protected override void Dispose(Boolean disposing)
		{
			// Disposes the designer container, which owns bindingSourceScheduler.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.extendedLabel2 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.txtInfo = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.chkAutoStart = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
			this.cmbProfiles = new Torderel.Framework.Windows.Controls.ExtendedGridComboBox();
			this.infoProvider = new Torderel.Framework.PresentationModel.SmartParts.SmartPartInfoProvider();
			this.windowSmartPartInfo = new Torderel.Framework.Windows.Forms.WindowSmartPartInfo();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lnkAddMonitoring = new Torderel.Framework.Windows.Controls.ExtendedLinkLabel();
			this.bindingSourceScheduler = new System.Windows.Forms.BindingSource(this.components);
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceScheduler)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(206,207,206);
			this.tableLayoutPanel.SetColumnSpan(this.panel1, 3);
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(534, 40);
			this.panel1.TabIndex = 4;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.extendedLabel2, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(534, 40);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// extendedLabel2
			// 
			this.extendedLabel2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.extendedLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.extendedLabel2.ForeColor = System.Drawing.Color.FromArgb(15,15,15);
			this.extendedLabel2.Location = new System.Drawing.Point(43, 3);
			this.extendedLabel2.Name = "extendedLabel2";
			this.extendedLabel2.Size = new System.Drawing.Size(488, 37);
			this.extendedLabel2.TabIndex = 4;
			this.extendedLabel2.Text = "Einstellungen für TORDEREL DMS Desktopbenachrichtigung";
			this.extendedLabel2.UseMnemonic = true;
			this.extendedLabel2.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.AutoScroll = true;
			this.tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(240,240,240);
			this.tableLayoutPanel.ColumnCount = 3;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
			this.tableLayoutPanel.Controls.Add(this.txtInfo, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.extendedLabel1, 1, 4);
			this.tableLayoutPanel.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.lnkAddMonitoring, 0, 6);
			this.tableLayoutPanel.Controls.Add(this.flowLayoutPanel, 0, 8);
			this.tableLayoutPanel.Controls.Add(this.chkAutoStart, 0, 4);
			this.tableLayoutPanel.Controls.Add(this.cmbProfiles, 2, 4);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 9;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(534, 345);
			this.tableLayoutPanel.TabIndex = 5;
			// 
			// txtInfo
			// 
			this.txtInfo.BackColor = System.Drawing.Color.FromArgb(254,254,206);
			this.txtInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel.SetColumnSpan(this.txtInfo, 3);
			this.txtInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtInfo.ForeColor = System.Drawing.Color.FromArgb(15,15,15);
			this.txtInfo.Location = new System.Drawing.Point(0, 48);
			this.txtInfo.Margin = new System.Windows.Forms.Padding(0);
			this.txtInfo.Name = "txtInfo";
			this.txtInfo.Size = new System.Drawing.Size(534, 23);
			this.txtInfo.TabIndex = 12;
			// 
			// extendedLabel1
			// 
			this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(15,15,15);
			this.extendedLabel1.Location = new System.Drawing.Point(267, 76);
			this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
			this.extendedLabel1.Name = "extendedLabel1";
			this.extendedLabel1.Size = new System.Drawing.Size(101, 23);
			this.extendedLabel1.TabIndex = 11;
			this.extendedLabel1.Text = "Profil:";
			this.extendedLabel1.TextAlign = Torderel.Framework.Windows.Controls.Alignment.TopRight;
			this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Middle;
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.AutoScroll = true;
			this.flowLayoutPanel.BackColor = System.Drawing.Color.White;
			this.flowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tableLayoutPanel.SetColumnSpan(this.flowLayoutPanel, 3);
			this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel.Location = new System.Drawing.Point(0, 126);
			this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new System.Drawing.Size(534, 219);
			this.flowLayoutPanel.TabIndex = 7;
			this.flowLayoutPanel.SizeChanged += new System.EventHandler(this.FlowLayoutPanelSizeChanged);
			// 
			// chkAutoStart
			// 
			this.chkAutoStart.AutoSize = true;
			((Control)this.chkAutoStart).ForeColor = System.Drawing.Color.FromArgb(60,60,60);
			this.chkAutoStart.Location = new System.Drawing.Point(3, 76);
			this.chkAutoStart.Name = "chkAutoStart";
			this.chkAutoStart.Size = new System.Drawing.Size(197, 17);
			this.chkAutoStart.TabIndex = 8;
			this.chkAutoStart.Text = "Desktopbenachrichtigung aktivieren";
			this.chkAutoStart.UseVisualStyleBackColor = true;
			this.chkAutoStart.CheckedChanged += new System.EventHandler(this.ChkAutoStartCheckedChanged);
			// 
			// cmbProfiles
			// 
			this.cmbProfiles.DisplayMember = null;
			this.cmbProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbProfiles.ForeColor = SystemColors.ControlText;
			this.cmbProfiles.Location = new System.Drawing.Point(373, 73);
			this.cmbProfiles.Margin = new System.Windows.Forms.Padding(0);
			this.cmbProfiles.MinimumSize = new System.Drawing.Size(50, 21);
			this.cmbProfiles.Name = "cmbProfiles";
			this.cmbProfiles.OwnerWorkItem = null;
			this.cmbProfiles.PerformColumnsAutoResizeOnDropDown = false;
			this.cmbProfiles.SelectedItem = null;
			this.cmbProfiles.SelectedRow = null;
			this.cmbProfiles.SelectedValue = null;
			this.cmbProfiles.Size = new System.Drawing.Size(161, 21);
			this.cmbProfiles.TabIndex = 10;
			this.cmbProfiles.ValueMember = null;
			this.cmbProfiles.SelectedItemChanged += new EventHandler(this.CmbProfilesSelectedItemChanged);
			this.cmbProfiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbProfiles_KeyDown);
			// 
			// windowSmartPartInfo
			// 
			this.windowSmartPartInfo.AcceptButton = null;
			this.windowSmartPartInfo.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.windowSmartPartInfo.CancelButton = null;
			((Torderel.Framework.PresentationModel.SmartParts.SmartPartInfo)(this.windowSmartPartInfo)).Description = "";
			this.windowSmartPartInfo.MaximizeBox = false;
			this.windowSmartPartInfo.MinimizeBox = false;
			this.windowSmartPartInfo.MinimumSize = new System.Drawing.Size(468, 368);
			this.windowSmartPartInfo.Modal = true;
			this.windowSmartPartInfo.ShowIcon = false;
			this.windowSmartPartInfo.ShowInTaskbar = false;
			this.windowSmartPartInfo.Size = new System.Drawing.Size(468, 368);
			this.windowSmartPartInfo.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((Torderel.Framework.PresentationModel.SmartParts.SmartPartInfo)(this.windowSmartPartInfo)).Title = "Einstellungen zur TORDEREL DMS Desktopbenachrichtigung";
			this.infoProvider.Items.Add(this.windowSmartPartInfo);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = Torderel.Framework.Windows.Forms.DpiDrawUtil.GetScaledImageFromIcon(Resources.PI_Dokumentenmanagement_System_ImageIcon, new Size(32, 32));
			this.pictureBox1.Location = new System.Drawing.Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(34, 34);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// lnkAddMonitoring
			// 
			this.lnkAddMonitoring.AccessibleName = "Neue Benachrichtigung hinzufügen";
			this.lnkAddMonitoring.AccessibleRole = AccessibleRole.Link;
			this.lnkAddMonitoring.HintContent = null;
			this.lnkAddMonitoring.Location = new System.Drawing.Point(0, 101);
			this.lnkAddMonitoring.Margin = new System.Windows.Forms.Padding(0);
			this.lnkAddMonitoring.Name = "lnkAddMonitoring";
			this.lnkAddMonitoring.Size = new System.Drawing.Size(218, 20);
			this.lnkAddMonitoring.TabIndex = 6;
			this.lnkAddMonitoring.TextContent = "Neue Benachrichtigung hinzufügen";
			this.lnkAddMonitoring.TextContentActivatedFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold);
			this.lnkAddMonitoring.TextContentActivatedHoverFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold);
			this.lnkAddMonitoring.TextContentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnkAddMonitoring.UseDefaultImageContent = true;
			// 
			// SettingsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(400, 150);
			this.Controls.Add(this.tableLayoutPanel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SettingsView";
			this.Size = new System.Drawing.Size(534, 345);
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceScheduler)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Load event handler
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The environment manager is taken from the controller's work item, so Controller must
			// be set before the load event.
			var environmentManager = Controller.WorkItem.Services.Get<IEnvironmentManager>();

			if (environmentManager != null)
			{

				IComponent mitteilungenComponent = environmentManager.GetComponent("B0000001");
				IComponent torderelMitteilungenComponent = environmentManager.GetComponent("A0000122");


				// The check has three outcomes. If both components exist and are installed, the
				// page is usable. If both exist but one is not installed, an info text appears and
				// all inputs are disabled. If either is missing or there is no environment
				// manager, the combo, the add link and the panel list are disabled, but the check
				// box stays enabled.
				if (mitteilungenComponent != null && torderelMitteilungenComponent != null)
				{
					//Prüfe ob RZ Kommunikation und TORDEREL Mitteilungen installiert sind

					if (mitteilungenComponent.IsSuccessfullyInstalled() && torderelMitteilungenComponent.IsSuccessfullyInstalled())
					{
						// Zero height on rows 2 and 3 collapses the info label and the spacer
						// below it.
						this.tableLayoutPanel.RowStyles[2].Height = 0;
						this.tableLayoutPanel.RowStyles[3].Height = 0;

						this.txtInfo.Visible = false;

						// This binding is removed again in OnTearingDown.
						var action = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Notification.Action.AddMonitoring");
						if (action != null)
						{
							// Add the binding for the event
							action.AddNewActionTargetBinding(this.lnkAddMonitoring, "LinkClicked");
							action.AddNewActionStatusBinding(this.lnkAddMonitoring, "Enabled", "Executable");
						}

						if (Controller != null)
						{
							if (this.Controller.NotificationSettingsManager != null)
							{
								//Get all profiles
								IList<ISettingsProfile> currentProfiles = this.Controller.NotificationSettingsManager.Profiles;
								this.cmbProfiles.DataSource = currentProfiles;
								if (this.GridPresentation != null)
								{
									this.GridPresentation.FormatGridCombo(this.cmbProfiles);
								}

								if ((this.cmbProfiles.DataSource != null) && (currentProfiles.Count > 0))
								{
									// Every "User.File" profile is assigned in turn, so with
									// several of them the last one stays selected.
									foreach (var settingsProfile in currentProfiles)
									{
										if (settingsProfile.Type == "User.File")
										{
											this.cmbProfiles.SelectedItem = settingsProfile;
										}
									}
								}
							}

							// The handler is detached while Checked is copied from the scheduler
							// so that copying does not write back through IsAutoStart. If several
							// schedulers match, the last one decides.
							this.chkAutoStart.CheckedChanged -= this.ChkAutoStartCheckedChanged;

							if (this.Controller.SettingsSchedulerPresentationData != null)
							{
								foreach (ITaskScheduler scheduler in this.Controller.SettingsSchedulerPresentationData.Cast<ITaskScheduler>().Where(scheduler => scheduler.Type == Controller.FileType))
								{
									this.chkAutoStart.Checked = scheduler.Enabled;
								}
							}

							this.chkAutoStart.CheckedChanged += this.ChkAutoStartCheckedChanged;
						}

						this.BringToFront();

						// Called explicitly because the handler was detached. It applies the box
						// state to the schedulers and sets the add link and panel list enabled or
						// disabled.
						this.IsAutoStart();

						this.RefreshGrids();
					}
					else
					{
						// The info row starts at 23 and grows by 10 for each component not
						// installed. With both missing it ends at 43, and the label grows the same
						// way.
						this.tableLayoutPanel.RowStyles[2].Height = 23;
						this.txtInfo.Visible = true;
						this.txtInfo.Text = "Um die DMS Desktopbenachrichtigung verwenden zu können, müssen folgendene Komponente/n installiert sein:";
						if (mitteilungenComponent.IsSuccessfullyInstalled() == false)
						{
							this.tableLayoutPanel.RowStyles[2].Height += 10;
							this.txtInfo.Height += 10;
							this.txtInfo.Text += Environment.NewLine + "- RZ-Kommunikation pro";
						}
						if (torderelMitteilungenComponent.IsSuccessfullyInstalled() == false)
						{
							this.tableLayoutPanel.RowStyles[2].Height += 10;
							this.txtInfo.Height += 10;
							this.txtInfo.Text += Environment.NewLine + "- TORDEREL Mitteilungen pro";
						}

						this.txtInfo.Dock = DockStyle.Fill;

						((Control)this.chkAutoStart).Enabled = false;
						((Control)this.cmbProfiles).Enabled = false;
						((Control)this.lnkAddMonitoring).Enabled = false;

						this.flowLayoutPanel.Enabled = false;
					}
				}
				else
				{
					((Control)this.cmbProfiles).Enabled = false;
					((Control)this.lnkAddMonitoring).Enabled = false;

					this.flowLayoutPanel.Enabled = false;
				}
			}
			else
			{
				((Control)this.cmbProfiles).Enabled = false;
				((Control)this.lnkAddMonitoring).Enabled = false;

				this.flowLayoutPanel.Enabled = false;
			}
		}

		private void FlowLayoutPanelSizeChanged(object sender, EventArgs e)
		{
			// Keeps every panel at the width CreateOverview gives it, the list width minus 20.
			foreach (var control in this.flowLayoutPanel.Controls)
			{
				((Control)control).Width = this.flowLayoutPanel.Width - 20;
			}
		}

		/// <summary>
		/// Applies the auto start check box state to the active profile's scheduler.
		/// </summary>
		private void ChkAutoStartCheckedChanged(object sender, EventArgs e)
		{
			this.IsAutoStart();
		}

		private void IsAutoStart()
		{
			// Schedulers are matched by the selected profile's Type, not by the controller's
			// FileType, and every match is set. The link and the panel list follow the box even
			// when there is no data or no selection.
			var activeProfile = this.cmbProfiles.SelectedItem as ISettingsProfile;
			if (this.Controller.SettingsSchedulerPresentationData != null && activeProfile != null)
			{
				foreach (ITaskScheduler scheduler in this.Controller.SettingsSchedulerPresentationData)
				{
					if (scheduler.Type == activeProfile.Type)
					{
						scheduler.Enabled = this.chkAutoStart.Checked;
					}
				}
			}

			if (this.chkAutoStart.Checked)
			{
				((Control)this.lnkAddMonitoring).Enabled = true;
				this.flowLayoutPanel.Enabled = true;
			}
			else
			{
				((Control)this.lnkAddMonitoring).Enabled = false;
				this.flowLayoutPanel.Enabled = false;
			}
		}


		private void CmbProfilesSelectedItemChanged(object sender, EventArgs e)
		{
			if (this.cmbProfiles.SelectedItem != null)
			{
				var selectedSettingsProfile = this.cmbProfiles.SelectedItem as ISettingsProfile;
				if (this.lastUsedProfilPeriodWatchSettings == null)
				{
					this.lastUsedProfilPeriodWatchSettings = new LastUsedProfilSettings();
				}

				if (selectedSettingsProfile != null)
				{
					this.lastUsedProfilPeriodWatchSettings.Profile = selectedSettingsProfile.Caption;

					// Any profile type other than "Office.File" is mapped to "User.File" in the
					// state.
					if (selectedSettingsProfile.Type == "Office.File")
					{
						this.Controller.WorkItem.State["PeldeRel.Notification.StateKeys.FileType"] = "Office.File";

					}
					else
					{
						this.Controller.WorkItem.State["PeldeRel.Notification.StateKeys.FileType"] = "User.File";
					}
				}

				// Runs for any non-null selection, including one that is not an ISettingsProfile.
				this.Controller.GetData();
			}
		}


		#region IBuilderAware
		public void OnBuiltUp(String id)
		{
			key = id;
		}

		public void OnTearingDown()
		{
			if (Controller != null)
			{
				// Only the add link's bindings are removed here; the per-panel links are not
				// touched.
				Utilities.RemoveActionBindingsForControl("PeldeRel.Notification.Action.AddMonitoring",
            Controller.ActionSourceHost,
            lnkAddMonitoring);
			}
		}
		#endregion

		#region ISmartPartInfoProvider Members

		/// <summary>
		/// Gets the smart part info.
		/// </summary>
		/// <param name="smartPartInfoType">Type of the smart part info.</param>
		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
		}
		#endregion
		#region IPropertyBasePage Member
		/// <summary>
		/// No help state, not an admin page, and never reported dirty.
		/// </summary>
		public string HelpState
		{
			get
			{
				return string.Empty;
			}
		}
		public bool IsAdminPage
		{
			get
			{
				return false;
			}
		}
		public bool IsDirty
		{
			get
			{
				return false;
			}
		}
		public string Key
		{
			get
			{
				return this.key;
			}
		}
		/// <summary>
		/// The state entry is read as IList&lt;object&gt;, so anything else arrives at the settings
		/// manager as null. The method returns true whatever the manager does.
		/// </summary>
		public bool Persist()
		{
			//Get Scheduler
			taskScheduler = this.Controller.WorkItem.State["PeldeRel.Notification.StateKeys.StateSettingsSchedulerScheduledObject"] as IList<object>;

			this.NotificationSettingsManager.Persist(taskScheduler);

			return true;
		}

		public void ReadData()
		{

		}

		public String Title { get; set; }
		/// <summary>
		/// Always succeeds.
		/// </summary>
		public bool ValidateData()
		{
			// nothing to check yet
			return true;
		}
		#endregion

		private void cmbProfiles_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+Shift+F9 in the profile combo opens a small modal form with a masked text box.
			if (e.KeyCode == Keys.F9 && e.Shift && e.Control)
			{
				var sb = new StringBuilder();
				sb.Append("PLACEHOLDER_PASSWORD");

				var inputForm = new Form();
				var textbox = new TextBox { PasswordChar = '*' };
				inputForm.Controls.Add(textbox);
				textbox.Dock = DockStyle.Fill;

				inputForm.ShowIcon = false;
				inputForm.FormBorderStyle = FormBorderStyle.FixedSingle;
				inputForm.StartPosition = FormStartPosition.CenterScreen;
				inputForm.MaximizeBox = false;
				inputForm.MinimizeBox = false;
				// Three text box heights leave room for the title bar around the single box.
				inputForm.Height = textbox.Height * 3;
				inputForm.KeyPreview = true;

				// KeyPreview lets the form see Return and Escape before the text box. Both close
				// the form, and the entered text is compared afterwards either way.
				inputForm.KeyPress += (tmpSender, args) =>
				{
					if ((args.KeyChar == (char)Keys.Return) || (args.KeyChar == (char)Keys.Escape))
					{
						inputForm.Close();
					}
				};

				inputForm.ShowDialog();

				// The overview work item starts only when the text equals the string built above
				// and the view has a work item with a root.
				if (textbox.Text == sb.ToString() && this.workItem != null && this.workItem.RootWorkItem != null)
				{
					// The type is looked up by its registered name in the root work item's type
					// catalog.
					var wiType = workItem.RootWorkItem.Services.Get<ITypeCatalog>().GetRegisteredType("PeldeRel.Notification.MetaInfoWorkItem");
					if (wiType != null)
					{
						// A fresh GUID as id means each match adds a separate child work item,
						// which is then run.
						var metaInfoWorkitem = workItem.Items.AddNew(wiType, Guid.NewGuid().ToString()) as WorkItem;

						if (metaInfoWorkitem != null)
						{
							metaInfoWorkitem.Run();
						}
					}
				}
			}
		}
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Gets or sets the controller.
		/// </summary>
		/// <value th="Controller">The controller.</value>
		[CreateNew]
		public SettingsController Controller
		{
			get
			{
				return this.controller;
			}
			// ControllerPropertyChanged is subscribed here, so the view sees controller changes
			// only after the builder has assigned the controller.
			set
			{
				this.controller = value;
				if (this.controller != null)
				{
					this.controller.PropertyChanged += this.ControllerPropertyChanged;
				}
			}
		}

		private SmartPartInfoProvider infoProvider;
		private Panel panel1;
		private TableLayoutPanel tableLayoutPanel1;
		private ExtendedLabel extendedLabel2;
		private ExtendedLinkLabel lnkAddMonitoring;
		private FlowLayoutPanel flowLayoutPanel;

		private Torderel.Framework.Windows.Forms.WindowSmartPartInfo windowSmartPartInfo;
		private Torderel.Framework.Windows.Controls.ExtendedCheckBox chkAutoStart;
		private BindingSource bindingSourceScheduler;
		private ExtendedGridComboBox cmbProfiles;
		private ExtendedLabel extendedLabel1;

		private TableLayoutPanel tableLayoutPanel;


		private ExtendedLabel txtInfo;
		private PictureBox pictureBox1;

		#endregion
		#region privateHilfsmittel
		public IGridPresentation GridPresentation
		{
			get
			{
				// Looked up on first use and cached; a null result is looked up again on the next
				// read.
				if (this.gridPresentation == null)
				{
					this.gridPresentation = workItem.Services.Get<IGridPresentation>();
				}
				return this.gridPresentation;
			}
		}
		/// <summary>
		/// Property to get the skinning manager instance from the root workitem's Services.
		/// </summary>
		public ISkinningManager SkinningManager
		{
			get
			{
				if (this.skinningManager == null)
				{
					// Reached through Controller.WorkItem.RootWorkItem, so it fails if read before
					// the controller is set.
					this.skinningManager = this.Controller.WorkItem.RootWorkItem.Services.Get<ISkinningManager>();
				}
				return this.skinningManager;
			}
		}
		public INotificationSettingsManager NotificationSettingsManager
		{
			get
			{
				if (this.notificationSettingsManager == null)
				{
					// Cached after the first lookup, like GridPresentation; Persist depends on it.
					this.notificationSettingsManager = this.workItem.Services.Get<INotificationSettingsManager>();
				}
				return this.notificationSettingsManager;
			}
		}

		#endregion

	}
}
