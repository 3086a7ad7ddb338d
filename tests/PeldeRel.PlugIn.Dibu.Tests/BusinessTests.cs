/*
 * The receipt-booking services of part 027 as the workplace joins them: the shell's workplace loads
 * the plug-in, whose [Service] classes become services of the root work item; the import file,
 * the index data and the installed environment are made by each test.
 */
using System;
using System.IO;
using System.Linq;
using PeldeRel.PlugIn.Dibu.Business;
using Torderel.Arbeitsplatz.Shell;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Xunit;

namespace PeldeRel.PlugIn.Dibu.Tests
{
    /// <summary>
    /// Each test gets the converter, reader, loader or message service from the workplace and feeds
    /// it index data written in the test itself.
    /// </summary>
    public class BusinessTests
    {
        /// <summary>
        /// A uuid in GUID form; a non-GUID id such as "RE-17" is rejected by the reader.
        /// </summary>
        private const string Beleg1 = "4f1b2c3d-0000-4000-8000-000000000001";

        /// <summary>
        /// Calls Workplace.Start on every use, loading the assembly that holds
        /// DibuIndexDataConverter, and takes T from the root work item's services.
        /// </summary>
        private static T Service<T>()
        {
            return Workplace.Start(new[] { typeof(DibuIndexDataConverter).Assembly }).RootWorkItem.Services.Get<T>(true);
        }

        private static string IndexFile(string documents)
        {
            // Each index file gets a new random folder, so files resolved beside it cannot collide
            // between tests.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "DMSImport.xml");
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><import>" + documents + "</import>");
            return path;
        }

        [Fact]
        public void ReadImportData_ReadsEachDocumentWithItsFilesBesideTheIndexFile()
        {
            // The first document has every field and two file entries; the second has only a uuid.
            string path = IndexFile(
                "<dokument><uuid>" + Beleg1 + "</uuid><belegdatum>03.02.2024</belegdatum><belegnr>RE 17</belegnr>" +
                "<betragbrutto>119,50</betragbrutto><waehrung>EUR</waehrung><bezeichnung>Bürobedarf</bezeichnung><notiz>Skonto</notiz>" +
                "<datei><uuid>f1</uuid><erstelltam>03.02.2024 10:15:00</erstelltam><name>RE17.pdf</name><ursprung>scan\\RE17.pdf</ursprung></datei>" +
                "<datei><uuid>f2</uuid><name>RE17.dta</name><verarbeitungsinfo>DTA</verarbeitungsinfo></datei></dokument>" +
                "<dokument><uuid>4f1b2c3d-0000-4000-8000-000000000002</uuid></dokument>");

            // ToList forces the reading of every document.
            var documents = Service<IImportDataReader>().ReadImportData(path).ToList();

            Assert.Equal(2, documents.Count);
            DibuIndexData index = documents[0].IndexData;
            // "03.02.2024" is read day first as 3 February 2024, and "119,50" with a decimal comma
            // as 119.50.
            Assert.Equal(new object[] { Beleg1, new DateTime(2024, 2, 3), "RE 17", 119.50m, "EUR", "Bürobedarf", "Skonto" },
                         new object[] { index.Id, index.Belegdatum, index.Belegnummer, index.Betrag, index.Waehrung, index.Beschreibung, index.Notiz });
            // Date, number, gross amount and currency are written as keyword "value" pairs in that
            // order; description and note are not part of it.
            Assert.Equal("BelegDatum \"03.02.2024\" BelegNr \"RE 17\" BetragBrutto \"119,50\" Waehrung \"EUR\"", index.TorderelInfo);
            // Of the two file entries only RE17.pdf is kept; the entry marked with
            // verarbeitungsinfo is not among Files.
            DibuFileInfo file = documents[0].Files.Single();
            // The path is the file name placed in the index file's own folder; it is not built
            // from ursprung.
            Assert.Equal(Path.Combine(Path.GetDirectoryName(path), "RE17.pdf"), file.Path);
            Assert.Equal(new DateTime(2024, 2, 3, 10, 15, 0), file.Erstelldatum);
            // "scan\RE17.pdf" becomes "RE17", the file name without its extension.
            Assert.Equal("RE17", file.Ursprung);
            Assert.Null(documents[1].IndexData.TorderelInfo);
            Assert.Empty(documents[1].Files);
        }

        [Fact]
        public void ReadImportData_RejectsAMissingFileABadIdAndABadAmount()
        {
            var reader = Service<IImportDataReader>();
            // A missing file throws at the call itself, while the two bad documents below only
            // throw once ToList enumerates them.
            Assert.Throws<FileNotFoundException>(() => reader.ReadImportData("/nonexistent/DMSImport.xml"));
            var badId = Assert.Throws<DibuException>(() => reader.ReadImportData(IndexFile("<dokument><uuid>RE-17</uuid></dokument>")).ToList());
            Assert.Contains("RE-17", badId.Message);
            var badAmount = Assert.Throws<DibuException>(() => reader.ReadImportData(IndexFile("<dokument><uuid>" + Beleg1 + "</uuid><betragbrutto>zwölf</betragbrutto></dokument>")).ToList());
            Assert.Contains("betragbrutto", badAmount.Message);
        }

        [Fact]
        public void ConvertToDocumentData_TakesIndexValuesFirstThenKeywordsThenUnsafeKeywords()
        {
            // Index number empty, partner account set, keywords in Stichworte, and TorderelInfo
            // with question-marked and quoted entries.
            var index = new DibuIndexData
            {
                Id = "abc",
                Belegnummer = "",
                GeschaeftspartnerKonto = 70001,
                Stichworte = "BelegNr \"RE 9\" Konto 4930 BU 9 SH H Kost1 K1",
                TorderelInfo = "Konto 1200 BelegDatum? 01.03.2024 BetragBrutto? 12,00 Waehrung USD GegenKonto 1600 Buchungsinfo \"Konto 9999\""
            };

            var data = Service<IDibuIndexDataConverter>().ConvertToDocumentData(index);

            // Traced: the Id is upper-cased to "ABC". BelegNr "RE 9" and Konto 4930 come from
            // Stichworte, and 4930 wins over 1200 from TorderelInfo. GegenKonto 70001 comes from
            // the index, ahead of 1600. Date, currency and amount come from TorderelInfo, and
            // "Konto 9999" inside the quoted Buchungsinfo is not used. The expected date is
            // concatenated from a DateTime, so it matches the current culture's format.
            Assert.Equal("DocumentId=ABC;Datum=" + new DateTime(2024, 3, 1) + ";Waehrung=USD;RechBetrag=" + 12.00m +
                         ";SHKennzeichen=H;Belegfeld1=RE 9;BuSchluessel=9;Konto=4930;GegenKonto=70001;Kost1=K1;", data.ToString());
            // A null index gives a null result.
            Assert.Null(Service<IDibuIndexDataConverter>().ConvertToDocumentData(null));
        }

        [Fact]
        public void ConvertToDocumentData_KeepsTheKeywordsAfterTheBookingInfo()
        {
            // A BelegNr after the quoted booking info is still read.
            var index = new DibuIndexData { Id = "abc", Belegnummer = "", TorderelInfo = "Buchungsinfo \"Miete Mai\" BelegNr \"RE 3\" Konto 4210" };

            var data = Service<IDibuIndexDataConverter>().ConvertToDocumentData(index);

            Assert.Contains(";Belegfeld1=RE 3;", data.ToString());
        }

        [Fact]
        public void ConvertToViewerData_BuildsTheRecognisedFieldsWithTheirHeadersConfidenceAndPosition()
        {
            var index = new DibuIndexData
            {
                Id = Beleg1,
                Notiz = "Notiz",
                TorderelInfo = "Belegtyp GE BetragBrutto 119,00 SH H PosBetragBrutto 1;10;20;30;40 BelegNr? RE-5 GegenKonto 70001 Kost2 \"\""
            };

            IDibuViewerData viewer = Service<IDibuIndexDataConverter>().ConvertToViewerData(index);

            Assert.Equal(Beleg1, viewer.Id);
            Assert.Equal("Notiz", viewer.Notiz);
            var elements = viewer.OcrElements.ToList();
            // Belegtyp GE gives the header "Betrag (Gutschrift)", with the amount followed by its
            // SH mark. BelegNr? maps to Belegnummer, and Kost2 "" gives an empty value.
            Assert.Equal(new[] { "Betrag (Gutschrift)=119,00 H", "Belegnummer=RE-5", "Gegenkonto=70001", "Kostenstelle 2=" },
                         elements.Select(element => element.Header + "=" + element.Value));
            // The plain BetragBrutto entry is High, while the question-marked BelegNr? entry is
            // Low.
            Assert.Equal(new[] { OcrConfidence.High, OcrConfidence.Low }, elements.Take(2).Select(element => element.Confidence).ToArray());
            // PosBetragBrutto "1;10;20;30;40" becomes page, left, top, right and bottom of the
            // amount's position.
            Assert.Equal(new[] { 1, 10, 20, 30, 40 }, new[] { elements[0].Position.Page, elements[0].Position.Left, elements[0].Position.Top, elements[0].Position.Right, elements[0].Position.Bottom });
            // An index without an Id whose info holds only BetragBrutto yields no elements.
            Assert.Empty(Service<IDibuIndexDataConverter>().ConvertToViewerData(new DibuIndexData { TorderelInfo = "BetragBrutto 5,00" }).OcrElements);
        }

        [Fact]
        public void LoadDocumentManagement_RefusesWhenNoDocumentManagementIsActive()
        {
            string settings = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(settings, "MasterActiveDMS=NoActiveDMS\n");
            // The loader reads this settings file through the environment variable; it is cleared
            // in finally so later tests do not see it.
            Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_ENVIRONMENT", settings);
            try
            {
                var error = Assert.Throws<PlugInException>(() => Service<IDibuPlugInLoader>().LoadDocumentManagement());
                Assert.Equal("Es ist kein Dokumentenmanagement aktiv", error.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TORDEREL_INSTALLED_ENVIRONMENT", null);
            }
        }

        [Fact]
        public void ShowException_ShowsTheExceptionThroughTheHost()
        {
            // With ShowWindows off no window opens, and the exception can be found in
            // ExceptionInfo.Shown.
            ExceptionInfo.ShowWindows = false;
            var error = new InvalidOperationException("Beleg fehlt");

            Service<IDibuMessageService>().ShowException(new UIWorkItem(), error);

            Assert.Contains(error, ExceptionInfo.Shown);
        }
    }
}
