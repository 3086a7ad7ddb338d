/*
 * Shows the modal dialog that deletes a document status and lets the user pick the status its
 * documents move to. On load it binds the save and close actions to the OK and Cancel buttons. It
 * fills the combo box with every status except the one being deleted, and it fills the hint label
 * with the number of affected documents and the status name. Picking a status writes it into the
 * work item state that the controller listens to and enables OK. The help button opens the
 * configuration help file if that file exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Forms;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Presentation;
using Torderel.Framework.Messages;
using Torderel.Framework.ActionModel;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
	/// <summary>
	/// Ansicht des <see cref="DokumentstatusDeleteController"/>.
	/// </summary>
	[SmartPart("PeldeRel.Configuration.Presentation.DokumentstatusDeleteView")]
	public partial class DokumentstatusDeleteView : UserControl, ISmartPartInfoProvider
	{
		/// <summary>
		/// Sits between the status list and the combo box; both the combo's data source and its
		/// SelectedValue binding go through it.
		/// </summary>
		private readonly BindingSource bindingSource = new BindingSource();

		/// <summary>
		/// Initialisiert eine neue Instanz von <see cref="DokumentstatusDeleteView"/>.
		/// </summary>
		public DokumentstatusDeleteView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Liefert den Source-Controller des <see cref="DokumentstatusDeleteView"/>.
		/// </summary>
		[CreateNew]
		public DokumentstatusDeleteController Controller { get; set; }

		#region Methods - Event

		/// <summary>
		/// Wird direkt vor dem ersten Anzeigen des Formulars aufgerufen.
		/// </summary>
		/// <param name="e">Die <see cref="EventArgs"/> des Events.</param>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			cmbStatus.BackColor = System.Drawing.Color.FromArgb(251, 250, 208);

			// Actions are looked up by name on the controller's action host; a missing action
			// leaves its button without a handler.
			IActionSource save = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.DokumentstatusDeleteEntrySaveAction");
			if (save != null)
			{
				save.AddNewActionTargetBinding(this.btnOk, "Click");
			}

			IActionSource cancel = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.DokumentstatusDeleteEntryCloseAction");
			if (cancel != null)
			{
				cancel.AddNewActionTargetBinding(this.btnAbbrechen, "Click");
			}

			IDmsDataManger manager = this.Controller.WorkItem.Services.Get<IDmsDataManger>();
			if (manager != null)
			{
				IList<IStatus> status = manager.GetDokumentstatusData(false);
				// A null first entry gives the combo an empty choice at the top.
				status.Insert(0, null);
				foreach (IStatus current in status)
				{
					// The null check skips the empty entry. Matching is by StatusBez, so the
					// status being deleted cannot be picked as its own replacement.
					if (current != null && current.StatusBez == this.Controller.Dokumentstatus.StatusBez)
					{
						status.Remove(current);
						// Leaving the loop right after Remove is required, since enumerating
						// further over a list changed inside the foreach would throw; only the
						// first match is removed.
						break;
					}
				}
				this.bindingSource.DataSource = status;
				this.cmbStatus.DataSource = this.bindingSource;
				this.cmbStatus.DisplayMember = "StatusBez";
				this.cmbStatus.ValueMember = "StatusBez";

				IGridPresentation loc = this.Controller.WorkItem.Services.Get<IGridPresentation>();
				loc.FormatGridCombo(this.cmbStatus);

			}
			SetDataBindings();
			// Clearing the selection after binding leaves nothing preselected, so OK stays
			// disabled until the user picks a status.
			cmbStatus.SelectedItem = null;

			if (this.Controller.Dokumentstatus != null)
			{
				IList<string> lDependants = this.Controller.WorkItem.Services.Get<IDmsDataManger>().ExistDocumentsWithDokumentstatus(this.Controller.Dokumentstatus);
				// The {0} placeholder becomes the number of documents that use the status, for
				// example 3.
				this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{0}", lDependants.Count.ToString());
				// With exactly one document the plural wording becomes singular, for example
				// "Dokumente, die" turns into "Dokument, das".
				if (lDependants.Count == 1)
				{
					this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("Dokumente, die", "Dokument, das");
					this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("verwenden", "verwendet");
					this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("den betroffenen Dokumenten", "dem betroffenen Dokument");
				}
				// The status name is inserted last so that the singular replacements above cannot
				// alter text inside it.
				this.lblHinweisOben.Text = this.lblHinweisOben.Text.Replace("{1}", this.Controller.Dokumentstatus.StatusBez);
			}
		}

		private void SetDataBindings()
		{
			// The selected value follows the StatusBez of the binding source's current item and is
			// never written back to that item.
			this.cmbStatus.DataBindings.Add(new Binding("SelectedValue", this.bindingSource, "StatusBez", true, DataSourceUpdateMode.Never));
		}

		#region public SmartPart Members

		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
		}

		public event EventHandler RefreshSmartPartInfo;

		#endregion

		#region Methods-Event

		private void CmbStatusSelectedValueChanged(object sender, System.EventArgs e)
		{
			// Reads SelectedItem rather than the value, because the state needs the whole IStatus;
			// the empty first entry yields null.
			IStatus status = this.cmbStatus.SelectedItem as IStatus;
			if (status != null)
			{
				// Writing this key reaches the controller's DokumentstatusNewChanged handler.
				// Picking the empty entry afterwards only disables OK and leaves the last status
				// in the state.
				this.Controller.WorkItem.State["PeldeRel.Configuration.DokumentstatusDeleteDocsMoveTo"] = status;
				this.btnOk.Enabled = true;
			}
			else
			{
				this.btnOk.Enabled = false;
			}
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			// The help file is expected at KonfigTool\DMSKONFIG.chm below the program directory;
			// without it a message is shown instead.
			if (File.Exists(this.Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + "\\KonfigTool\\DMSKONFIG.chm"))
			{
				IHelpManager helpManager = this.Controller.WorkItem.Services.Get<IHelpManager>();
				// A missing help manager or help link makes the click do nothing.
				if (helpManager != null)
				{
					IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.DokumentenstatusLoeschen");
					if (helpLink != null)
					{
						HelpObjectInfo helpInfo = new HelpObjectInfo(this.Controller.WorkItem);
						helpManager.HelpProvider.ExecuteHelpLink(helpInfo, helpLink);
					}
				}
			}
			else
			{
				Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
			}
		}

		#endregion

		#region Methods - Protected

		protected virtual void OnRefreshSmartPartInfo()
		{
			if (this.RefreshSmartPartInfo != null)
			{
				this.RefreshSmartPartInfo(this, EventArgs.Empty);
			}
		}

		private void FireRefreshSmartPartInfo()
		{
			EventHandler handler = this.RefreshSmartPartInfo;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#endregion

		#endregion
	}
}
