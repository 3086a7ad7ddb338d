/*
 * Shows the installation scenario page and keeps two entries in the controller's settings
 * collection in step with it: the scenario number under "Installszenario" and the scheme string
 * under "TORDEREL DMS-Modell.Scheme". On load it reads the stored scenario from the data manager
 * and the scheme from the settings. It then checks the matching radio button and add-on boxes
 * while their event handlers are detached, and reattaches them afterwards. From then on, every
 * change to an option or check box runs a handler that shows or enables the add-ons, writes the
 * scheme and calls SetInstallationsSzenario. That method maps the current controls to a scenario
 * number from 1 to 8, which is held in the shared field installationszenario.
 */
namespace PeldeRel.Configuration.Presentation.Allgemein
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using PeldeRel.Configuration.Interface.Business;
    using PeldeRel.Configuration.Interface.Services;
    using Torderel.Framework.PresentationModel.SmartParts;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.Windows.Controls;

    /// <summary>
    /// Liest das DMS-Installationsszenario aus und läd zugehörige Daten in Gui.
    /// Berechnet bei Änderungen das Installszenario
    /// </summary>
    [SmartPart("PeldeRel.Configuration.Presentation.SzenariokonfigurationView")]
    public class SzenariokonfigurationView : SettingsViewBase
    {
        /// <summary>
        /// Instanzvariable zur Übergabe des Installszenarios
        /// </summary>
        private int installationszenario;

        /// <summary>
        /// Instanzvariable: Service der zur Umgebung alle nötigen Daten liefert
        /// </summary>
        private readonly IInstalledEnvironmentManager environmentManager;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SzenariokonfigurationView"/> Klasse.
        /// </summary>
        /// <param name="environmentManager">
        /// The environment Manager.
        /// </param>
        public SzenariokonfigurationView([ServiceDependency] IInstalledEnvironmentManager environmentManager)
        {

            // Builds the controls and wires every CheckedChanged handler, so the handlers are live
            // before OnLoad runs.
            this.InitializeComponent();
            // The injected manager may be null; OnLoad checks for that before it adjusts add-on
            // visibility.
            this.environmentManager = environmentManager;

        }

        /// <summary>
        /// Handling of Szenario Configuration
        /// </summary>
        /// <param name="e">
        /// The Event that is fired.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Without an environment manager, both add-on boxes keep the visibility the designer
            // gave them.
            if (this.environmentManager != null)
            {
                if (this.environmentManager.IsTaxOfficeArea())
                {
                    this.chkRp.Visible = false;
                }

                // The e-mail archiving box is shown only when the archiving client or server is
                // installed, so a user cannot pick an add-on that is absent.
                if (this.IsEmaInstalled())
                {
                    this.chkEma.Visible = true;
                }
                else
                {
                    this.chkEma.Visible = false;
                }
            }

            // The service lookup may yield null. The scenario field then keeps its default 0, and
            // the setting below is stored with Value and OriginalValue "0".
            var dmsdataMger = this.Controller.WorkItem.Services.Get<IDmsDataManger>();
            if (dmsdataMger != null)
            {
                this.installationszenario = dmsdataMger.GetInstallSzenario();
            }

            // This entry is the one SetInstallationsSzenario later updates through the
            // "Installszenario" key. Value and OriginalValue start equal, so the loaded state
            // counts as unchanged.
            IDmsSetting dmssetting = new DmsSetting
                                         {
                                             Key = "Installszenario",
                                             Value = this.installationszenario.ToString(),
                                             OriginalValue = this.installationszenario.ToString(),
                                             IniFile = 1
                                         };

            // Registers the scenario entry in the controller's collection under the same key that
            // SetInstallationsSzenario indexes at its end.
            this.Controller.DmsSettingsCollection.Add("Installszenario", dmssetting);

            const string section = "TORDEREL DMS-Modell";
            // The scheme is needed only for scenarios 3 and 4, where the number alone cannot tell
            // the lawyer option from the two interdisciplinary options.
            string scheme = this.Controller.ReadSetting(section, "Scheme", 1);

            // The handlers are detached so that the programmatic Checked changes below don't run
            // them. Otherwise each handler would overwrite the scheme Value, reset the add-on
            // boxes and recompute the scenario while the stored state is still being restored.
            this.optStB.CheckedChanged -= this.OptStBCheckedChanged;
            this.optRA.CheckedChanged -= this.OptRaCheckedChanged;
            this.optcomfort.CheckedChanged -= this.OptcomfortCheckedChanged;
            this.optclassic.CheckedChanged -= this.OptclassicCheckedChanged;
            this.optUnternehmen.CheckedChanged -= this.OptUnternehmenCheckedChanged;
            this.optBerufsorganisationen.CheckedChanged -= this.OptBerufsorganisationenCheckedChanged;
            this.optPublicSector.CheckedChanged -= this.OptPublicSectorCheckedChanged;
            this.chkRp.CheckedChanged -= this.ChkRpCheckedChanged;
            this.chkEma.CheckedChanged -= this.ChkEmaCheckedChanged;

            if (dmsdataMger != null)
            {
                // The number is read again and OriginalValue is refreshed from it, so the
                // setting's original value matches what the switch restores.
                this.installationszenario = dmsdataMger.GetInstallSzenario();
                dmssetting.OriginalValue = this.installationszenario.ToString();

                // Each case checks one option and sets the add-on boxes. It writes the same scheme
                // to both OriginalValue and Value of the scheme entry, so the restored scheme does
                // not count as a change. A number outside 1 to 8 checks no option and leaves the
                // scheme entry as it was.
                switch (this.installationszenario)
                    {
                        // Scenario 1 pairs the tax advisor option with e-mail archiving. The
                        // invoice-checking box is cleared and disabled.
                        case 1:  // Steuerberater mit E-Mail-Archivierung
                            this.optStB.Checked = true;
                            this.chkEma.Checked = true;
                            this.chkRp.Checked = false;
                            this.chkRp.Enabled = false;
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "01_STB";
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "01_STB";
                            break;
                        case 2:  // Steuerberater ohne E-Mail-Archivierung
                            this.chkEma.Checked = false;
                            this.chkRp.Checked = false;
                            this.optStB.Checked = true;
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "01_STB";
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "01_STB";
                            break;
                        // Scenarios 3 and 4 share three options and differ only in the e-mail box.
                        // The scheme read above decides which option is checked; for example,
                        // scheme "03_STB_RA_MIT_PROGVERB" with scenario 3 checks optcomfort and
                        // the e-mail box.
                        case 3:      // Rechtsanwalt / interdisziplinäre Kanzlei mit E-Mail-Archivierung
                            this.chkEma.Checked = true;
                            this.chkRp.Checked = false;
                            this.chkRp.Enabled = false;
                            // The three scheme tests are separate ifs. At most one of them can
                            // match, because each compares against a different literal.
                            if (scheme == "02_RA")
                            {
                                this.optRA.Checked = true;
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "02_RA";
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "02_RA";
                            }

                            if (scheme == "03_STB_RA_MIT_PROGVERB")
                            {
                                this.optcomfort.Checked = true;
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "03_STB_RA_MIT_PROGVERB";
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "03_STB_RA_MIT_PROGVERB";
                            }

                            if (scheme == "04_STB_RA_OHNE_PROGVERB")
                            {
                                this.optclassic.Checked = true;
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "04_STB_RA_OHNE_PROGVERB";
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "04_STB_RA_OHNE_PROGVERB";
                            }

                            break;
                        // Same option choice as scenario 3, but with the e-mail box cleared. The
                        // invoice-checking box is not disabled here.
                        case 4:      // Rechtsanwalt / interdisziplinäre Kanzlei ohne E-Mail-Archivierung
                            this.chkEma.Checked = false;
                            this.chkRp.Checked = false;

                            if (scheme == "02_RA")
                            {
                                this.optRA.Checked = true;
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "02_RA";
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "02_RA";
                            }

                            if (scheme == "03_STB_RA_MIT_PROGVERB")
                            {
                                this.optcomfort.Checked = true;
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "03_STB_RA_MIT_PROGVERB";
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "03_STB_RA_MIT_PROGVERB";
                            }

                            if (scheme == "04_STB_RA_OHNE_PROGVERB")
                            {
                                this.optclassic.Checked = true;
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "04_STB_RA_OHNE_PROGVERB";
                                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "04_STB_RA_OHNE_PROGVERB";
                            }

                            break;

                        // Scenarios 5 and 8 both restore the company option with scheme "05_Unt".
                        // Only the invoice-checking box tells them apart: checked for 5, cleared
                        // for 8.
                        case 5: // Unternehmensmarkt-RP
                            this.chkEma.Enabled = false;
                            this.chkEma.Checked = false;
                            this.chkRp.Checked = true;
                            this.optUnternehmen.Checked = true;
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "05_Unt";
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "05_Unt";
                            break;

                        case 6: // Berufsorganisation
                            this.optBerufsorganisationen.Checked = true;
                            this.chkEma.Enabled = false;
                            this.chkEma.Checked = false;
                            this.chkRp.Checked = false;
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "06_BO";
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "06_BO";
                            break;

                        // Public sector keeps invoice checking on and locked, mirroring what
                        // OptPublicSectorCheckedChanged sets.
                        case 7: // Public Sector
                            this.optPublicSector.Checked = true;
                            this.chkEma.Enabled = false;
                            this.chkEma.Checked = false;
                            this.chkRp.Checked = true;
                            this.chkRp.Enabled = false;
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "07_Pub";
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "07_Pub";
                            break;

                        case 8: // Unternehmensmarkt
                            this.optUnternehmen.Checked = true;
                            this.chkEma.Enabled = false;
                            this.chkEma.Checked = false;
                            this.chkRp.Checked = false;
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].OriginalValue = "05_Unt";
                            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "05_Unt";
                            break;
                    }
            }

            // The add-on group is shown when at least one add-on box is visible or the company
            // option is checked. For example, in the tax office area without archiving and with
            // the tax advisor restored, both boxes are hidden and the group is hidden too.
            if (this.chkEma.Visible || this.chkRp.Visible || this.optUnternehmen.Checked)
            {
                this.extendedGroupBoxZusatzkomponenten.Visible = true;
                if (this.optUnternehmen.Checked)
                {
                    this.chkRp.Visible = true;
                }
            }
            else
            {
                this.extendedGroupBoxZusatzkomponenten.Visible = false;
            }

            this.optStB.CheckedChanged += this.OptStBCheckedChanged;
            this.optRA.CheckedChanged += this.OptRaCheckedChanged;
            this.optcomfort.CheckedChanged += this.OptcomfortCheckedChanged;
            this.optclassic.CheckedChanged += this.OptclassicCheckedChanged;
            this.optBerufsorganisationen.CheckedChanged += this.OptBerufsorganisationenCheckedChanged;
            this.optPublicSector.CheckedChanged += this.OptPublicSectorCheckedChanged;
            this.optUnternehmen.CheckedChanged += this.OptUnternehmenCheckedChanged;
            this.chkRp.CheckedChanged += this.ChkRpCheckedChanged;
            this.chkEma.CheckedChanged += this.ChkEmaCheckedChanged;
        }


        /// <summary>
        /// Prüft, ob die E-Mail-Archivierung (Client oder Server) installiert ist
        /// </summary>
        private bool IsEmaInstalled()
        {
            // Either the archiving client or the archiving server is enough to count as installed.
            if (this.environmentManager != null && (this.environmentManager.IsEmaClientInstalled() || this.environmentManager.IsEmaServerInstalled()))
            {
                return true;
            }

            return false;
        }

        #region Ereignisse


        /// <summary>
        /// Öffentliches Sektor wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        /// Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void OptPublicSectorCheckedChanged(object sender, EventArgs e)
        {
            // The handler runs for both checking and unchecking, so the Checked test limits the
            // work to the newly selected button.
            if (this.optPublicSector.Checked)
            {
                this.extendedGroupBoxZusatzkomponenten.Visible = true;
                // Invoice checking is forced on but hidden and locked, and e-mail archiving is
                // forced off and locked. SetInstallationsSzenario therefore reaches the branch
                // that yields 7.
                this.chkRp.Visible = false;
                this.chkRp.Enabled = false;
                // Changing these Checked values can fire the check box handlers, which recompute
                // the scenario midway. The explicit call at the end settles the final number even
                // when no box changed.
                this.chkRp.Checked = true;
                this.chkEma.Enabled = false;
                this.chkEma.Checked = false;
                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "07_Pub";
                this.SetInstallationsSzenario();
            }
        }

        /// <summary>
        /// Unternehmensmarkt wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        /// Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void OptUnternehmenCheckedChanged(object sender, EventArgs e)
        {
            if (this.optUnternehmen.Checked)
            {
                // The company option is the only one that leaves invoice checking visible and
                // enabled. It is preset to checked, giving scenario 5; if the user then clears it,
                // ChkRpCheckedChanged recomputes the scenario to 8.
                this.extendedGroupBoxZusatzkomponenten.Visible = true;
                this.chkRp.Visible = true;
                this.chkRp.Enabled = true;
                this.chkRp.Checked = true;
                // E-mail archiving is cleared because, with the e-mail box checked,
                // SetInstallationsSzenario assigns no number for the company option.
                this.chkEma.Enabled = false;
                this.chkEma.Checked = false;
                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "05_Unt";
                this.SetInstallationsSzenario();
            }
        }

        /// <summary>
        /// Berufsorganisation wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        ///Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void OptBerufsorganisationenCheckedChanged(object sender, EventArgs e)
        {
            if (this.optBerufsorganisationen.Checked)
            {

                // Both add-ons end up off and locked, so the scenario resolves to 6 whatever the
                // boxes held before.
                this.extendedGroupBoxZusatzkomponenten.Visible = true;
                this.chkRp.Visible = false;
                this.chkRp.Enabled = false;
                this.chkRp.Checked = false;
                this.chkEma.Enabled = false;
                this.chkEma.Checked = false;
                this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "06_BO";
                this.SetInstallationsSzenario();
            }
        }

        /// <summary>
        /// Steuerberater wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        /// Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void OptStBCheckedChanged(object sender, EventArgs e)
        {
            // There is no Checked test, so this also runs when the tax advisor option is
            // unchecked. The handler of the newly checked option then writes its own scheme and
            // scenario.
            this.chkRp.Enabled = false;
            // Invoice checking is hidden and disabled but its check mark is kept. This does not
            // affect the result, because the tax advisor path in SetInstallationsSzenario ignores
            // that box.
            this.chkRp.Visible = false;

            // The e-mail box is enabled only when archiving is installed. Its check mark is kept,
            // so the scenario becomes 1 if it is checked and 2 if not.
            if (this.IsEmaInstalled())
            {
                this.chkEma.Enabled = true;
                this.extendedGroupBoxZusatzkomponenten.Visible = true;
            }
            else
            {
                this.extendedGroupBoxZusatzkomponenten.Visible = false;
            }

            // Only Value is written, so the scheme counts as changed against the OriginalValue
            // restored on load.
            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "01_STB";
            // For example, with archiving installed and the e-mail box checked, this yields
            // scenario 1 and the scheme "01_STB".
            this.SetInstallationsSzenario();
        }

        /// <summary>
        /// Rechtsanwalt wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        /// Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void OptRaCheckedChanged(object sender, EventArgs e)
        {
            // Unlike the tax advisor handler, this one clears invoice checking and leaves its
            // visibility as it was.
            this.chkRp.Enabled = false;
            this.chkRp.Checked = false;

            if (this.IsEmaInstalled())
            {
                this.chkEma.Enabled = true;
                // Choosing this option resets e-mail archiving to off, so the scenario starts at 4
                // until the user ticks the box, which changes it to 3.
                this.chkEma.Checked = false;
                this.extendedGroupBoxZusatzkomponenten.Visible = true;
            }
            else
            {
                this.extendedGroupBoxZusatzkomponenten.Visible = false;
            }

            // The lawyer, comfort and classic handlers differ only in the scheme string they
            // write. They all lead to scenario 3 or 4.
            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "02_RA";
            this.SetInstallationsSzenario();
        }

        /// <summary>
        /// Comfort wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        /// Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void OptcomfortCheckedChanged(object sender, EventArgs e)
        {
            // Same steps as OptRaCheckedChanged, with the scheme for an interdisciplinary firm
            // with a program link.
            this.chkRp.Enabled = false;
            this.chkRp.Checked = false;

            if (this.IsEmaInstalled())
            {
                this.chkEma.Enabled = true;
                // The e-mail box is cleared on selection, so the result is 4 until the user checks
                // it, which gives 3.
                this.chkEma.Checked = false;
                this.extendedGroupBoxZusatzkomponenten.Visible = true;
            }
            else
            {
                this.extendedGroupBoxZusatzkomponenten.Visible = false;
            }

            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "03_STB_RA_MIT_PROGVERB";
            this.SetInstallationsSzenario();
        }

        /// <summary>
        /// Classic wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        /// Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void OptclassicCheckedChanged(object sender, EventArgs e)
        {
            // Same steps as OptRaCheckedChanged, with the scheme for an interdisciplinary firm
            // without a program link.
            this.chkRp.Enabled = false;
            this.chkRp.Checked = false;

            if (this.IsEmaInstalled())
            {
                this.chkEma.Enabled = true;
                this.chkEma.Checked = false;
                this.extendedGroupBoxZusatzkomponenten.Visible = true;
            }
            else
            {
                this.extendedGroupBoxZusatzkomponenten.Visible = false;
            }
            
            // Written before the recomputation so that scheme and scenario are updated together
            // for this option.
            this.Controller.DmsSettingsCollection["TORDEREL DMS-Modell.Scheme"].Value = "04_STB_RA_OHNE_PROGVERB";
            this.SetInstallationsSzenario();
        }

        /// <summary>
        /// Installationsszenario setzen
        /// </summary>
        private void SetInstallationsSzenario()
        {
            // Reads only the current control states. At most one radio button in the group is
            // checked, so at most one assignment below takes effect. If none matches, the field
            // keeps its previous value.
            if (this.chkEma.Checked)
            {
                // With the e-mail box checked, only the first four options have a number: tax
                // advisor gives 1, and the three lawyer or interdisciplinary options give 3. The
                // company, professional body and public sector handlers clear this box first so
                // they reach the other branch.
                if (this.optStB.Checked)
                {
                    this.installationszenario = 1;
                }

                if (this.optRA.Checked)
                {
                    this.installationszenario = 3;
                }

                if (this.optcomfort.Checked)
                {
                    this.installationszenario = 3;
                }

                if (this.optclassic.Checked)
                {
                    this.installationszenario = 3;
                }
            }
            else
            {
                // Without e-mail archiving, tax advisor gives 2 and the three lawyer or
                // interdisciplinary options give 4.
                if (this.optStB.Checked)
                {
                    this.installationszenario = 2;
                }

                if (this.optRA.Checked)
                {
                    this.installationszenario = 4;
                }

                if (this.optcomfort.Checked)
                {
                    this.installationszenario = 4;
                }

                if (this.optclassic.Checked)
                {
                    this.installationszenario = 4;
                }

                // The company option is the only one where the invoice-checking box changes the
                // number: checked gives 5, cleared gives 8.
                if (this.optUnternehmen.Checked)
                {
                    if (this.chkRp.Checked)
                    {
                        this.installationszenario = 5;
                    }
                    else
                    {
                        this.installationszenario = 8;
                    }
                }

                if (this.optBerufsorganisationen.Checked)
                {
                    this.installationszenario = 6;
                }

                if (this.optPublicSector.Checked)
                {
                    this.installationszenario = 7;
                }
            }

            // The number is stored as a string in the entry registered during OnLoad. For example,
            // scenario 4 becomes Value "4".
            this.Controller.DmsSettingsCollection["Installszenario"].Value = this.installationszenario.ToString();
        }

        /// <summary>
        /// E-Mail-Archivierung wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        /// Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void ChkEmaCheckedChanged(object sender, EventArgs e)
        {
            // Toggling e-mail archiving switches between 1 and 2, or between 3 and 4, for the
            // option currently checked.
            this.SetInstallationsSzenario();
        }

        /// <summary>
        /// Rechnungsprüfungsmodell wurde ausgewählt
        /// </summary>
        /// <param name="sender">
        /// Sender des Ereignisses
        /// </param>
        /// <param name="e">
        /// Argumente des Ereignisses
        /// </param>
        private void ChkRpCheckedChanged(object sender, EventArgs e)
        {
            // Toggling invoice checking changes the result only for the company option, switching
            // between 5 and 8.
            this.SetInstallationsSzenario();
        }

        #endregion

        #region System-Erstell-Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Beschriftung mit Hinweistext
        /// </summary>
        private ExtendedLabel extendedLabel1;

        /// <summary>
        /// Wichtigste Oberflächen-Wrapper
        /// </summary>
        private TableLayoutPanel tableLayoutPanelMain;

        /// <summary>
        /// Wrapper 1 für Szenarien-Optionen
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Rahmen für Konfigurations-Optionen
        /// </summary>
        private ExtendedGroupBox extendedGroupBoxKonfiguration;

        /// <summary>
        /// Wrapper 2 für Szenarien-Optionen
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// Option Steuerberater
        /// </summary>
        private RadioButton optStB;

        /// <summary>
        /// Option Rechtsanwalt
        /// </summary>
        private RadioButton optRA;

        /// <summary>
        /// Option interdisziplinäre Kanzlei Anwt mit Prog-Verb ..
        /// </summary>
        private RadioButton optcomfort;

        /// <summary>
        /// Option interdisziplinäre Kanzlei Anwt ohne Prog-Verb ..
        /// </summary>
        private RadioButton optclassic;

        /// <summary>
        /// Option Unternehmensmarkt
        /// </summary>
        private RadioButton optUnternehmen;

        /// <summary>
        /// Option Berufsorganisation
        /// </summary>
        private RadioButton optBerufsorganisationen;

        /// <summary>
        /// Option Public Sector
        /// </summary>
        private RadioButton optPublicSector;

        /// <summary>
        /// Rahmen für Zusatzkomponenten-Optionen
        /// </summary>
        private ExtendedGroupBox extendedGroupBoxZusatzkomponenten;

        /// <summary>
        /// Wrapper 1 für Zusatzkomponenten-Optionen
        /// </summary>
        private TableLayoutPanel tableLayoutPanel3;

        /// <summary>
        /// Checkbox für E-Mail-Archivierung
        /// </summary>
        private ExtendedCheckBox chkEma;

        /// <summary>
        /// Checkbox für Rechnungsprüfungsmodell
        /// </summary>
        private ExtendedCheckBox chkRp;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, and only when it
            // exists. The child controls are disposed by the base call below.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.extendedLabel1 = new Torderel.Framework.Windows.Controls.ExtendedLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.extendedGroupBoxZusatzkomponenten = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.chkEma = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.chkRp = new Torderel.Framework.Windows.Controls.ExtendedCheckBox();
            this.extendedGroupBoxKonfiguration = new Torderel.Framework.Windows.Controls.ExtendedGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.optStB = new System.Windows.Forms.RadioButton();
            this.optRA = new System.Windows.Forms.RadioButton();
            this.optcomfort = new System.Windows.Forms.RadioButton();
            this.optclassic = new System.Windows.Forms.RadioButton();
            this.optUnternehmen = new System.Windows.Forms.RadioButton();
            this.optBerufsorganisationen = new System.Windows.Forms.RadioButton();
            this.optPublicSector = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.extendedGroupBoxZusatzkomponenten.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.extendedGroupBoxKonfiguration.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.extendedLabel1, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.TabIndex = 2;
            // 
            // extendedLabel1
            // 
            this.extendedLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(227)))), ((int)(((byte)(226)))));
            this.extendedLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.extendedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.extendedLabel1.Location = new System.Drawing.Point(0, 0);
            this.extendedLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.extendedLabel1.Name = "extendedLabel1";
            this.extendedLabel1.Size = new System.Drawing.Size(658, 40);
            this.extendedLabel1.TabIndex = 0;
            this.extendedLabel1.Text = "  Hier können Sie die Szenarien einstellen.";
            this.extendedLabel1.VerticalAlign = Torderel.Framework.Windows.Controls.VerticalAlignment.Center;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Controls.Add(this.extendedGroupBoxZusatzkomponenten, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.extendedGroupBoxKonfiguration, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 50);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(658, 493);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // extendedGroupBoxZusatzkomponenten
            // 
            this.extendedGroupBoxZusatzkomponenten.Controls.Add(this.tableLayoutPanel3);
            this.extendedGroupBoxZusatzkomponenten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedGroupBoxZusatzkomponenten.Location = new System.Drawing.Point(10, 260);
            this.extendedGroupBoxZusatzkomponenten.Margin = new System.Windows.Forms.Padding(0);
            this.extendedGroupBoxZusatzkomponenten.Name = "extendedGroupBoxZusatzkomponenten";
            this.extendedGroupBoxZusatzkomponenten.Size = new System.Drawing.Size(638, 235);
            this.extendedGroupBoxZusatzkomponenten.TabIndex = 1;
            this.extendedGroupBoxZusatzkomponenten.Text = "Bitte wählen Sie Ihre eingesetzten Zusatzkomponenten";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.chkEma, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.chkRp, 0, 3);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 14);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(638, 221);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // chkEma
            // 
            this.chkEma.AutoSize = true;
            this.chkEma.Location = new System.Drawing.Point(3, 13);
            this.chkEma.Name = "chkEma";
            this.chkEma.Size = new System.Drawing.Size(117, 17);
            this.chkEma.TabIndex = 0;
            this.chkEma.Text = "E-Mail-Archivierung";
            this.chkEma.UseVisualStyleBackColor = true;
            this.chkEma.CheckedChanged += new System.EventHandler(this.ChkEmaCheckedChanged);
            // 
            // chkRp
            // 
            this.chkRp.AutoSize = true;
            this.chkRp.Location = new System.Drawing.Point(3, 46);
            this.chkRp.Name = "chkRp";
            this.chkRp.Size = new System.Drawing.Size(152, 17);
            this.chkRp.TabIndex = 1;
            this.chkRp.Text = "Rechnungsprüfungsmodell";
            this.chkRp.UseVisualStyleBackColor = true;
            this.chkRp.CheckedChanged += new System.EventHandler(this.ChkRpCheckedChanged);
            // 
            // extendedGroupBoxKonfiguration
            // 
            this.extendedGroupBoxKonfiguration.Controls.Add(this.tableLayoutPanel2);
            this.extendedGroupBoxKonfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extendedGroupBoxKonfiguration.Location = new System.Drawing.Point(10, 0);
            this.extendedGroupBoxKonfiguration.Margin = new System.Windows.Forms.Padding(0);
            this.extendedGroupBoxKonfiguration.Name = "extendedGroupBoxKonfiguration";
            this.extendedGroupBoxKonfiguration.Size = new System.Drawing.Size(638, 260);
            this.extendedGroupBoxKonfiguration.TabIndex = 0;
            this.extendedGroupBoxKonfiguration.Text = "Bitte wählen Sie Ihre Konfiguration";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.optStB, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.optRA, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.optcomfort, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.optclassic, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.optUnternehmen, 0, 9);
            this.tableLayoutPanel2.Controls.Add(this.optBerufsorganisationen, 0, 11);
            this.tableLayoutPanel2.Controls.Add(this.optPublicSector, 0, 13);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 14);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 15;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(638, 246);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // optStB
            // 
            this.optStB.AutoSize = true;
            this.optStB.Location = new System.Drawing.Point(3, 13);
            this.optStB.Name = "optStB";
            this.optStB.Size = new System.Drawing.Size(89, 17);
            this.optStB.TabIndex = 0;
            this.optStB.TabStop = true;
            this.optStB.Text = "Steuerberater";
            this.optStB.UseVisualStyleBackColor = true;
            this.optStB.CheckedChanged += new System.EventHandler(this.OptStBCheckedChanged);
            // 
            // optRA
            // 
            this.optRA.AutoSize = true;
            this.optRA.Location = new System.Drawing.Point(3, 46);
            this.optRA.Name = "optRA";
            this.optRA.Size = new System.Drawing.Size(90, 17);
            this.optRA.TabIndex = 1;
            this.optRA.TabStop = true;
            this.optRA.Text = "Rechtsanwalt";
            this.optRA.UseVisualStyleBackColor = true;
            this.optRA.CheckedChanged += new System.EventHandler(this.OptRaCheckedChanged);
            // 
            // optcomfort
            // 
            this.optcomfort.AutoSize = true;
            this.optcomfort.Location = new System.Drawing.Point(3, 79);
            this.optcomfort.Name = "optcomfort";
            this.optcomfort.Size = new System.Drawing.Size(395, 17);
            this.optcomfort.TabIndex = 2;
            this.optcomfort.TabStop = true;
            this.optcomfort.Text = "Interdisziplinäre Kanzlei: Anwalt mit Programmverbindung zur Eigenorganisation";
            this.optcomfort.UseVisualStyleBackColor = true;
            this.optcomfort.CheckedChanged += new System.EventHandler(this.OptcomfortCheckedChanged);
            // 
            // optclassic
            // 
            this.optclassic.AutoSize = true;
            this.optclassic.Location = new System.Drawing.Point(3, 112);
            this.optclassic.Name = "optclassic";
            this.optclassic.Size = new System.Drawing.Size(406, 17);
            this.optclassic.TabIndex = 3;
            this.optclassic.TabStop = true;
            this.optclassic.Text = "Interdisziplinäre Kanzlei: Anwalt ohne Programmverbindung zur Eigenorganisation";
            this.optclassic.UseVisualStyleBackColor = true;
            this.optclassic.CheckedChanged += new System.EventHandler(this.OptclassicCheckedChanged);
            // 
            // optUnternehmen
            // 
            this.optUnternehmen.AutoSize = true;
            this.optUnternehmen.Location = new System.Drawing.Point(3, 145);
            this.optUnternehmen.Name = "optUnternehmen";
            this.optUnternehmen.Size = new System.Drawing.Size(120, 17);
            this.optUnternehmen.TabIndex = 4;
            this.optUnternehmen.TabStop = true;
            this.optUnternehmen.Text = "Unternehmensmarkt";
            this.optUnternehmen.UseVisualStyleBackColor = true;
            this.optUnternehmen.CheckedChanged += new System.EventHandler(this.OptUnternehmenCheckedChanged);
            // 
            // optBerufsorganisationen
            // 
            this.optBerufsorganisationen.AutoSize = true;
            this.optBerufsorganisationen.Location = new System.Drawing.Point(3, 178);
            this.optBerufsorganisationen.Name = "optBerufsorganisationen";
            this.optBerufsorganisationen.Size = new System.Drawing.Size(124, 17);
            this.optBerufsorganisationen.TabIndex = 5;
            this.optBerufsorganisationen.TabStop = true;
            this.optBerufsorganisationen.Text = "Berufsorganisationen";
            this.optBerufsorganisationen.UseVisualStyleBackColor = true;
            this.optBerufsorganisationen.CheckedChanged += new System.EventHandler(this.OptBerufsorganisationenCheckedChanged);
            // 
            // optPublicSector
            // 
            this.optPublicSector.AutoSize = true;
            this.optPublicSector.Location = new System.Drawing.Point(3, 211);
            this.optPublicSector.Name = "optPublicSector";
            this.optPublicSector.Size = new System.Drawing.Size(88, 17);
            this.optPublicSector.TabIndex = 6;
            this.optPublicSector.TabStop = true;
            this.optPublicSector.Text = "Public Sector";
            this.optPublicSector.UseVisualStyleBackColor = true;
            this.optPublicSector.CheckedChanged += new System.EventHandler(this.OptPublicSectorCheckedChanged);
            // 
            // SzenariokonfigurationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(242)))), ((int)(((byte)(239)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "SzenariokonfigurationView";
            this.Size = new System.Drawing.Size(658, 543);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.extendedGroupBoxZusatzkomponenten.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.extendedGroupBoxKonfiguration.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
