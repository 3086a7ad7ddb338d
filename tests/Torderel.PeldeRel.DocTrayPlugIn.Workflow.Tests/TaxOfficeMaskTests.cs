/*
 * The index mask of the tax offices (IndexMaskProvider with its presentation and view), as the
 * tray uses it: the tray asks for the plug-in's mask, shows it with its message list, shows the
 * index data of the selected tray document and files it into I_ARCHIV. The employee, the archive
 * user with the employee's number, the area and the state are rows of the DMS database that the
 * test writes (rolled back). The mask keeps one presentation per process (IndexMaskFactory), so
 * this is the only test that shows it.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    public class TaxOfficeMaskTests
    {
        private readonly Workplace workplace = DocTray.Start();
        private readonly DeckWorkspace mask = new DeckWorkspace();
        private readonly MessageList messages = new MessageList();

        [Fact]
        public void Archive_FilesTheDocumentWithTheResponsibleEmployeeNamedAsTheArchiveUserWithHisNumber()
        {
            using (IConnectionHandler rows = DocTray.Rows(workplace))
            {
                string number = "9" + DocTray.Unique(5);
                DocTray.Sql(rows, "INSERT INTO N_PERSONAL (PERSONAL_NR, PERSONAL_NAME, SYSINDEXSTATE, SYSROWID) VALUES (@number, 'Schulz, Petra', 0, @row)",
                    "@number", int.Parse(number), "@row", "DOCTRAYTEST" + number);
                DocTray.Sql(rows, "INSERT INTO XSUSR_Schema (ID, ANMELDENAME, LANGNAME, PNR, SYSINDEXSTATE, SYSROWID) VALUES (@number, 'schulz', 'Schulz, Petra (StB)', @pnr, 0, @row)",
                    "@number", int.Parse(number), "@pnr", number, "@row", "DOCTRAYTEST" + number);
                DocTray.Sql(rows, "INSERT INTO N_ARP_BEREICH (ARP_BEREICH_ID, ARP_BEREICH_BEZ, ARP_BEREICH_BEZ_DMS, SYSINDEXSTATE, SYSROWID) VALUES (@number, 'Steuern', 'Steuern', 0, @row)",
                    "@number", int.Parse(number), "@row", "DOCTRAYTEST" + number);
                DocTray.Sql(rows, "INSERT INTO N_DOKU_STATUS (DOKU_STATUS_ID, DOKU_STATUS_BEZ, SYSINDEXSTATE, SYSROWID) VALUES (@number, 'offen', 0, @row)",
                    "@number", int.Parse(number), "@row", "DOCTRAYTEST" + number);
                DocTray.Shell(workplace).Show(mask);
                var provider = (ISingleSelectIndexMaskProvider)workplace.RootWorkItem.Services.Get<IWorkItemManager>(true).GetWorkItem(workplace.RootWorkItem, typeof(IndexMaskProvider).FullName);
                provider.ShowIndexMask(mask, messages, new IndexMaskBehaviorData());
                var document = new TrayDocument(DocTray.NewFile("Steuerbescheid.pdf"));
                provider.ShowIndex(document);
                var presentation = (IndexMaskPresentation)((WorkItem)provider).State["PeldeRel.Dokumentekorb.Presentation.StateKey.IndexMaskPresentation"];
                presentation.SelectedEmployee = uint.Parse(number);
                presentation.SelectedBereich = number;
                presentation.SelectedDocumentStatus = number;
                presentation.Topic = "Steuerbescheid 2025";

                IList<ITrayDocument> archived = provider.Archive(new List<ITrayDocument> { document });

                Assert.Same(document, archived.Single());
                using (ICursor cursor = DmsServiceProvider.GetService<ISaperionApplication>().SelectQuery("I_ARCHIV", "UNIQUE_DOK_ID = '" + document.Guid + "'"))
                {
                    Assert.True(cursor.First());
                    using (IDocument filed = cursor.Document)
                    {
                        Assert.Equal(number, filed.GetProperty("ERLEDIGUNG_PNR"));
                        Assert.Equal("Schulz, Petra (StB)", filed.GetProperty("ERLEDIGUNG_BEZ"));
                        Assert.Equal("Steuern", filed.GetProperty("ARP_BEREICH_BEZ"));
                        Assert.Equal("Steuerbescheid 2025", filed.GetProperty("BETREFF"));
                    }
                }
            }
        }
    }
}
