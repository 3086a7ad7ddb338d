/*
 * Lists the entries that still hold documents and lets the user choose a move target through three
 * chained combo boxes: area, then folder, then tab. On load, the OK and cancel buttons are bound
 * to named actions, and the controller's current area is removed from the choices. Picking an area
 * fills the folder box, and picking a folder fills the tab box and enables OK. Each selection,
 * null included, is written to a WorkItem state key for the surrounding workflow to read.
 */
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.Messages;
using System;
using System.Windows.Forms;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
	[SmartPart("PeldeRel.Configuration.Presentation.AblagestrukturDeleteView")]
	public partial class AblagestrukturDeleteView : UserControl, ISmartPartInfoProvider
	{
		/// <summary>
		/// Event zur aktualisierung der SmartpartInfo,falls diese im Control geändert werden
		/// </summary>
		public event EventHandler RefreshSmartPartInfo;
		/// <summary>
		/// Cache for the grid presentation service, filled on first use by GridPresentation.
		/// </summary>
		private PeldeRel.Configuration.Interface.IGridPresentation gridPresentation;

		public AblagestrukturDeleteView()
		{
			InitializeComponent();
		}

		[CreateNew]
		public AblagestrukturDeleteController Controller
		{
			get;
			set;
		}

		public PeldeRel.Configuration.Interface.IGridPresentation GridPresentation
		{
			get
			{
				// Resolved lazily from the controller's WorkItem services, so Controller must
				// already be injected before the first access.
				if (null == gridPresentation)
					gridPresentation = Controller.WorkItem.Services.Get<PeldeRel.Configuration.Interface.IGridPresentation>();

				return gridPresentation;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// If an action is not registered, its button stays unbound and only closes the dialog
			// through the DialogResult set in the designer.
			IActionSource actionSourceSave
			  = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturDeleteSaveChangesAction");

			if (null != actionSourceSave)
				actionSourceSave.AddNewActionTargetBinding(btnSpeichern, "Click");

			IActionSource actionSourceClose
			  = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturDeleteCloseAction");

			if (null != actionSourceClose)
				actionSourceClose.AddNewActionTargetBinding(btnAbbrechen, "Click");

			// A null ListEntries leaves the list box empty.
			if (Controller.ListEntries != null)
				foreach (string doc in Controller.ListEntries)
					listBoxDoks.Items.Add(doc);

			// Sets the move flag to the string "true" every time the view loads.
			this.Controller.WorkItem.State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteMoveDocsToOtherStruct"] = "true";
			cmbBereich.DisplayMember = "NameDms";
			cmbBereich.ValueMember = "Id";
			// Inserts a leading null directly into the controller's collection, which gives the
			// combo a blank entry; selecting it runs the reset branch in
			// CmbBereichSelectedValueChanged.
			this.Controller.BereichCollection.Insert(0, null);
			int n = 0;
			// Removes the first area whose Id and NameDms both match Controller.Bereich, so that
			// area is not offered as a target. The break also ends the foreach right after
			// RemoveAt changes the collection.
			foreach (IArpBereich bereich in this.Controller.BereichCollection)
			{
				if (bereich != null && this.Controller.Bereich != null && bereich.Id == this.Controller.Bereich.Id && bereich.NameDms == this.Controller.Bereich.NameDms)
				{
					this.Controller.BereichCollection.RemoveAt(n);
					break;
				}
				n++;
			}
			// Bound only after the collection is edited, so the combo shows the final list.
			cmbBereich.DataSource = this.Controller.BereichCollection;
			cmbBereich.SearchColumnsOption = SearchColumnsOption.Set;
			cmbBereich.SetSearchColumns("NameDms");
			GridPresentation.FormatGridCombo(cmbBereich);

			// The lower boxes and OK stay disabled until an area and then a folder are chosen.
			btnSpeichern.Enabled = false;
			cmbOrdner.Enabled = false;
			this.cmbRegister.Enabled = false;
		}

		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			return infoProvider.GetSmartPartInfo(smartPartInfoType);
		}

		private void CmbBereichSelectedValueChanged(object sender, EventArgs e)
		{
			IArpBereich bereich = cmbBereich.SelectedItem as IArpBereich;

			if (bereich != null)
			{
				// Adds a blank only when the list is non-empty and does not already start with
				// null, so choosing the same area again adds no second blank. An empty folder list
				// gets no blank.
				if (bereich.Ordner.Count > 0 && bereich.Ordner[0] != null)
					bereich.Ordner.Insert(0, null);

				cmbOrdner.Enabled = true;

				int n = 0;
				foreach (IArpOrdner ordner in bereich.Ordner)
				{
					// Excludes the controller's current folder, matched by both Id and Name, in
					// the same way as the area loop in OnLoad.
					if (ordner != null && this.Controller.Ordner != null && ordner.Id == this.Controller.Ordner.Id && ordner.Name == this.Controller.Ordner.Name)
					{
						bereich.Ordner.RemoveAt(n);
						break;
					}
					n++;
				}

				cmbOrdner.DataSource = bereich.Ordner;
				cmbOrdner.DisplayMember = "Name";
				cmbOrdner.ValueMember = "ID";
				cmbOrdner.SearchColumnsOption = SearchColumnsOption.Set;
				cmbOrdner.SetSearchColumns("Name");
				GridPresentation.FormatGridCombo(cmbOrdner);
			}
			else
			{
				// Clearing the area also clears and disables the folder and tab boxes and OK.
				btnSpeichern.Enabled = false;

				cmbOrdner.DataSource = null;
				cmbOrdner.Enabled = false;

				cmbRegister.DataSource = null;
				cmbRegister.Enabled = false;
			}

			// Stored even when it is null, so a cleared area also clears the stored value.
			Controller.WorkItem.State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereich"] = cmbBereich.SelectedItem;
		}

		private void CmbOrdnerSelectedValueChanged(object sender, EventArgs e)
		{
			IArpOrdner ordner = cmbOrdner.SelectedItem as IArpOrdner;

			if (ordner != null)
			{
				// Same guard against duplicate blanks as for the folder list.
				if (ordner.Register.Count > 0 && ordner.Register[0] != null)
					ordner.Register.Insert(0, null);

				cmbRegister.Enabled = true;

				int n = 0;
				foreach (IArpRegister register in ordner.Register)
				{
					if (register != null && this.Controller.Register != null && register.Id == this.Controller.Register.Id && register.Name == this.Controller.Register.Name)
					{
						ordner.Register.RemoveAt(n);
						break;
					}
					n++;
				}

				cmbRegister.DataSource = ordner.Register;
				cmbRegister.DisplayMember = "Name";
				cmbRegister.ValueMember = "ID";
				cmbRegister.SearchColumnsOption = SearchColumnsOption.Set;
				cmbRegister.SetSearchColumns("Name");
				GridPresentation.FormatGridCombo(cmbRegister);

				// OK becomes available once a folder is chosen, even if no tab is selected.
				this.btnSpeichern.Enabled = true;
			}
			else
			{
				// Clearing the folder clears the tab box and disables OK again.
				cmbRegister.DataSource = null;
				cmbRegister.Enabled = false;
				btnSpeichern.Enabled = false;
			}

			Controller.WorkItem.State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteOrdner"] = cmbOrdner.SelectedItem;
		}

		private void CmbRegisterSelectedValueChanged(object sender, EventArgs e)
		{
			// The tab is optional here; a null selection is stored as null.
			Controller.WorkItem.State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteRegister"] = cmbRegister.SelectedItem;
		}

		private void HelpButtonClick(object sender, EventArgs e)
		{
			// Opens help only if the help file exists in the program directory; otherwise it shows
			// the message with key DMS90030.
			if (System.IO.File.Exists(Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + "\\" + "KonfigTool" + "\\" + "DMSKONFIG.chm"))
			{
				IHelpManager helpManager = Controller.WorkItem.Services.Get<IHelpManager>();

				if (null != helpManager)
				{
					IHelpLink link = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.AblagestrukturDeleteView");

					if (null != link)
					{
						HelpObjectInfo info = new HelpObjectInfo(Controller.WorkItem);

						helpManager.HelpProvider.ExecuteHelpLink(info, link);
					}
				}
			}
			else
			{
				Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
			}
		}

		/// <summary>
		/// OnRefreshSmartpartInfo
		/// </summary>
		protected virtual void OnRefreshSmartPartInfo()
		{
			// Raises RefreshSmartPartInfo with empty arguments only when a handler is attached.
			if (this.RefreshSmartPartInfo != null)
				this.RefreshSmartPartInfo(this, EventArgs.Empty);
		}

		/// <summary>
		/// Aktualisieren
		/// </summary>
		private void FireRefreshSmartPartInfo()
		{
			if (this.RefreshSmartPartInfo != null)
				this.RefreshSmartPartInfo(this, EventArgs.Empty);
		}
	}
}
