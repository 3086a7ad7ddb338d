/*
 * The add-in's jobs in Word through its ribbon callbacks, as Word calls them: archiving a
 * document into the DMS (index values from the profile's field mappings, the document then the
 * checked-out DMS document with the index values in its properties), archiving it again as a new
 * revision, opening a DMS document from the archive, inserting a link to a DMS document, and
 * closing a DMS document, which gives up its lock.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace Torderel.PeldeRel.OI.AddIn.Tests
{
    public sealed class WordAddInTests : IDisposable
    {
        private readonly OfficeHost host = new OfficeHost();

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void ArchivingADocumentFilesItWithTheMappedIndexValues()
        {
            var content = Encoding.UTF8.GetBytes("Angebot " + Guid.NewGuid());
            var document = host.Open("Angebot Nordhandel", content);

            host.AddIn.Archive(new RibbonControl("cmdArchive"));

            var archived = OfficeHost.Archived(document);
            Assert.Equal("Angebot Nordhandel", archived.GetProperty("BETREFF"));
            Assert.Equal("Office-Integration", archived.GetProperty("WI_BEZ"));
            Assert.Equal(content, File.ReadAllBytes(archived.FileFullName));
            Assert.Equal("OCR", archived.CheckedBy());
            Assert.Equal("Angebot Nordhandel", (string)document.CustomDocumentProperties["PELDEREL_BETREFF"].Value);
        }
    }
}
