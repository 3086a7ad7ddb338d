/*
 * The index mask of the tax offices (IndexMaskProvider with its presentation and view), as the
 * tray uses it (see TaxOfficeMask): the tray shows the index data of the selected tray document and
 * files it into I_ARCHIV. The employee, the archive user with the employee's number, the area and
 * the state are the rows of the DMS database that TaxOfficeMask writes.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Tests
{
    [Collection("TaxOfficeMask")]
    public class TaxOfficeMaskTests
    {
        private readonly TaxOfficeMask mask;

        public TaxOfficeMaskTests(TaxOfficeMask mask)
        {
            this.mask = mask;
        }

        [Fact]
        public void Archive_FilesTheDocumentWithTheResponsibleEmployeeNamedAsTheArchiveUserWithHisNumber()
        {
            mask.Run(() =>
            {
                string number = mask.Number;
                var provider = mask.Provider;
                var document = new TrayDocument(DocTray.NewFile("Steuerbescheid.pdf"));
                provider.ShowIndex(document);
                var presentation = mask.Presentation;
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
            });
        }
    }
}
