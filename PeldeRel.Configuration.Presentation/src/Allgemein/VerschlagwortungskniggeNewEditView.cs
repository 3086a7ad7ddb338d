/*
 * Drives the create/edit dialog for a subject description whose layout and event wiring come from
 * InitializeComponent. On load it fetches lists from the controller, fills the combo boxes and
 * binds the controls through bindingSourceBeschreibung to the controller's
 * BeschreibungNewEditData. The filing area, folder and register combos form a cascade: choosing an
 * area loads its folders, and choosing a folder loads its registers. Each of these bindings is
 * added lazily when its list first appears. Handlers copy the display texts into the data object,
 * keep the incoming and outgoing preset boxes consistent, and manage the format rule text and its
 * field list window. The Controller must be set before OnLoad or any handler runs, because nearly
 * every member reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Aop;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Security;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
	[SmartPart("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditView")]
	public partial class VerschlagwortungskniggeNewEditView : UserControl, ISmartPartInfoProvider
	{
		/// <summary>
		/// Cached on first access by the GridPresentation getter; it stays null until then.
		/// </summary>
		private IGridPresentation gridPresentation;
        /// <summary>
        /// Injected through the Controller setter, which also subscribes to its PropertyChanged
        /// event.
        /// </summary>
        private VerschlagwortungskniggeNewEditController controller;
        /// <summary>
        /// Holds the most recently opened field list window; a new one is created on every click of
        /// btnShowFelder.
        /// </summary>
        private VerschlagwortungskniggerFelderliste verschlagwortungskniggerFelderliste;

		/// <summary>
		/// GridPresentation
		/// </summary>
		public IGridPresentation GridPresentation
		{
			get
			{
				// Resolved lazily from the controller's work item services, so the first access
				// must come after Controller has been assigned.
				if (this.gridPresentation == null)
				{
					this.gridPresentation = this.Controller.WorkItem.Services.Get<IGridPresentation>();
				}
				return this.gridPresentation;
			}
		}

		public VerschlagwortungskniggeNewEditView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Controller
		/// </summary>
		[CreateNew]
		public VerschlagwortungskniggeNewEditController Controller
		{
			get { return controller; }
			set
			{
				// The handler is attached right after the assignment, so the value must not be
				// null; assigning again adds another subscription on the new object.
				controller = value;
				controller.PropertyChanged += ControllerPropertyChanged;
			}
		}

		/// <summary>
		/// Reacts to every property change, whatever its name, by copying the data object's
		/// Formatregel into the text box, so the text box always reflects the latest rule after any
		/// change on the controller.
		/// </summary>
		private void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (this.Controller.BeschreibungNewEditData != null)
			{
				this.txtFormatregel.Text = this.Controller.BeschreibungNewEditData.Formatregel;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Connects the OK and Cancel buttons to the controller's save and close actions by
			// their action keys; if a key is not registered, that button stays unbound and does
			// nothing on click.
			IActionSource saveActionSource = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditSaveAction");
			if (saveActionSource != null)
			{
				saveActionSource.AddNewActionTargetBinding(this.btnSave, "Click");
			}

			IActionSource closeActionSource = this.Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditCloseAction");
			if (closeActionSource != null)
			{
				closeActionSource.AddNewActionTargetBinding(this.btnCancel, "Click");
			}


			// Each list is set up only when the controller supplies it; a null list leaves its
			// combo empty and unformatted.
			if (this.Controller.BereichCollection != null)
			{
				this.cmbBereich.DisplayMember = "NameDms";
				this.cmbBereich.ValueMember = "ID";
				// Inserts a null at the front of the controller's own list so the first row is an
				// empty choice. A second load of the same collection would insert another one.
				this.Controller.BereichCollection.Insert(0, null);
				this.cmbBereich.DataSource = this.Controller.BereichCollection;

                cmbBereich.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                cmbBereich.SetSearchColumns("NameDms");

                this.GridPresentation.FormatGridCombo(this.cmbBereich);
			}
			if (this.Controller.PeDokuArtData != null)
			{
				this.cmbPeDokuart.DisplayMember = "PeDokuartBez";
				this.cmbPeDokuart.ValueMember = "PeDokuartNr";
				this.cmbPeDokuart.DataSource = this.Controller.PeDokuArtData;

                cmbPeDokuart.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                cmbPeDokuart.SetSearchColumns("PeDokuartNr", "PeDokuartBez");

                this.GridPresentation.FormatGridCombo(this.cmbPeDokuart);
			}
			if (this.Controller.PaDokuArtData != null)
			{
				this.cmbPaDokuart.DisplayMember = "PaDokuartBez";
				this.cmbPaDokuart.ValueMember = "PaDokuartNr";
				this.cmbPaDokuart.DataSource = this.Controller.PaDokuArtData;
                
                cmbPaDokuart.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                cmbPaDokuart.SetSearchColumns("PaDokuartNr", "PaDokuartBez");

                this.GridPresentation.FormatGridCombo(this.cmbPaDokuart);
			}
			// For sender and recipient, the display and value members are both the name, so the
			// bound fields PeAbsenderBez and PaEmpfaengerBez receive the name and not a number.
			if (this.Controller.AbsenderData != null)
			{
				this.cmbAbsender.DisplayMember = "AbsEmpfBez";
				this.cmbAbsender.ValueMember = "AbsEmpfBez";
				this.cmbAbsender.DataSource = this.Controller.AbsenderData;

                cmbAbsender.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                // SetDataBindings later replaces these search columns with the name and number
                // columns.
                cmbAbsender.SetSearchColumns("AbsEmpfNr", "AbsEmpfNr");
                
                this.GridPresentation.FormatGridCombo(this.cmbAbsender);
			}
			if (this.Controller.EmpfaengerData != null)
			{
				this.cmbEmpfaenger.DisplayMember = "AbsEmpfBez";
				this.cmbEmpfaenger.ValueMember = "AbsEmpfBez";
				this.cmbEmpfaenger.DataSource = this.Controller.EmpfaengerData;

                cmbEmpfaenger.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                cmbEmpfaenger.SetSearchColumns("AbsEmpfNr", "AbsEmpfNr");

                this.GridPresentation.FormatGridCombo(this.cmbEmpfaenger);
			}
			if (this.Controller.Formatregeln != null)
			{
				// No display or value member is set, and CmbFormatregelSelectedValueChanged reads
				// SelectedItem as a string, so the items are used as plain strings.
				this.cmbFormatregel.DataSource = this.Controller.Formatregeln;
                cmbFormatregel.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                cmbFormatregel.SetSearchColumns("Value");
            }

            if (this.Controller.BeschreibungNewEditData != null)
			{
				// The binding source must get its data object before SetDataBindings runs, because
				// every binding created there reads from it.
				this.bindingSourceBeschreibung.DataSource = this.Controller.BeschreibungNewEditData;
				// An empty or null Formatregel starts the link in its "anlegen" state with the
				// text box and field button disabled; any existing rule starts in the "löschen"
				// state. LnkAddFormatregelLinkClicked toggles between these same states by
				// comparing the exact link texts.
				if (string.IsNullOrEmpty(this.Controller.BeschreibungNewEditData.Formatregel))
				{
                    this.lnkAddFormatregel.Text = "Formatregel anlegen";
					this.lnkAddFormatregel.DefaultImageType = DefaultImageType.Add;
					this.lnkAddFormatregel.UseDefaultImageContent = true;
					this.txtFormatregel.Enabled = false;
					this.btnShowFelder.Enabled = false;
				}
				else
				{
					this.lnkAddFormatregel.Text = "Formatregel löschen";
					this.lnkAddFormatregel.DefaultImageType = DefaultImageType.Delete;
					this.lnkAddFormatregel.UseDefaultImageContent = true;
					this.txtFormatregel.Enabled = true;
					this.btnShowFelder.Enabled = true;
				}

				// The title check that follows reads txtBeschreibung.Text, which only holds the
				// bound BetreffExt after this call, so the order of these two steps matters.
				this.SetDataBindings();
				if (string.IsNullOrEmpty(this.txtBeschreibung.Text))
				{
					this.windowSmartPartInfo.Title = "Beschreibung anlegen";
				}
				else
				{
					this.windowSmartPartInfo.Title = "Beschreibung bearbeiten";
				}
				// Tells the host that the smart part info changed, so it re-reads the window title
				// that was just chosen.
				this.FireRefreshSmartPartInfo();
			}
		}

		/// <summary>
		/// Gets the smart part info.
		/// </summary>
		/// <param name="smartPartInfoType">Type of the smart part info.</param>
		/// <returns>
		/// <see cref="ISmartPartInfo"/> Instance
		/// </returns>
		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			// Delegates to infoProvider, which holds windowSmartPartInfo, so callers receive the
			// dialog settings and the title set in OnLoad.
			return infoProvider.GetSmartPartInfo(smartPartInfoType);
		}

		/// <summary>
		/// Raised through FireRefreshSmartPartInfo whenever the window title has changed.
		/// </summary>
		public event EventHandler RefreshSmartPartInfo;

		/// <summary>
		/// Binds the area, document type, sender, recipient and text fields once. Folder and
		/// register are bound later by the cascade handlers, and the check boxes are bound
		/// conditionally so that a null status can be shown as indeterminate.
		/// </summary>
		private void SetDataBindings()
		{
			// OnPropertyChanged writes each selection back to the data object immediately, so the
			// controller sees changes before the dialog is validated or closed.
			this.cmbBereich.DataBindings.Add(new Binding("SelectedValue", this.bindingSourceBeschreibung, "ArpBereichId", true, DataSourceUpdateMode.OnPropertyChanged));
			this.cmbPeDokuart.DataBindings.Add(new Binding("SelectedValue", this.bindingSourceBeschreibung, "PeDokuartNr", true, DataSourceUpdateMode.OnPropertyChanged));
			this.cmbAbsender.DataBindings.Add(new Binding("SelectedValue", this.bindingSourceBeschreibung, "PeAbsenderBez", true, DataSourceUpdateMode.OnPropertyChanged));
			this.cmbEmpfaenger.DataBindings.Add(new Binding("SelectedValue", this.bindingSourceBeschreibung, "PaEmpfaengerBez", true, DataSourceUpdateMode.OnPropertyChanged));
			this.txtErgaenzung.DataBindings.Add(new Binding("Text", this.bindingSourceBeschreibung, "WiBez", true, DataSourceUpdateMode.OnPropertyChanged));
			this.txtFormatregel.DataBindings.Add(new Binding("Text", this.bindingSourceBeschreibung, "Formatregel", true, DataSourceUpdateMode.OnPropertyChanged));
			this.cmbPaDokuart.DataBindings.Add(new Binding("SelectedValue", this.bindingSourceBeschreibung, "PaDokuartNr", true, DataSourceUpdateMode.OnPropertyChanged));
			// This binding uses the default update mode, so BetreffExt is updated only when the
			// text box is validated, not on each keystroke.
			this.txtBeschreibung.DataBindings.Add(new Binding("Text", this.bindingSourceBeschreibung, "BetreffExt", true));
						
			this.cmbAbsender.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
			this.cmbAbsender.SetSearchColumns("AbsEmpfBez", "AbsEmpfNr");

			this.cmbEmpfaenger.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
			this.cmbEmpfaenger.SetSearchColumns("AbsEmpfBez", "AbsEmpfNr");

			// An existing record with a null BetreffExt gets a read-only description and
			// three-state check boxes so that null values can be shown. Every other record gets an
			// editable description with a highlight background and two-state boxes.
			if (!this.Controller.BeschreibungNewEditData.IsNew && this.Controller.BeschreibungNewEditData.BetreffExt == null)
			{
				this.txtBeschreibung.Enabled = false;
				this.chkPaVorbelegen.ThreeState = true;
				this.chkPeVorbelegen.ThreeState = true;
				this.chkHandakte.ThreeState = true;
			}
			else
			{
				this.txtBeschreibung.SetProperty("BackColor", Color.FromArgb(251, 250, 208));
				this.chkPaVorbelegen.ThreeState = false;
				this.chkPeVorbelegen.ThreeState = false;
				this.chkHandakte.ThreeState = false;
			}

			// A null PeStatus on an existing record is shown as Indeterminate before the binding
			// is attached. The DataBindings count check keeps a second call from adding a
			// duplicate binding.
			if ((this.Controller.BeschreibungNewEditData.PeStatus == null) && (this.Controller.BeschreibungNewEditData.IsNew == false))
			{
				this.chkPeVorbelegen.CheckState = CheckState.Indeterminate;
			}
			if (this.chkPeVorbelegen.DataBindings.Count == 0)
			{
				this.chkPeVorbelegen.DataBindings.Add(new Binding("Checked", this.bindingSourceBeschreibung, "PeStatus", true, DataSourceUpdateMode.OnPropertyChanged));
			}

			if ((this.Controller.BeschreibungNewEditData.PaStatus == null) && (this.Controller.BeschreibungNewEditData.IsNew == false))
			{
				this.chkPaVorbelegen.CheckState = CheckState.Indeterminate;
			}
			if (this.chkPaVorbelegen.DataBindings.Count == 0)
			{
				this.chkPaVorbelegen.DataBindings.Add(new Binding("Checked", this.bindingSourceBeschreibung, "PaStatus", true, DataSourceUpdateMode.OnPropertyChanged));
			}

			// A null HandakteCheck on an existing record leaves the box indeterminate and unbound;
			// ChkHandakteCheckedChanged adds the binding on the user's first change.
			if ((this.Controller.BeschreibungNewEditData.HandakteCheck == null) && (this.Controller.BeschreibungNewEditData.IsNew == false))
			{
				this.chkHandakte.CheckState = CheckState.Indeterminate;
			}
			else
			{
				if (this.chkHandakte.DataBindings.Count == 0)
				{
					// The handler is detached while the binding is added, so the initial value
					// pushed by the binding does not run ChkHandakteCheckedChanged, which would
					// turn ThreeState off.
					this.chkHandakte.CheckedChanged -= ChkHandakteCheckedChanged;
					this.chkHandakte.DataBindings.Add(new Binding("Checked", this.bindingSourceBeschreibung, "HandakteCheck", true, DataSourceUpdateMode.OnPropertyChanged));
					this.chkHandakte.CheckedChanged += ChkHandakteCheckedChanged;
				}
			}
		}

		/// <summary>
		/// Called when the folder selection changes. It stores the folder name and loads the
		/// selected folder's registers into cmbRegister, keeping the stored register when the
		/// folder is unchanged and resetting it otherwise.
		/// </summary>
		private void CmbOrdnerSelectedValueChanged(object sender, EventArgs e)
		{
			IList<IArpOrdner> arpOrdner = this.cmbOrdner.DataSource as IList<IArpOrdner>;
			// The binding stores only ArpOrdnerId, so the visible name is copied into ArpOrdnerBez
			// by hand.
			this.Controller.BeschreibungNewEditData.ArpOrdnerBez = this.cmbOrdner.Text;
			
			// An empty folder text empties and disables the register combo; the data object's
			// register fields are left untouched here.
			if (string.IsNullOrEmpty(this.cmbOrdner.Text))
			{
				this.cmbRegister.DataSource = null;
				this.cmbRegister.Enabled = false;
			}

			if (arpOrdner != null)
			{
				// The selection equals the stored ArpOrdnerId when the saved folder is restored or
				// reselected, so the existing ArpRegisterId is kept. For example, a stored id of 7
				// and a SelectedValue of 7 take this branch.
				if (this.cmbOrdner.SelectedValue != null && (this.Controller.BeschreibungNewEditData.ArpOrdnerId.ToString() == this.cmbOrdner.SelectedValue.ToString()))
				{
					foreach (IArpOrdner item in arpOrdner)
					{
						if (this.cmbOrdner.SelectedValue != null && item != null && (item.Id.ToString(CultureInfo.InvariantCulture) == this.cmbOrdner.SelectedValue.ToString()))
						{
							if (item.Register != null)
							{
								// A null is inserted only when the first entry is not already
								// null, so repeated selections add the empty row once. An empty
								// register list gets no null entry.
								if (item.Register.Count > 0 && item.Register[0] != null)
								{
									item.Register.Insert(0, null);
								}
								this.cmbRegister.Enabled = true;
								this.cmbRegister.DataSource = item.Register;
								this.cmbRegister.DisplayMember = "Name";
								this.cmbRegister.ValueMember = "ID";

                                this.cmbRegister.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                                this.cmbRegister.SetSearchColumns("Name");

                                this.GridPresentation.FormatGridCombo(this.cmbRegister);
								if (this.cmbRegister.DataBindings.Count == 0)
								{
									this.cmbRegister.DataBindings.Add(new Binding("SelectedValue", this.bindingSourceBeschreibung, "ArpRegisterId", true, DataSourceUpdateMode.OnPropertyChanged));
								}
								// Parses SelectedValue back into ArpOrdnerId; this assumes the
								// value's string form is an integer.
								this.Controller.BeschreibungNewEditData.ArpOrdnerId = int.Parse(this.cmbOrdner.SelectedValue.ToString());
							}
						}
					}
				}
				else
				{
					// A different folder was chosen, so the previous register cannot belong to it.
					foreach (IArpOrdner item in arpOrdner)
					{
						if (this.cmbOrdner.SelectedValue != null && item != null && (item.Id.ToString(CultureInfo.InvariantCulture) == this.cmbOrdner.SelectedValue.ToString()))
						{
							if (item.Register != null)
							{
								if (item.Register.Count > 0 && item.Register[0] != null)
								{
									item.Register.Insert(0, null);
								}
								// Resets the register name and id to 0 before the new list is
								// bound, so the old register id is not carried over to the new
								// folder.
								this.Controller.BeschreibungNewEditData.ArpRegisterBez = null;
								this.Controller.BeschreibungNewEditData.ArpRegisterId = 0;
								this.cmbRegister.Enabled = true;
								// Clearing the binding first makes the count check below true, so
								// the binding is rebuilt against the new data source.
								this.cmbRegister.DataBindings.Clear();
								this.cmbRegister.DataSource = item.Register;
								this.cmbRegister.DisplayMember = "Name";
								this.cmbRegister.ValueMember = "ID";

                                this.cmbRegister.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                                this.cmbRegister.SetSearchColumns("Name");

                                this.GridPresentation.FormatGridCombo(this.cmbRegister);
								if (this.cmbRegister.DataBindings.Count == 0)
								{
									this.cmbRegister.DataBindings.Add(new Binding("SelectedValue", this.bindingSourceBeschreibung, "ArpRegisterId", true, DataSourceUpdateMode.OnPropertyChanged));
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Called when the area selection changes. It copies the area name and loads the chosen
		/// area's folders into cmbOrdner, or clears the whole cascade when nothing is chosen.
		/// </summary>
		private void CmbBereichSelectedValueChanged(object sender, EventArgs e)
		{
			IList<IArpBereich> arpBereich = this.cmbBereich.DataSource as IList<IArpBereich>;
			this.Controller.BeschreibungNewEditData.ArpBereichBez = this.cmbBereich.Text;
			
			// An empty text or the "<Keine Angabe>" text resets area, folder and register to null
			// names and id 0, and disables the two lower combos.
			if (string.IsNullOrEmpty(this.cmbBereich.Text) || this.cmbBereich.Text == "<Keine Angabe>")
			{
				this.Controller.BeschreibungNewEditData.ArpBereichBez = null;
				this.Controller.BeschreibungNewEditData.ArpBereichId = 0;
				this.cmbOrdner.DataBindings.Clear();
				this.cmbOrdner.DataSource = null;
				this.cmbOrdner.Enabled = false;

				this.Controller.BeschreibungNewEditData.ArpOrdnerBez = null;
				this.Controller.BeschreibungNewEditData.ArpOrdnerId = 0;
				this.cmbRegister.DataBindings.Clear();
				this.cmbRegister.DataSource = null;
				this.cmbRegister.Enabled = false;

				this.Controller.BeschreibungNewEditData.ArpRegisterBez = null;
				this.Controller.BeschreibungNewEditData.ArpRegisterId = 0;
			}
			
			// Searches the area list for the entry whose Id matches SelectedValue as an invariant
			// string and loads its folder list, with a single leading null added in the same way
			// as for registers.
			if (arpBereich != null)
			{
				foreach (IArpBereich item in arpBereich)
				{
					if (this.cmbBereich.SelectedValue != null && item != null && (item.Id.ToString(CultureInfo.InvariantCulture) == this.cmbBereich.SelectedValue.ToString()))
					{
						if (item.Ordner != null)
						{
							if (item.Ordner.Count > 0 && item.Ordner[0] != null)
							{
								item.Ordner.Insert(0, null);
							}
							this.cmbOrdner.Enabled = true;
							this.cmbOrdner.DataSource = item.Ordner;
							this.cmbOrdner.DisplayMember = "Name";
							this.cmbOrdner.ValueMember = "ID";

                            this.cmbOrdner.SearchColumnsOption = SearchColumnsOption.DisplayMemberAndValueMember;
                            this.cmbOrdner.SetSearchColumns("Name");

                            this.GridPresentation.FormatGridCombo(this.cmbOrdner);
							// The folder binding is added only once; later area changes reuse it
							// with the new data source.
							if (this.cmbOrdner.DataBindings.Count == 0)
							{
								this.cmbOrdner.DataBindings.Add(new Binding("SelectedValue", this.bindingSourceBeschreibung, "ArpOrdnerId", true, DataSourceUpdateMode.OnPropertyChanged));
							}
						}
					}
				}
			}
		}

		private void CmbRegisterSelectedValueChanged(object sender, EventArgs e)
		{
			// Register, incoming and outgoing document type bindings store only an id or number,
			// so each of these handlers copies the visible text into the matching name field.
			this.Controller.BeschreibungNewEditData.ArpRegisterBez = this.cmbRegister.Text;
		}

		private void CmbPeDokuartSelectedValueChanged(object sender, EventArgs e)
		{
			this.Controller.BeschreibungNewEditData.PeDokuartBez = this.cmbPeDokuart.Text;
		}

		private void CmbPaDokuartSelectedValueChanged(object sender, EventArgs e)
		{
			this.Controller.BeschreibungNewEditData.PaDokuartBez = this.cmbPaDokuart.Text;
		}

		private void CmbFormatregelSelectedValueChanged(object sender, EventArgs e)
		{
			string item = cmbFormatregel.SelectedItem as string;
			// A null means no string item is selected, which leaves the text box unchanged. A
			// chosen rule replaces the whole text, and the Formatregel binding then writes it
			// back.
			if (item != null)
			{
				this.txtFormatregel.Text = item;
			}
		}

		private void TxtFormatregelDragEnter(object sender, DragEventArgs e)
		{
			// Accepts every drag as a copy, whatever its data format.
			e.Effect = DragDropEffects.Copy;
		}

		private void TxtFormatregelDragDrop(object sender, DragEventArgs e)
		{
			// Appends the dropped text followed by "+": dropping "B" into "A+" gives "A+B+". Data
			// with no text form yields null, which turns into an empty string in the
			// concatenation, so only "+" is appended.
			this.txtFormatregel.Text = this.txtFormatregel.Text.Insert(this.txtFormatregel.Text.Length, e.Data.GetData(DataFormats.Text) + "+");
		}

		private void BtnShowFelderClick(object sender, EventArgs e)
		{
			IList<Field> feldList = this.Controller.Fields;
			// Disabled while the field list window is open, so only one window exists at a time.
			// VerschlagwortungskniggerFelderlisteClosing re-enables it.
			this.btnShowFelder.Enabled = false;
			this.verschlagwortungskniggerFelderliste = new VerschlagwortungskniggerFelderliste(feldList, this.Controller.WorkItem, this.txtFormatregel);
			this.verschlagwortungskniggerFelderliste.Closing += this.VerschlagwortungskniggerFelderlisteClosing;
			// Opens the window modeless with this view as owner and hands it txtFormatregel.
			this.verschlagwortungskniggerFelderliste.Show(this);
		}

		private void VerschlagwortungskniggerFelderlisteClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            btnShowFelder.Enabled = true;
		}

		private void LnkAddFormatregelLinkClicked(object sender, EventArgs e)
		{
            // The current state is read from the link text, which must match the strings set in
            // OnLoad exactly.
            if (this.lnkAddFormatregel.Text == "Formatregel anlegen")
			{
				this.lnkAddFormatregel.Text = "Formatregel löschen";
				this.lnkAddFormatregel.DefaultImageType = DefaultImageType.Delete;
				this.lnkAddFormatregel.UseDefaultImageContent = true;
				this.txtFormatregel.Enabled = true;
				this.btnShowFelder.Enabled = true;
			}
			else
			{
                this.lnkAddFormatregel.Text = "Formatregel anlegen";
				this.lnkAddFormatregel.DefaultImageType = DefaultImageType.Add;
				this.lnkAddFormatregel.UseDefaultImageContent = true;
				this.txtFormatregel.Enabled = false;
				this.btnShowFelder.Enabled = false;
				// Deleting empties the text box, and the OnPropertyChanged binding then clears
				// Formatregel on the data object.
				this.txtFormatregel.Text = string.Empty;
			}
		}

		private void ChkHandakteCheckedChanged(object sender, EventArgs e)
		{
			// The first user change ends the indeterminate state for good and, if SetDataBindings
			// skipped it, attaches the HandakteCheck binding.
			this.chkHandakte.ThreeState = false;
			if (this.chkHandakte.DataBindings.Count == 0)
			{
				this.chkHandakte.DataBindings.Add(new Binding("Checked", this.bindingSourceBeschreibung, "HandakteCheck", true, DataSourceUpdateMode.OnPropertyChanged));
			}
		}

		/// <summary>
		/// Copies the delegate to a local first, so a handler removed between the null check and
		/// the call cannot cause a null invocation.
		/// </summary>
		private void FireRefreshSmartPartInfo()
		{
			EventHandler handler = this.RefreshSmartPartInfo;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Runs after the incoming box changes and keeps both boxes from ending up checked. Its
		/// rules run in order, each seeing the states left by the previous rule.
		/// </summary>
		private void ChkPeVorbelegenCheckStateChanged(object sender, EventArgs e)
		{
			//Hardcodierung der Vorbelegungszustände
			if ((this.chkPeVorbelegen.CheckState == CheckState.Checked) && (this.chkPaVorbelegen.CheckState == CheckState.Checked))
			{
				// Both handlers are detached while the states are set, so the changes made here do
				// not re-enter either handler.
				this.chkPeVorbelegen.CheckStateChanged -= ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged -= ChkPaVorbelegenCheckStateChanged;

				this.chkPaVorbelegen.CheckState = CheckState.Unchecked;

				this.chkPeVorbelegen.CheckStateChanged += ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged += ChkPaVorbelegenCheckStateChanged;
			}

			// With incoming checked and outgoing indeterminate, both become indeterminate.
			if ((this.chkPeVorbelegen.CheckState == CheckState.Checked) && (this.chkPaVorbelegen.CheckState == CheckState.Indeterminate))
			{
				this.chkPeVorbelegen.CheckStateChanged -= ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged -= ChkPaVorbelegenCheckStateChanged;

				this.chkPaVorbelegen.CheckState = CheckState.Indeterminate;
				this.chkPeVorbelegen.CheckState = CheckState.Indeterminate;

				this.chkPeVorbelegen.CheckStateChanged += ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged += ChkPaVorbelegenCheckStateChanged;
			}

			// Clicking a three-state box moves it from Indeterminate to Unchecked, so when both
			// start indeterminate, one click on incoming reaches this rule and leaves incoming
			// checked and outgoing unchecked.
			if (this.chkPeVorbelegen.CheckState == CheckState.Unchecked && (this.chkPaVorbelegen.CheckState == CheckState.Indeterminate))
			{
				this.chkPeVorbelegen.CheckStateChanged -= ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged -= ChkPaVorbelegenCheckStateChanged;

				this.chkPeVorbelegen.CheckState = CheckState.Checked;
				this.chkPaVorbelegen.CheckState = CheckState.Unchecked;

				this.chkPeVorbelegen.CheckStateChanged += ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged += ChkPaVorbelegenCheckStateChanged;
			}
		}

		/// <summary>
		/// Mirror of the incoming handler for the outgoing box. If both are indeterminate, the
		/// outgoing box is set to indeterminate again.
		/// </summary>
		private void ChkPaVorbelegenCheckStateChanged(object sender, EventArgs e)
		{
			//Hardcodierung der Vorbelegungszustände
			if ((this.chkPeVorbelegen.CheckState == CheckState.Indeterminate) && (this.chkPaVorbelegen.CheckState == CheckState.Indeterminate))
			{
				this.chkPeVorbelegen.CheckStateChanged -= ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged -= ChkPaVorbelegenCheckStateChanged;

				this.chkPaVorbelegen.CheckState = CheckState.Indeterminate;

				this.chkPeVorbelegen.CheckStateChanged += ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged += ChkPaVorbelegenCheckStateChanged;
			}

			// Outgoing checked while incoming is indeterminate puts both into Indeterminate.
			if ((this.chkPeVorbelegen.CheckState == CheckState.Indeterminate) && (this.chkPaVorbelegen.CheckState == CheckState.Checked))
			{
				this.chkPeVorbelegen.CheckStateChanged -= ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged -= ChkPaVorbelegenCheckStateChanged;

				this.chkPeVorbelegen.CheckState = CheckState.Indeterminate;
				this.chkPaVorbelegen.CheckState = CheckState.Indeterminate;

				this.chkPeVorbelegen.CheckStateChanged += ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged += ChkPaVorbelegenCheckStateChanged;
			}

			// When incoming is indeterminate and outgoing has just been unchecked, outgoing
			// becomes checked and incoming unchecked. The next rule then does not apply, because
			// incoming is unchecked.
			if ((this.chkPeVorbelegen.CheckState == CheckState.Indeterminate) && (this.chkPaVorbelegen.CheckState == CheckState.Unchecked))
			{
				this.chkPeVorbelegen.CheckStateChanged -= ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged -= ChkPaVorbelegenCheckStateChanged;

				this.chkPaVorbelegen.CheckState = CheckState.Checked;
				this.chkPeVorbelegen.CheckState = CheckState.Unchecked;

				this.chkPeVorbelegen.CheckStateChanged += ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged += ChkPaVorbelegenCheckStateChanged;
			}

			// If both are checked, the box just changed here wins: outgoing stays checked and
			// incoming is unchecked.
			if ((this.chkPeVorbelegen.CheckState == CheckState.Checked) && (this.chkPaVorbelegen.CheckState == CheckState.Checked))
			{
				this.chkPeVorbelegen.CheckStateChanged -= ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged -= ChkPaVorbelegenCheckStateChanged;

				this.chkPaVorbelegen.CheckState = CheckState.Checked;
				this.chkPeVorbelegen.CheckState = CheckState.Unchecked;

				this.chkPeVorbelegen.CheckStateChanged += ChkPeVorbelegenCheckStateChanged;
				this.chkPaVorbelegen.CheckStateChanged += ChkPaVorbelegenCheckStateChanged;
			}
		}

        /// <summary>
        /// Opens the help link for this view only when the help file exists in the program
        /// directory; otherwise a message is shown instead.
        /// </summary>
        private void HelpButtonClick(object sender, EventArgs e)
        {
            // The path is built by appending a fixed relative path to PeldeRelProgramDir, so
            // that value must not end with a backslash, or the path gets a doubled separator.
            if (File.Exists(this.Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir + @"\KonfigTool\DMSKONFIG.chm"))
            {
                IHelpManager hmgr = this.Controller.WorkItem.Services.Get<IHelpManager>();

                // A missing help manager or help link silently does nothing, even though the help
                // file exists.
                if (hmgr != null)
                {
                    // Help-Link laden :
                    IHelpLink hl = hmgr.GetHelpLink("HelpLink.PeldeRel.Configuration.VerschlagwortungskniggeNewEditView");

                    if (hl != null)
                    {
                        // ObjectInfo festlegen :
                        HelpObjectInfo hoi = new HelpObjectInfo(this.Controller.WorkItem);

                        // Hilfelink ausfuehren (z. B. Hilfe oeffnen, Url im Browser aufrufen, etc. ) :
                        hmgr.HelpProvider.ExecuteHelpLink(hoi, hl);
                    }
                }
            }
            else
            {
                // Shows the message registered under this code through the message manager when
                // the help file is absent.
                this.Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
            }
        }
	}
}
