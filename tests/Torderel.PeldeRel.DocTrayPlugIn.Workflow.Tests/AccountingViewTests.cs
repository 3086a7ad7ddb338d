/*
 * Filing a paper invoice through the company mask's accounting view, as the tray uses it: the area
 * that the company configuration maps to accounting shows the view; without the invoice number
 * (mandatory in the accounting part of the mask configuration) the document is refused, with the
 * number, amount, date and cost center typed into the view it is filed with them. Company, area
 * and cost center are rows of the DMS database that the test writes (rolled back).
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class AccountingViewTests
    {
        private readonly Workplace workplace = DocTray.Start();
        private readonly DeckWorkspace mask = new DeckWorkspace();
        private readonly MessageList messages = new MessageList();

        /// <summary>Types the value into the mask's field of that name, as the user leaving the field.</summary>
        private void Type(string field, string value)
        {
            Control control = mask.Controls.Find(field, true).Single();
            if (control is ComboBox)
                ((ComboBox)control).SelectedValue = value;
            else
                control.Text = value;
            foreach (Binding binding in control.DataBindings)
                binding.WriteValue();
        }

        [Fact]
        public void Archive_OfAnInvoiceTypedIntoTheAccountingView_FilesItsNumberAmountDateAndCostCenter_AndWithoutTheNumberNothing()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string company = DocTray.Unique(8);
                int area = int.Parse("9" + DocTray.Unique(5));
                DocTray.Sql(rows, "INSERT INTO N_MANDANT (MANDANT_ID, MANDANT_NR, MANDANT_BEZ, SYSINDEXSTATE, SYSROWID) VALUES (@id, @number, 'Nordhandel GmbH', 0, @row)",
                    "@id", "MD" + company, "@number", company, "@row", "DOCTRAYTEST" + company);
                DocTray.Sql(rows, "INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSINDEXSTATE, SYSROWID) VALUES (@id, 'Rechnungswesen', 'Rechnungswesen', 0, @row)",
                    "@id", area, "@row", "DOCTRAYTEST" + area);
                DocTray.Sql(rows, "INSERT INTO N_KOST1 (KOST_ID, KOST_NR, KOST_LANGBEZ, KOST_MANDANTNR, SYSINDEXSTATE) VALUES (1, '4000', 'Verwaltung', @company, 0)", "@company", company);
                DocTray.Shell(workplace).Show(mask);
                ((Form)workplace.RootWorkItem.Workspaces.Get("ShellWorkspace")).Show();
                var provider = (ISingleSelectIndexMaskProvider)workplace.RootWorkItem.Services.Get<IWorkItemManager>(true).GetWorkItem(workplace.RootWorkItem, typeof(CompanyMaskProvider).FullName);
                provider.ShowIndexMask(mask, messages, new IndexMaskBehaviorData());
                var document = new TrayDocument(DocTray.NewFile("Rechnung.pdf"));
                provider.ShowIndex(document);
                var presentation = (ICompanyMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.CompanyMaskPresentation"];
                presentation.SelectedCompany = company;
                presentation.SelectedBereich = area.ToString();
                Type("InvoiceAmount", "238");
                Type("InvoiceDate", "2024-03-15");
                Type("SelectedCostCenter", "4000");

                Assert.Empty(provider.Archive(new List<ITrayDocument> { document }));
                Assert.Contains(messages.Messages.Cast<Torderel.Framework.Messages.IMessageObject>(), message => message.Text.Contains("InvoiceNumber"));

                Type("InvoiceNumber", "RE-4711");
                Assert.Same(document, provider.Archive(new List<ITrayDocument> { document }).Single());
                using (ICursor cursor = DmsServiceProvider.GetService<ISaperionApplication>().SelectQuery("I_ARCHIV", "UNIQUE_DOK_ID = '" + document.Guid + "'"))
                {
                    Assert.True(cursor.First());
                    using (IDocument archived = cursor.Document)
                        Assert.Equal(new[] { "RE-4711", "238,00", new DateTime(2024, 3, 15).ToShortDateString(), "4000" },
                                     new[] { "RE_NR", "RE_UMSATZ", "RE_DATUM", "KOST1_NR" }.Select(field => archived.GetProperty(field)));
                }
            }
        }
    }
}
