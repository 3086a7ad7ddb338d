/*
 * The add-in's archiving in Excel and PowerPoint through the ribbon: the workbook or presentation
 * is filed with the index values of its application's profile and stays open as the checked-out
 * DMS document.
 */
using System;
using System.IO;
using System.Text;
using Extensibility;
using Microsoft.Office.Core;
using Torderel.PeldeRel.OI.AddIn.OfficeApp;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Torderel.PeldeRel.OI.AddIn.Tests
{
    public sealed class ExcelAndPowerPointAddInTests
    {
        [Fact]
        public void ArchivingAWorkbookFilesItWithExcelsProfile()
        {
            var excel = new Excel.ApplicationClass();
            var addIn = Connect(excel);
            var content = Encoding.UTF8.GetBytes("Kalkulation " + Guid.NewGuid());
            // Each file lies in a folder of its own, created by NewFile.
            var workbook = excel.Workbooks.Open(NewFile("Kalkulation.xlsx", content));
            // The example profile copied by OfficeHost is expected to map Title to BETREFF.
            workbook.BuiltinDocumentProperties["Title"].Value = "Kalkulation Regale";

            addIn.Archive(new RibbonControl("cmdArchive"));

            var archived = OfficeHost.Archive.CreateDoc();
            // The archived document is loaded by the name of the workbook's checkout folder, into
            // which archiving moved it.
            archived.Load(Path.GetFileName(Path.GetDirectoryName(workbook.FullName)));
            Assert.Equal("Kalkulation Regale", archived.GetProperty("BETREFF"));
            Assert.Equal("Tabelle", archived.GetProperty("WI_BEZ"));
            // The filed content must equal the bytes written, and CheckedBy must be OCR, the user
            // OfficeHost logs in with. Together these show the document was filed unchanged and
            // stays checked out.
            Assert.Equal(content, File.ReadAllBytes(archived.FileFullName));
            Assert.Equal("OCR", archived.CheckedBy());
            Disconnect(addIn);
        }

        [Fact]
        public void ArchivingAPresentationFilesItWithPowerPointsProfile()
        {
            var powerPoint = new PowerPoint.ApplicationClass();
            var addIn = Connect(powerPoint);
            var content = Encoding.UTF8.GetBytes("Vortrag " + Guid.NewGuid());
            var presentation = powerPoint.Presentations.Open(NewFile("Vortrag.pptx", content));
            presentation.BuiltInDocumentProperties["Title"].Value = "Messevortrag";

            addIn.Archive(new RibbonControl("cmdArchive"));

            var archived = OfficeHost.Archive.CreateDoc();
            archived.Load(Path.GetFileName(Path.GetDirectoryName(presentation.FullName)));
            Assert.Equal("Messevortrag", archived.GetProperty("BETREFF"));
            Assert.Equal("Präsentation", archived.GetProperty("WI_BEZ"));
            Assert.Equal(content, File.ReadAllBytes(archived.FileFullName));
            Disconnect(addIn);
        }

        private static Connect Connect(object application)
        {
            // Reading OfficeHost.Archive forces the shared archive setup before any add-in
            // connects.
            Assert.NotNull(OfficeHost.Archive);
            var addIn = new Connect();
            Array custom = null;
            addIn.OnConnection(application, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            return addIn;
        }

        private static void Disconnect(Connect addIn)
        {
            // OnDisconnection takes its custom array by ref, so a fresh null array is passed.
            Array custom = null;
            addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        private static string NewFile(string name, byte[] content)
        {
            // The GUID in the folder name keeps equal file names from different tests apart.
            var folder = Path.Combine(Path.GetTempPath(), "office-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, name), content);
            return Path.Combine(folder, name);
        }
    }
}
