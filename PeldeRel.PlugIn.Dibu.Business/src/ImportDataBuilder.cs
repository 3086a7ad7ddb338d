/*
 * Turns one 'document' XML element into import data. The index data is read and validated first;
 * then each 'datei' child becomes a file entry unless it is marked 'DTA'. Values are read through
 * helpers that give null for a missing element, parse dates and amounts in fixed formats, and wrap
 * any failure in a DibuException naming the element. From the date, number, amount and currency
 * read, a TorderelInfo string is built so later steps can look them up as voucher keywords.
 */
namespace PeldeRel.PlugIn.Dibu.Business
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Torderel.Framework.DocumentModel;

    /// <summary>
    /// Hilfklasse zur Erstellungder eines DibuIndexData
    /// </summary>
    internal static class ImportDataBuilder
    {
        /// <summary>
        /// Erstellt eine DibuIndexData
        /// </summary>
        /// <param name="documentElement">Das Xml-Element 'document' im Schemadefinitionsdokument</param>
        /// <returns>Ein DibuIndexData</returns>
        internal static DibuImportData BuildImportData(XElement documentElement)
        {
            var importData = new DibuImportData();

            // fill indexData
            FillIndexData(documentElement, importData.IndexData);

            //import all document relevant files
            AddFiles(documentElement, importData);

            return importData;
        }

        private static void AddFiles(XElement documentElement, DibuImportData importData)
        {
            // Only direct 'datei' children are read; if there are none, the import data holds no
            // files.
            IEnumerable<XElement> dateiElements = documentElement.Elements("datei");
            foreach (XElement dateiElement in dateiElements)
            {
                DibuFileInfo fileInfo = BuildFileInfo(dateiElement);

				// filter "DTA" files; they're recorded for recognition by OCR process
				if (fileInfo.Verarbeitungsinfo == "DTA")
				{
					continue;
				}

                importData.AddFile(fileInfo);
            }
        }

        /// <summary>
        /// Amounts use a comma as the decimal separator, e.g. '12,50' is read as 12.50.
        /// </summary>
        private static readonly NumberFormatInfo DibuCurrencyFormatInfo = new NumberFormatInfo { NumberDecimalDigits = 2, NumberDecimalSeparator = "," };

        private static void FillIndexData(XElement documentElement, DibuIndexData indexData)
        {
            // A missing 'uuid' element gives null, which fails the check below, so the import
            // stops here before any other value is read.
            indexData.Id = ReadElementValue(documentElement, "uuid");

            if (!IsValidGuid(indexData.Id))
            {
                throw new DibuException("Der Wert '" + indexData.Id + "' ist keine gültige GUID");
            }

            indexData.Belegdatum = ReadElementDateValue(documentElement, "belegdatum");
            indexData.Belegnummer = ReadElementValue(documentElement, "belegnr");
            indexData.Betrag = ReadElementDecimalValue(documentElement, "betragbrutto");
            indexData.Waehrung = ReadElementValue(documentElement, "waehrung");
            indexData.Beschreibung = ReadElementValue(documentElement, "bezeichnung");
            indexData.Notiz = ReadElementValue(documentElement, "notiz");
            indexData.BelegArt = ReadElementValue(documentElement, "belegart");
            // Built last, from values already parsed above, so any parse error is thrown before it
            // runs.
            indexData.TorderelInfo = BuildTorderelInfo(indexData.Belegdatum, indexData.Belegnummer, indexData.Betrag, indexData.Waehrung);
        }

        private static bool IsValidGuid(string id)
        {
            Guid parsedId;

            // Check, if it is a valid Guid with the 'D'-Format:
            // xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx
            return Guid.TryParseExact(id, "D", out parsedId);
        }

        private static string BuildTorderelInfo(DateTime? belegdatum, string belegnummer, decimal? betrag, string waehrung)
        {
            var voucherInfo = new VoucherInfo();

            // Only values that are present become keywords; if none is present, the VoucherInfo
            // stays empty.
            if (belegdatum != null)
            {
                voucherInfo.SetValue(VoucherKeyword.Belegdatum, (DateTime)belegdatum);
            }

            if (belegnummer != null)
            {
                voucherInfo.SetValue(VoucherKeyword.Belegnummer, belegnummer);
            }

            if (betrag != null)
            {
                voucherInfo.SetValue(VoucherKeyword.BetragBrutto, (decimal)betrag);

                // The currency is stored only together with an amount. A 'waehrung' without
                // 'betragbrutto' is left out of TorderelInfo but still kept in Waehrung.
                if (waehrung != null)
                {
                    voucherInfo.SetValue(VoucherKeyword.Waehrung, waehrung);
                }
            }

            string torderelInfo = voucherInfo.ToString();

            // An empty string becomes null, so a document with none of these values has no
            // TorderelInfo and later gets no OCR elements.
            return torderelInfo.Any() ? torderelInfo : null;
        }

        #region Reading from Element
        private static T ReadElementValue<T>(XElement element, string childElementName, Func<string, T> parseFunc)
        {
            try
            {
                string stringValue = ReadElementValue(element, childElementName);

                // A missing or empty element gives default(T), which is null for the nullable
                // types used here, and the parser is not called.
                return !string.IsNullOrEmpty(stringValue) ? parseFunc(stringValue) : default(T);
            }
            catch (Exception ex)
            {
                throw new DibuException("Fehler beim Lesen vom Element " + childElementName, ex);
            }
        }

        private static DateTime? ReadElementDateValue(XElement element, string childElementName)
        {
            try
            {
                // Only the exact layout 'dd.MM.yyyy' in the invariant culture is accepted; any
                // other text throws and is reported as a DibuException.
                return ReadElementValue(element, childElementName, (s) => (DateTime?)DateTime.ParseExact(s, "dd.MM.yyyy", CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                throw new DibuException("Fehler beim Lesen vom Element " + childElementName, ex);
            }
        }

        private static DateTime? ReadElementDateAndTimeValue(XElement element, string childElementName)
        {
            try
            {
                // File creation times must include seconds and use a 24-hour clock.
                return ReadElementValue(element, childElementName, (s) => (DateTime?)DateTime.ParseExact(s, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                throw new DibuException("Fehler beim Lesen vom Element " + childElementName, ex);
            }
        }

        private static decimal? ReadElementDecimalValue(XElement element, string childElementName)
        {
            try
            {
                return ReadElementValue(element, childElementName, (s) => (decimal?)decimal.Parse(s, NumberStyles.Number, DibuCurrencyFormatInfo));
            }
            catch (Exception ex)
            {
                throw new DibuException("Fehler beim Lesen vom Element " + childElementName, ex);
            }
        }

        private static string ReadElementValue(XElement element, string childElementName)
        {
            try
            {
                XElement childElement = element.Element(childElementName);

                // Returns the element's full text: '' for an empty element and null when the
                // element is missing.
                return childElement == null ? null : childElement.Value;
            }
            catch (Exception ex)
            {
                throw new DibuException("Fehler beim Lesen vom Element " + childElementName, ex);
            }
        }

        private static DibuFileInfo BuildFileInfo(XElement fileElement)
        {
            // Only 'erstelltam' is parsed. The other values are kept as text, and 'ursprung' is
            // shortened by FormatUrsprung.
            return new DibuFileInfo
            {
                Id = ReadElementValue(fileElement, "uuid"),
                Erstelldatum = ReadElementDateAndTimeValue(fileElement, "erstelltam"),
                Path = ReadElementValue(fileElement, "name"),
                Verarbeitungsinfo = ReadElementValue(fileElement, "verarbeitungsinfo"),
                Ursprung = FormatUrsprung(ReadElementValue(fileElement, "ursprung"))
            };
        }

        /// <summary>
        /// Formats the invalid filenames that are XML-conform only.
        /// </summary>
        /// <param name="ursprung">The ursprung.</param>
        /// <returns>URL is plain filename without file ending.</returns>
        internal static string FormatUrsprung(string ursprung)
        {
            // 'scan.pdf' gives 'scan', and 'dir\scan.pdf' also gives 'scan' because the directory
            // part is dropped too. Null, empty or extension-less values are returned unchanged.
            return string.IsNullOrEmpty(ursprung)
                ? ursprung
                : Path.HasExtension(ursprung)
                    ? Path.GetFileNameWithoutExtension(ursprung)
                    : ursprung;
        }

        #endregion
    }
}
