/*
 * The company mask's jobs beyond filing, as the tray uses them: a tray document with an e-invoice
 * result (the tray stand-in reads it from the file beside the document) preselects the company its
 * buyer names and the business partner the booking assistant assigned to its seller (the booking
 * assistant is an installed component); the view's "Suchen" browses the master-data system for a
 * partner of the company and takes the chosen one into the DMS database. Companies, partners and the
 * booking assistant's assignment are rows of the DMS database that the test writes (rolled back),
 * the master-data system's records a file of the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Xunit;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    public class CompanyMaskInvoiceAndBrowsingTests
    {
        private readonly Workplace workplace = DocTray.Start();
        private readonly DeckWorkspace mask = new DeckWorkspace();

        /// <summary>
        /// The static constructor runs once before the first test of this class. The booking
        /// assistant section in this ini file, named by the environment variable, marks that
        /// component as installed. The variable belongs to the process, so it stays set afterwards.
        /// </summary>
        static CompanyMaskInvoiceAndBrowsingTests()
        {
            string components = Path.Combine(DocTray.Folder, "InstalledComponents.ini");
            File.WriteAllText(components, "[Buchungsassistent]\n");
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_COMPONENTS", components);
        }

        [Fact]
        public void ShowIndex_OfAnEInvoice_PreselectsTheCompanyOfItsBuyerAndThePartnerAssignedToItsSeller()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string taxNumber = "22/" + DocTray.Unique(3) + "/" + DocTray.Unique(5);
                string vatId = "DE" + DocTray.Unique(9);
                // A second company without a tax number is added first, so the preselection has to
                // pick the company by its tax number.
                CompanyMaskTests.AddCompany(rows, null);
                string company = CompanyMaskTests.AddCompany(rows, taxNumber);
                // The booking assistant's assignment links the seller's VAT id, with no tax
                // number, to account 70100 of the buyer's company.
                DocTray.Sql(rows, "INSERT INTO N_BA_KONTIERUNG (BA_MANDANT_NR, BA_STEUERNR, BA_USTID, BA_KONTO, SYSINDEXSTATE) VALUES (@company, NULL, @vatId, '70100', 0)",
                    "@company", company, "@vatId", vatId);
                string file = DocTray.NewFile("Rechnung.pdf");
                // The buyer's tax number is written with spaces around each slash, unlike the
                // stored "22/…/…", yet the test expects that company to be found.
                File.WriteAllText(file + ".korb.xml", "<Dokument><ERechnung Nummer=\"RE-4711\" Datum=\"2024-03-15\" Betrag=\"1190.00\">"
                    + "<Verkaeufer UStIdNr=\"" + vatId + "\" /><Kaeufer Steuernummer=\"" + taxNumber.Replace("/", " / ") + "\" /></ERechnung></Dokument>");
                var document = new TrayDocument(file);
                // The sidecar must be read into the tray document before ShowIndex so that the
                // e-invoice result is present.
                ERechnungSidecar.Read(document);
                var provider = CompanyMaskTests.ShowMask(workplace, mask, new MessageList());

                provider.ShowIndex(document);

                ICompanyMaskPresentation presentation = CompanyMaskTests.Presentation(provider);
                Assert.Equal(company, presentation.SelectedCompany);
                Assert.Equal("2", presentation.SelectedBusinessPartner);
                Assert.Equal("K", presentation.SelectedBusinessPartnerType);
            }
        }

        [Fact]
        public void Browse_TakesThePartnerChosenInTheMasterDataSystemIntoTheDmsAndSelectsIt()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string company = CompanyMaskTests.AddCompany(rows, null), partner = "7" + DocTray.Unique(4);
                // The company number is padded with zeros to 32 digits to form the Guid (for
                // example "1234" becomes 28 zeros then 1234). The closing tag in this string ends
                // each BusinessPartner element.
                string records = "<Company Guid='" + new Guid(company.PadLeft(32, '0')) + "' /></BusinessPartner>";
                // Two partners of the company are written; the test picks only its own, which has
                // a random number.
                File.WriteAllText(Path.Combine(DocTray.Folder, "MasterData.xml"), "<MasterData><BusinessPartner Number='10100' Name='Kunde Ostwind KG' Type='D' Guid='" + Guid.NewGuid() + "'>" + records
                    + "<BusinessPartner Number='" + partner + "' Name='Lieferant Nordsee AG' Type='K' Guid='" + Guid.NewGuid() + "'>" + records + "</MasterData>");
                Environment.SetEnvironmentVariable("TORDEREL_MASTERDATA", Path.Combine(DocTray.Folder, "MasterData.xml"));
                var provider = CompanyMaskTests.ShowMask(workplace, mask, new MessageList());
                ((Form)workplace.RootWorkItem.Workspaces.Get("ShellWorkspace")).Show();
                provider.ShowIndex(new TrayDocument(DocTray.NewFile("Brief.pdf")));
                ICompanyMaskPresentation presentation = CompanyMaskTests.Presentation(provider);
                presentation.SelectedCompany = company;
                // choose starts as null so the lambda can refer to itself and unsubscribe.
                EventHandler choose = null;
                // The window that the click opens is handled from Application.Idle. Idle turns
                // pass until a visible window titled "Geschäftspartner" exists. The handler then
                // removes itself so it acts only once, selects the row whose first cell is the
                // test's partner and presses the accept button.
                Application.Idle += choose = (sender, e) =>
                {
                    Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "Geschäftspartner" && form.Visible);
                    if (window == null)
                        return;
                    Application.Idle -= choose;
                    var list = (DataGridView)window.Controls.Find("Liste", true).Single();
                    list.CurrentCell = list.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells[0].Value == partner).Cells[0];
                    window.AcceptButton.PerformClick();
                };

                ((Button)mask.Controls.Find("SelectBusinessPartnerByBrowsing", true).Single()).PerformClick();

                // The selected id is looked up in the presentation's partner list, which shows
                // that the chosen partner was taken into the DMS list with its number, name and
                // type.
                IDmsBaseField selected = presentation.BusinessPartners.Single(entry => entry.ID == presentation.SelectedBusinessPartner);
                Assert.Equal(new[] { partner, "Lieferant Nordsee AG", "K" }, new[] { selected.Number, selected.Description, presentation.SelectedBusinessPartnerType });
            }
        }
    }
}
