/*
 * The index mask of the companies (CompanyMaskProvider with its presentation and view), as the
 * tray uses it: the tray asks for the plug-in's company mask, shows it with its message list,
 * shows the index data of the selected tray document and files it into I_ARCHIV. The company and
 * its business partners are rows of the DMS database that the test writes (rolled back). A paper
 * invoice is filed through the accounting view: without the invoice number (mandatory in the
 * accounting part of the mask configuration) it is refused, with the number, amount, date and cost
 * center typed into the view it is filed with them. The invoice approval's step can be checked by a
 * user of the step's group (ARCHIV) alone, in the archive user's groups.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own workplace, mask
    /// workspace and message list. The helpers below share these fields: Type searches the mask
    /// workspace for controls, and the assertions read the message list.
    /// </summary>
    public class CompanyMaskTests
    {
        /// <summary>
        /// DocTray.Start joins the plug-in into a new workplace. It also answers the workplace's
        /// messages with No, so no test stops at a question window.
        /// </summary>
        private readonly Workplace workplace = DocTray.Start();
        /// <summary>
        /// This is the workspace the provider puts its view into. Type finds the mask's fields by
        /// name only among this workspace's nested controls.
        /// </summary>
        private readonly DeckWorkspace mask = new DeckWorkspace();
        /// <summary>
        /// The provider writes its refusals here. A test reads an empty list as "filed without
        /// complaint" and a non-empty one as "refused with a reason".
        /// </summary>
        private readonly MessageList messages = new MessageList();

        private ISingleSelectIndexMaskProvider ShowMask()
        {
            // Passes this instance's fields to the static overload, which CompanyMaskTests'
            // sibling helpers can also call with fields of their own.
            return ShowMask(workplace, mask, messages);
        }

        /// <summary>The plug-in's company mask, shown in the mask workspace with the message list.</summary>
        internal static ISingleSelectIndexMaskProvider ShowMask(Workplace workplace, DeckWorkspace mask, MessageList messages)
        {
            // Adds the shell under the key "ShellWorkspace", which ShowInvoice later reads back,
            // and shows the mask workspace inside it.
            DocTray.Shell(workplace).Show(mask);
            // The work-item manager finds the provider under the full type name of
            // CompanyMaskProvider. The cast to the tray's single-select contract is how the tray
            // itself sees it.
            var provider = (ISingleSelectIndexMaskProvider)workplace.RootWorkItem.Services.Get<IWorkItemManager>(true).GetWorkItem(workplace.RootWorkItem, typeof(CompanyMaskProvider).FullName);
            // Default behaviour data. Passing the message list here is what routes the mask's
            // validation messages into the list the tests check.
            provider.ShowIndexMask(mask, messages, new IndexMaskBehaviorData());
            return provider;
        }

        internal static ICompanyMaskPresentation Presentation(ISingleSelectIndexMaskProvider provider)
        {
            // The presentation is not exposed by the provider contract. It is taken from the work
            // item's State under this key, so the provider has to be a WorkItem or the cast
            // throws.
            return (ICompanyMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
        }

        /// <summary>A company with the tax number (a number without leading zero, as the transfer takes it; its Guid: its digits), a debtor 10100 (id 1) and a creditor 70100 (id 2); gives its number.</summary>
        internal static string AddCompany(IConnectionHandler rows, string taxNumber = null)
        {
            // A "3" followed by 7 unique digits gives an 8-digit number that can't start with
            // zero. For example, "3" + "4120995" gives "34120995".
            string number = "3" + DocTray.Unique(7);
            // The Guid is the number left-padded with zeros to 32 hex digits, so "34120995"
            // becomes 00000000-0000-0000-0000-000034120995. A null tax number is written as DBNull
            // by DocTray.Sql. SYSROWID marks the row as a test row.
            DocTray.Sql(rows, "INSERT INTO N_MANDANT (MANDANT_ID, MANDANT_NR, MANDANT_BEZ, MANDANT_GUID, MANDANT_STEUER, SYSINDEXSTATE, SYSROWID) VALUES (@id, @number, 'Nordhandel GmbH', @guid, @tax, 0, @row)",
                "@id", "MD" + number, "@number", number, "@guid", new Guid(number.PadLeft(32, '0')).ToString(), "@tax", taxNumber, "@row", "DOCTRAYTEST" + number);
            // Both partners are tied to the company by DEBKRED_MANDANTNR. Satzart D is the debtor
            // (id 1) and K the creditor (id 2); the partner tests rely on these types.
            DocTray.Sql(rows, "INSERT INTO N_DEBKRED (DEBKRED_ID, DEBKRED_NR, DEBKRED_BEZ, DEBKRED_MANDANTNR, DEBKRED_SATZART, SYSINDEXSTATE) VALUES (1, '10100', 'Kunde Ostwind KG', @number, 'D', 0), (2, '70100', 'Lieferant Papierwerk AG', @number, 'K', 0)",
                "@number", number);
            // The presentation takes this number as SelectedCompany, so callers pass it straight
            // in.
            return number;
        }

        private static IDictionary<string, string> Archived(ITrayDocument document)
        {
            // The filed row is found by the document's Guid in UNIQUE_DOK_ID, the link between the
            // tray document and its archive entry.
            using (ICursor cursor = DmsServiceProvider.GetService<ISaperionApplication>().SelectQuery("I_ARCHIV", "UNIQUE_DOK_ID = '" + document.Guid + "'"))
            {
                // If the document was never filed, the test fails here, before any field
                // comparison.
                Assert.True(cursor.First());
                using (IDocument archived = cursor.Document)
                {
                    // ToDictionary runs inside both using blocks, so every property is read before
                    // the document and cursor are disposed.
                    return new[] { "MANDANT_NR", "MANDANT_BEZ", "DEBKRED_NR", "DEBKRED_BEZ", "DEBKRED_CHECK", "BETREFF", "ERSTELLER_BEZ", "BEMERKUNG", "RE_NR", "RE_UMSATZ", "RE_DATUM", "KOST1_NR", "P1_CHECK", "P1_BEZ" }
                        .ToDictionary(field => field, field => archived.GetProperty(field));
                }
            }
        }

        [Fact]
        public void Archive_FilesTheSelectedDocumentIntoTheArchiveTableWithTheCompanyAndBusinessPartner()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string company = AddCompany(rows);
                var provider = ShowMask();
                var document = new TrayDocument(DocTray.NewFile("Rechnung.pdf"));
                provider.ShowIndex(document);
                ICompanyMaskPresentation presentation = Presentation(provider);
                presentation.SelectedCompany = company;
                // Partner "2" is the creditor 70100, so the filed row must carry 70100, its name
                // and check "K".
                presentation.SelectedBusinessPartner = "2";
                presentation.Topic = "Rechnung 4711";

                // Archive returns the documents it filed. A refused document is left out of the
                // list rather than raising.
                IList<ITrayDocument> archived = provider.Archive(new List<ITrayDocument> { document });

                Assert.Same(document, archived.Single());
                IDictionary<string, string> values = Archived(document);
                Assert.Equal(company, values["MANDANT_NR"]);
                Assert.Equal("Nordhandel GmbH", values["MANDANT_BEZ"]);
                Assert.Equal("70100", values["DEBKRED_NR"]);
                Assert.Equal("Lieferant Papierwerk AG", values["DEBKRED_BEZ"]);
                Assert.Equal("K", values["DEBKRED_CHECK"]);
                Assert.Equal("Rechnung 4711", values["BETREFF"]);
                // The creator's name comes from the full name DocTray gives the machine's user in
                // the archive settings, not from the mask.
                Assert.Equal("Kim Korb", values["ERSTELLER_BEZ"]);
                // No area is chosen here, so the accounting part's mandatory invoice number
                // doesn't apply, and nothing is reported.
                Assert.Empty(messages.Messages);
            }
        }

        [Fact]
        public void BusinessPartners_FollowThePartnersTypeAndAnotherTypeClearsPartnerAndType()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string company = AddCompany(rows);
                var provider = ShowMask();
                provider.ShowIndex(new TrayDocument(DocTray.NewFile("Brief.pdf")));
                ICompanyMaskPresentation presentation = Presentation(provider);
                presentation.SelectedCompany = company;

                // The list begins with a null entry for "no partner", followed by the company's
                // partners in id order.
                Assert.Equal(new[] { null, "1", "2" }, presentation.BusinessPartners.Select(partner => partner.ID));
                presentation.SelectedBusinessPartner = "1";
                // Choosing partner 1 sets the type to that partner's satzart "D" and narrows the
                // list to debtors.
                Assert.Equal("D", presentation.SelectedBusinessPartnerType);
                Assert.Equal(new[] { null, "1" }, presentation.BusinessPartners.Select(partner => partner.ID));

                // Switching to "K", a type partner 1 doesn't have, clears both partner and type
                // instead of keeping "K", and the full list returns.
                presentation.SelectedBusinessPartnerType = "K";

                Assert.Null(presentation.SelectedBusinessPartner);
                Assert.Null(presentation.SelectedBusinessPartnerType);
                Assert.Equal(new[] { null, "1", "2" }, presentation.BusinessPartners.Select(partner => partner.ID));
            }
        }

        [Fact]
        public void Archive_OfSeveralCompaniesNoneIsPreselected_AndWithoutOneTheMandatoryFieldRefusesIt()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                // With two companies written there is no single one to preselect, so
                // SelectedCompany stays null.
                AddCompany(rows);
                AddCompany(rows);
                var provider = ShowMask();
                var document = new TrayDocument(DocTray.NewFile("Ohne.pdf"));
                provider.ShowIndex(document);

                // With no company the mandatory field refuses the document: nothing is filed and a
                // message explains why.
                IList<ITrayDocument> archived = provider.Archive(new List<ITrayDocument> { document });

                Assert.Null(Presentation(provider).SelectedCompany);
                Assert.Empty(archived);
                Assert.NotEmpty(messages.Messages);
            }
        }

        /// <summary>Types the value into the mask's field of that name, as the user leaving the field.</summary>
        private void Type(string field, string value)
        {
            // The search is recursive. Single throws if the name is missing or occurs twice, so
            // field names must be unique across the mask's nested views.
            Control control = mask.Controls.Find(field, true).Single();
            // A combo box takes the value member, not the shown text. For example, "4000" selects
            // the cost center by its number and the approver by its id.
            if (control is ComboBox)
                ((ComboBox)control).SelectedValue = value;
            else if (control is CheckBox)
                ((CheckBox)control).Checked = bool.Parse(value);
            else
                control.Text = value;
            // Setting a control's property may not reach the data source until validation.
            // WriteValue pushes each binding now, so the presentation holds the value before
            // Archive reads it.
            foreach (Binding binding in control.DataBindings)
                binding.WriteValue();
        }

        /// <summary>The area Rechnungswesen, which shows the accounting view; gives its id.</summary>
        private static string AddAccountingArea(IConnectionHandler rows)
        {
            // A "9" followed by 5 unique digits, such as 903182, always fits an int and can't
            // start with zero.
            int area = int.Parse("9" + DocTray.Unique(5));
            DocTray.Sql(rows, "INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSINDEXSTATE, SYSROWID) VALUES (@id, 'Rechnungswesen', 'Rechnungswesen', 0, @row)",
                "@id", area, "@row", "DOCTRAYTEST" + area);
            // Returned as a string because the presentation's SelectedBereich takes a string.
            return area.ToString();
        }

        /// <summary>Shows the mask in its window with a new invoice, the company and the area chosen; gives the invoice.</summary>
        private TrayDocument ShowInvoice(ISingleSelectIndexMaskProvider provider, string company, string area)
        {
            ((Form)workplace.RootWorkItem.Workspaces.Get("ShellWorkspace")).Show();
            var document = new TrayDocument(DocTray.NewFile("Rechnung.pdf"));
            provider.ShowIndex(document);
            Presentation(provider).SelectedCompany = company;
            // Choosing the accounting area brings in the accounting view whose fields Type fills
            // next. This is why the company is set first.
            Presentation(provider).SelectedBereich = area;
            return document;
        }

        [Fact]
        public void Archive_OfAnInvoiceTypedIntoTheAccountingView_FilesItsNumberAmountDateAndCostCenter_AndWithoutTheNumberNothing()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string company = AddCompany(rows);
                string area = AddAccountingArea(rows);
                // The cost center is tied to the company by KOST_MANDANTNR, so the view offers
                // "4000" once this company is selected.
                DocTray.Sql(rows, "INSERT INTO N_KOST1 (KOST_ID, KOST_NR, KOST_LANGBEZ, KOST_MANDANTNR, SYSINDEXSTATE) VALUES (1, '4000', 'Verwaltung', @company, 0)", "@company", company);
                var provider = ShowMask();
                TrayDocument document = ShowInvoice(provider, company, area);
                // Everything but the invoice number is filled, so the first attempt can fail only
                // on that field.
                Type("InvoiceAmount", "238");
                Type("InvoiceDate", "2024-03-15");
                Type("SelectedCostCenter", "4000");

                // The refusal leaves the document unfiled, and the message names the missing field
                // InvoiceNumber.
                Assert.Empty(provider.Archive(new List<ITrayDocument> { document }));
                Assert.Contains(messages.Messages.Cast<Torderel.Framework.Messages.IMessageObject>(), message => message.Text.Contains("InvoiceNumber"));

                // Only the number is added. The values typed earlier stay in the presentation, and
                // the same document then files.
                Type("InvoiceNumber", "RE-4711");
                Assert.Same(document, provider.Archive(new List<ITrayDocument> { document }).Single());
                IDictionary<string, string> values = Archived(document);
                // The typed amount 238 is filed as "238,00", with two decimals and a comma
                // separator. The date is expected in the running culture's short date form.
                Assert.Equal(new[] { "RE-4711", "238,00", new DateTime(2024, 3, 15).ToShortDateString(), "4000" },
                             new[] { "RE_NR", "RE_UMSATZ", "RE_DATUM", "KOST1_NR" }.Select(field => values[field]));
            }
        }

        [Fact]
        public void InvoiceDate_IsRestoredAsStored_WhereTheMonthIsWrittenFirst()
        {
            // The culture is switched for this thread only and put back in finally. Later tests on
            // this thread, which run one at a time, then keep the original culture.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // In en-US the month comes first. Stored day-first text would not read back as the
            // same date, for example where the day is above 12.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                using (IConnectionHandler rows = DocTray.Rows(workplace))
                {
                    string company = AddCompany(rows);
                    string area = AddAccountingArea(rows);
                    ShowInvoice(ShowMask(), company, area);
                    Type("InvoiceDate", "2024-03-15");
                    // The accounting extender is reached as the data source of the InvoiceDate
                    // field's first binding, the object Type wrote into.
                    var accounting = (Interface.Presentation.IAccountingExtender)mask.Controls.Find("InvoiceDate", true).Single().DataBindings[0].DataSource;
                    // StoreIndexData turns the index data into strings. RestoreIndexData has to
                    // parse them back under the same culture.
                    IDictionary<string, string> stored = accounting.StoreIndexData();

                    // Clearing the date first proves the value comes from the restored strings and
                    // not from what was left in place.
                    accounting.InvoiceDate = null;
                    accounting.RestoreIndexData(stored);

                    Assert.Equal(new DateTime(2024, 3, 15), accounting.InvoiceDate);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ZugferdAmount_IsRestoredAsStored_WhereACommaSeparatesTheDecimals()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes a comma before the decimals, so the amount must round-trip through text
            // that uses the comma.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var provider = ShowMask();
                provider.ShowIndex(new TrayDocument(DocTray.NewFile("Rechnung.pdf")));
                // The concrete presentation class is needed, because GetIndexDataAsDictionary is
                // not part of the presentation's interface.
                var presentation = (Company.CompanyMaskPresentation)Presentation(provider);
                presentation.ZugferdInvoiceAmount = 1190.5m;
                Dictionary<string, string> stored = presentation.GetIndexDataAsDictionary(presentation.StoreIndexData());

                // Cleared so the assertion can only pass if RestoreIndexData parses the stored
                // amount back to the same decimal.
                presentation.ZugferdInvoiceAmount = null;
                presentation.RestoreIndexData(stored);

                Assert.Equal(1190.5m, presentation.ZugferdInvoiceAmount);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void InvoiceApproval_AUserOfTheStepsGroupChecksTheStep_WhichFilesTheCheckAndTheApprover_AndOutsideTheGroupItIsNotCheckable()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string company = AddCompany(rows);
                string area = AddAccountingArea(rows);
                // The approver's id follows the same "9" plus 5 digits pattern, and is parsed to
                // the int the user table's ID takes.
                string approver = "9" + DocTray.Unique(5);
                DocTray.Sql(rows, "INSERT INTO XSUSR_Schema (ID, LANGNAME, SYSINDEXSTATE, SYSROWID) VALUES (@id, 'Weber, Anna', 0, @row)", "@id", int.Parse(approver), "@row", "DOCTRAYTEST" + approver);
                var provider = ShowMask();
                TrayDocument document = ShowInvoice(provider, company, area);
                Type("InvoiceNumber", "RE-4712");
                Type("InvoiceAmount", "119");
                Type("InvoiceDate", "2024-03-15");
                // The approver is chosen for step 1 by id. The check box for the step follows.
                Type("SelectedControlUser1", approver);
                Type("StepChecked1", "true");

                // The archive user is in group ARCHIV, which DocTray gives it in the archive
                // settings, so the step's check box is enabled.
                Assert.True(mask.Controls.Find("StepChecked1", true).Single().Enabled);
                Assert.Same(document, provider.Archive(new List<ITrayDocument> { document }).Single());
                IDictionary<string, string> values = Archived(document);
                // The step's check is filed as "1" and its approver as that user's long name from
                // the user table.
                Assert.Equal(new[] { "1", "Weber, Anna" }, new[] { values["P1_CHECK"], values["P1_BEZ"] });

                // The step object is the data source of the step check box's binding, so
                // StepCheckable can be read again after the groups change.
                var step = (Interface.Presentation.IInvoiceControlStep)mask.Controls.Find("StepChecked1", true).Single().DataBindings[0].DataSource;
                IUser archiveUser = DmsServiceProvider.GetService<ISaperionApplication>().CurrentUser;
                // Removing ARCHIV leaves the user outside the step's group, which makes the step
                // no longer checkable. The finally block adds the group back even if the assertion
                // fails.
                archiveUser.RemoveGroup("ARCHIV");
                try
                {
                    Assert.False(step.StepCheckable);
                }
                finally
                {
                    archiveUser.AddGroup("ARCHIV");
                }
            }
        }
    }
}
