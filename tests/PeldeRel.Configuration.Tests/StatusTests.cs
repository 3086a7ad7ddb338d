/*
 * Tests of the page of the document and voucher statuses: adding a status through its dialog,
 * the refusal of a name that is there, and a reserved name becoming a standard status.
 */
using System.Linq;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Xunit;

namespace PeldeRel.Configuration.Tests
{
    public class StatusTests
    {
        private static void NewEntry(string kind, string name)
        {
            KonfigTool.Open("Dokument-/Belegstatus");
            KonfigTool.Messages.Shown.Clear();
            KonfigTool.InDialog("PeldeRel.Configuration.Presentation." + kind + "NewEntryAction", dialog =>
            {
                ((IStatus)dialog.State["PeldeRel.Configuration." + kind + "NewEntryData"]).StatusBez = name;
                KonfigTool.Execute("PeldeRel.Configuration.Presentation." + kind + "NewEntrySaveAction");
            });
        }

        [Fact]
        public void NewDocumentStatusIsStoredAfterTheOthers()
        {
            using (KonfigTool.Rows())
            {
                NewEntry("Dokumentstatus", "in Prüfung");

                var stored = KonfigTool.Service<IDmsDataManger>().GetDokumentstatusData();
                Assert.Equal("in Prüfung", stored.Last().StatusBez);
                Assert.Equal("0", stored.Last().StatusStandard);
                Assert.Empty(KonfigTool.Messages.Shown);
            }
        }

        [Fact]
        public void NameOfAStatusThatIsThereIsRefused()
        {
            using (KonfigTool.Rows())
            {
                string name = KonfigTool.Service<IDmsDataManger>().GetBelegstatusData().Select(status => status.StatusBez).DefaultIfEmpty("gebucht").First();
                if (!KonfigTool.Service<IDmsDataManger>().GetBelegstatusData().Any())
                    KonfigTool.Service<IDmsDataManger>().AddNewBelegstatus(new Data.Business.Status { StatusBez = name });
                int before = KonfigTool.Service<IDmsDataManger>().GetBelegstatusData().Count;

                NewEntry("Belegstatus", name.ToUpperInvariant());

                Assert.Equal("DMS90036", KonfigTool.Messages.Shown.Single().Key);
                Assert.Equal(before, KonfigTool.Service<IDmsDataManger>().GetBelegstatusData().Count);
            }
        }

        [Fact]
        public void ReservedNameBecomesAStandardStatus()
        {
            using (KonfigTool.Rows())
            {
                foreach (var status in KonfigTool.Service<IDmsDataManger>().GetDokumentstatusData(true).Where(status => status.StatusBez == "zur Unterschrift"))
                    KonfigTool.Service<IDmsDataManger>().DeleteDokumentstatus(status);

                NewEntry("Dokumentstatus", "zur Unterschrift");

                Assert.Equal("1", KonfigTool.Service<IDmsDataManger>().GetDokumentstatusData().Single(status => status.StatusBez == "zur Unterschrift").StatusStandard);
                Assert.Equal(new object[] { "zur Unterschrift" }, KonfigTool.Messages.Shown.Single(message => message.Key == "DMS90040").Value);
            }
        }
    }
}
