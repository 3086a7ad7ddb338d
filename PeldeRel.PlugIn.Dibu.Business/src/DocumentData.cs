/*
 * Maps one document's index data to the booking fields of the accounting interface. The
 * constructor first parses the keywords and TorderelInfo into a VoucherInfo, then fills each
 * property. For most fields a value taken directly from the index data wins when present;
 * otherwise the matching voucher keyword is looked up, and some fields come only from keywords.
 * Text results are converted to int, short or char where the booking field needs it. Last, the
 * BelegnummerUnsafe, BelegdatumUnsafe and BetragBruttoUnsafe keywords fill Belegfeld1, Datum and
 * RechBetrag, but only where those are still null. All properties are set once in the constructor
 * and are read-only afterwards.
 */
namespace PeldeRel.PlugIn.Dibu.Business
{
    using System;
    using System.Text;
    using Torderel.Framework.Diagnostics;
    using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;

	/// <summary>
	/// Holt sich Informationen aus einem IDibuIndexData und erstellt 
	/// ein Irw.Document zum addieren in einem Irw.Envelope
	/// </summary>
    public class DocumentData : IDocumentData
    {
        #region Constants

        /// <summary>
        /// Der Wert für die Standardwährung.
        /// Festgeschrieben in IRW-Schnittstellendefinition.
        /// </summary>
        private const string StandardWaehrung = "EUR";

        #endregion

        #region Properties Setter

        /// <summary>
        /// Gets the BELEGFELD1 for booking.
        /// </summary>
        public string Belegfeld1
        {
            // Filled from Belegnummer, then the Belegnummer keyword, then BelegnummerUnsafe; it
            // stays null if none of them has text.
            get;
            private set;
        }

        /// <summary>
        /// Gets the BELEGFELD2 for booking.
        /// </summary>
        public string Belegfeld2
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the BUSCHLUESSEL for booking.
        /// </summary>
        public short? BuSchluessel
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the BUCHUNGSTEXT for booking.
        /// </summary>
        public string Buchungstext
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the DATUM for booking.
        /// </summary>
        public DateTime? Datum
        {
            // Filled from Belegdatum, then the Belegdatum keyword, then BelegdatumUnsafe.
            get;
            private set;
        }

        /// <summary>
        /// Gets the DOCUMENTID aka UUID for booking.
        /// </summary>
        public string DocumentId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the GEGENKONTO for booking.
        /// </summary>
        public int? GegenKonto
        {
            // Filled from GeschaeftspartnerKonto, or else from the GegenKonto keyword.
            get;
            private set;
        }

        /// <summary>
        /// Gets the KONTO for booking.
        /// </summary>
        public int? Konto
        {
            // Comes only from the Konto keyword, parsed from text.
            get;
            private set;
        }

        /// <summary>
        /// Gets the KOST1 for booking.
        /// </summary>
        public string Kost1
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the KOST2 for booking.
        /// </summary>
        public string Kost2
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the KOSTMENGE for booking.
        /// </summary>
        public decimal? KostMenge
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the RECHBETRAG for booking.
        /// </summary>
        public decimal? RechBetrag
        {
            // Filled from Betrag, then the BetragBrutto keyword, then BetragBruttoUnsafe.
            get;
            private set;
        }

        /// <summary>
        /// Gets the SHKENNZEICHEN for booking.
        /// </summary>
        public char? SHKennzeichen
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the SKONTO for booking.
        /// </summary>
        public decimal? Skonto
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the WAEHRUNG for booking.
        /// </summary>
        public string Waehrung
        {
            // Either the fixed StandardWaehrung or the Waehrung keyword, chosen by GetWaehrung.
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Lists only the non-null properties as 'label=value;' in a fixed order, e.g.
            // 'DocumentId=ABC;Konto=1200;'. DocumentId is never null, so it always appears, even
            // as 'DocumentId=;'.
            StringBuilder sb = new StringBuilder();
            AppendIfNotNull(sb, DocumentId, "DocumentId");
            AppendIfNotNull(sb, Datum, "Datum");
            AppendIfNotNull(sb, Waehrung, "Waehrung");
            AppendIfNotNull(sb, RechBetrag, "RechBetrag");
            AppendIfNotNull(sb, SHKennzeichen, "SHKennzeichen");
            AppendIfNotNull(sb, Belegfeld1, "Belegfeld1");
            AppendIfNotNull(sb, Belegfeld2, "Belegfeld2");
            AppendIfNotNull(sb, BuSchluessel, "BuSchluessel");
            AppendIfNotNull(sb, Buchungstext, "Buchungstext");
            AppendIfNotNull(sb, Konto, "Konto");
            AppendIfNotNull(sb, GegenKonto, "GegenKonto");
            AppendIfNotNull(sb, Kost1, "Kost1");
            AppendIfNotNull(sb, Kost2, "Kost2");
            AppendIfNotNull(sb, KostMenge, "KostMenge");
            AppendIfNotNull(sb, Skonto, "Skonto");

            return sb.ToString();
        }

        private static void AppendIfNotNull(StringBuilder stringBuilder, object value, string label)
        {
            if (value != null)
            {
                // AppendFormat without a format provider uses the current culture, so Datum and
                // the decimals appear as the local settings format them.
                stringBuilder.AppendFormat("{0}={1};", label, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentData" /> class.
        /// </summary>
        /// <param name="dibuIndexData">
        /// Data class, in which the index data of a Dibu Document are stored.
        /// </param>
        internal DocumentData(DibuIndexData dibuIndexData)
        {
            Guard.ArgumentNotNull(dibuIndexData, "dibuDocumentData");

            //NOTE: the sequence of the method calls is important, since we use the voucher info in order to fill the output document data.
            var voucherInfo = new VoucherInfo();
            // Parses both Stichworte and TorderelInfo, so every keyword fallback below reads from
            // this one VoucherInfo.
            voucherInfo.Parse(dibuIndexData.Stichworte, dibuIndexData.TorderelInfo);

            // ConvertDocumentId maps null or empty to string.Empty, so DocumentId is never null.
            DocumentId = ConvertDocumentId(dibuIndexData.Id);
            // An index-data property is passed as the first choice; the keyword is read only when
            // that property gives nothing.
            Belegfeld1 = GetTextValue(dibuIndexData, (d) => d.Belegnummer, VoucherKeyword.Belegnummer, voucherInfo);
            Datum = GetDateValue(dibuIndexData, (d) => d.Belegdatum, VoucherKeyword.Belegdatum, voucherInfo);
            RechBetrag = GetDecimalValue(dibuIndexData, (d) => d.Betrag, VoucherKeyword.BetragBrutto, voucherInfo);
            Kost1 = GetTextValue(dibuIndexData, (d) => d.Kost1, VoucherKeyword.Kost1, voucherInfo);
            Kost2 = GetTextValue(dibuIndexData, (d) => d.Kost2, VoucherKeyword.Kost2, voucherInfo);
            KostMenge = GetDecimalValue(dibuIndexData, (d) => d.KostMenge, VoucherKeyword.KostMenge, voucherInfo);

            // Konto has no index-data property. The keyword is read as text and parsed: '1200'
            // gives 1200, while '12a' or a missing keyword gives null instead of throwing.
            Konto = ConvertToInt(GetTextValue(dibuIndexData, null, VoucherKeyword.Konto, voucherInfo));
            // Unlike Konto, the keyword fallback here is read as an int directly through
            // VoucherInfo.
            GegenKonto = GetIntValue(dibuIndexData, (d) => d.GeschaeftspartnerKonto, VoucherKeyword.GegenKonto, voucherInfo);
            // A null property function skips the index data, so this field and the four below come
            // only from keywords.
            Belegfeld2 = GetTextValue(dibuIndexData, null, VoucherKeyword.Belegfeld2, voucherInfo);
            Buchungstext = GetTextValue(dibuIndexData, null, VoucherKeyword.Buchungstext, voucherInfo);
            Skonto = GetDecimalValue(dibuIndexData, null, VoucherKeyword.Skonto, voucherInfo);
            // The debit/credit mark is kept as the first character of the keyword text.
            SHKennzeichen = ConvertToChar(GetTextValue(dibuIndexData, null, VoucherKeyword.SollHabenKennzeichen, voucherInfo));
            BuSchluessel = ConvertToShort(GetTextValue(dibuIndexData, null, VoucherKeyword.BuSchluessel, voucherInfo));
            // The currency follows the source of the amount, see GetWaehrung.
            Waehrung = GetWaehrung(dibuIndexData, voucherInfo);
            // Must stay last. It fills only fields the lookups above left null, and if it ran
            // earlier, those lookups would overwrite its values, with null where they find
            // nothing.
            AddUnsafeValues(this, voucherInfo);
        }

        private static string GetWaehrung(DibuIndexData dibuIndexData, VoucherInfo voucherInfo)
        {
            // When the index data has an amount, the currency is always the fixed
            // StandardWaehrung, regardless of the index data's own Waehrung. Otherwise the
            // Waehrung keyword is used, or null if it is missing.
            if (dibuIndexData.Betrag.HasValue)
            {
                return StandardWaehrung;
            }

            return GetTextValueFromVoucherInfo(VoucherKeyword.Waehrung, voucherInfo);
        }

        /// <summary>
        /// Each helper returns early when its field already has a value, so these keywords never
        /// replace a value from the index data or the regular keywords.
        /// </summary>
        private static void AddUnsafeValues(DocumentData documentData, VoucherInfo voucherInfo)
        {
            // add unsafe values, to make them accessible for booker
            AddUnsafeBelegfeld1(documentData, voucherInfo);
            AddUnsafeDatum(documentData, voucherInfo);
            AddUnsafeRechBetrag(documentData, voucherInfo);
        }

        private static void AddUnsafeRechBetrag(DocumentData documentData, VoucherInfo voucherInfo)
        {
            if (documentData.RechBetrag != null)
            {
                return;
            }

            decimal unsafeBetrag;
            // When TryGetValue reports no value, RechBetrag is set to null, the value it already
            // had.
            documentData.RechBetrag = voucherInfo.TryGetValue(VoucherKeyword.BetragBruttoUnsafe, out unsafeBetrag) ? (decimal?)unsafeBetrag : null;
        }

        private static void AddUnsafeDatum(DocumentData documentData, VoucherInfo voucherInfo)
        {
            if (documentData.Datum != null)
            {
                return;
            }

            DateTime unsafeBelegdatum;
            documentData.Datum = voucherInfo.TryGetValue(VoucherKeyword.BelegdatumUnsafe, out unsafeBelegdatum) ? (DateTime?)unsafeBelegdatum : null;
        }

        private static void AddUnsafeBelegfeld1(DocumentData documentData, VoucherInfo voucherInfo)
        {
            if (documentData.Belegfeld1 != null)
            {
                return;
            }

            // Only reached while Belegfeld1 is null, i.e. neither Belegnummer nor the Belegnummer
            // keyword gave text.
            documentData.Belegfeld1 = GetTextValueFromVoucherInfo(VoucherKeyword.BelegnummerUnsafe, voucherInfo);
        }

        /// <summary>
        /// Converts the string to a nullable short value
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// If no parsing is possible, null. Otherwise, the value.
        /// </returns>
        private static short? ConvertToShort(string text)
        {
            short sValue;
            // TryParse fails on null, on non-numeric text and on values outside -32768..32767,
            // e.g. '40000'; each of these gives null.
            bool success = short.TryParse(text, out sValue);
            return success ? (short?)sValue : null;
        }

        /// <summary>
        /// Converts the string to a nullable char value
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// If no parsing is possible, null. Otherwise, the value.
        /// </returns>
        private static char? ConvertToChar(string text)
        {
            // Only the first character is kept: 'S' gives 'S' and 'Soll' also gives 'S'. Null or
            // empty text gives null.
            return string.IsNullOrEmpty(text) ? (char?)null : text[0];
        }

        /// <summary>
        /// Converts the string to a nullable int value
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// If no parsing is possible, null. Otherwise, the value.
        /// </returns>
        private static int? ConvertToInt(string text)
        {
            int iValue;
            // TryParse fails on null or empty text as well as on non-numeric text, so a missing
            // Konto keyword simply gives null.
            bool success = int.TryParse(text, out iValue);
            return success ? (int?)iValue : null;
        }

        /// <summary>
        /// Converts the document id into an uppercase document id.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// An uppercase version of the document id.
        /// </returns>
        private static string ConvertDocumentId(string text)
        {
            // A lower-case id comes out in upper case; null or empty gives string.Empty rather
            // than null.
            return string.IsNullOrEmpty(text) ? string.Empty : text.ToUpperInvariant();
        }

        /// <summary>
        /// Gets the text value.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="propertyFunc">The property function, if a property of the Dibu document shall be used first to provide this data.</param>
        /// <param name="keyword">The voucher keyword.</param>
        /// <param name="voucherInfo">The voucher info.</param>
        /// <returns>The specified text value or null.</returns>
        private static string GetTextValue(DibuIndexData data, Func<DibuIndexData, string> propertyFunc, VoucherKeyword keyword, VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(data, "data");
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            string propertyValue;
            // An empty string from the property counts as not found, so an empty Belegnummer in
            // the index data still falls back to the keyword.
            if (TryGetValueFromProperty<string>(data, propertyFunc, x => !string.IsNullOrEmpty(x), out propertyValue))
            {
                return propertyValue;
            }

            return GetTextValueFromVoucherInfo(keyword, voucherInfo);
        }

        /// <summary>
        /// Gets the int value.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="propertyFunc">The property function, if a property of the Dibu document shall be used first to provide this data.</param>
        /// <param name="keyword">The voucher keyword.</param>
        /// <param name="voucherInfo">The voucher info.</param>
        /// <returns>The specified int value or null.</returns>
        private static int? GetIntValue(DibuIndexData data, Func<DibuIndexData, int?> propertyFunc, VoucherKeyword keyword, VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(data, "data");
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            int? propertyValue;
            // For nullable values only null counts as not found, so a GeschaeftspartnerKonto of 0
            // is used as it is.
            if (TryGetValueFromProperty<int?>(data, propertyFunc, x => x.HasValue, out propertyValue))
            {
                return propertyValue;
            }

            int value;
            // The TryGetValue overload for int reads the keyword; when it reports no value, the
            // result is null.
            return voucherInfo.TryGetValue(keyword, out value) ? (int?)value : null;
        }

        /// <summary>
        /// Gets the text value from voucher info.
        /// </summary>
        /// <param name="keyword">The voucher keyword.</param>
        /// <param name="voucherInfo">The voucher info.</param>
        /// <returns>The specified text value or null.</returns>
        private static string GetTextValueFromVoucherInfo(VoucherKeyword keyword, VoucherInfo voucherInfo)
        {
            string value;
            return voucherInfo.TryGetValue(keyword, out value) ? value : null;
        }

        /// <summary>
        /// Gets the date value.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="propertyFunc">The property function, if a property of the Dibu document shall be used first to provide this data.</param>
        /// <param name="keyword">The voucher keyword.</param>
        /// <param name="voucherInfo">The voucher info.</param>
        /// <returns>The specified date value or null.</returns>
        private static DateTime? GetDateValue(DibuIndexData data, Func<DibuIndexData, DateTime?> propertyFunc, VoucherKeyword keyword, VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(data, "data");
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            DateTime? propertyValue;
            if (TryGetValueFromProperty<DateTime?>(data, propertyFunc, x => x.HasValue, out propertyValue))
            {
                return propertyValue;
            }

            DateTime value;
            return voucherInfo.TryGetValue(keyword, out value) ? (DateTime?)value : null;
        }

        /// <summary>
        /// Gets the decimal value.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="propertyFunc">The property function, if a property of the Dibu document shall be used first to provide this data.</param>
        /// <param name="keyword">The voucher keyword.</param>
        /// <param name="voucherInfo">The voucher info.</param>
        /// <returns>The specified decimal value or null.</returns>
        private static decimal? GetDecimalValue(DibuIndexData data, Func<DibuIndexData, decimal?> propertyFunc, VoucherKeyword keyword, VoucherInfo voucherInfo)
        {
            Guard.ArgumentNotNull(data, "data");
            Guard.ArgumentNotNull(voucherInfo, "voucherInfo");

            decimal? propertyValue;
            // A Betrag of 0 counts as found, so it is returned and the BetragBrutto keyword is not
            // read.
            if (TryGetValueFromProperty<decimal?>(data, propertyFunc, x => x.HasValue, out propertyValue))
            {
                return propertyValue;
            }

            decimal value;
            return voucherInfo.TryGetValue(keyword, out value) ? (decimal?)value : null;
        }

        /// <summary>
        /// Tries the get value from the dibu document property.
        /// </summary>
        /// <typeparam name="T">The type of value to retrieve from dibu index data.</typeparam>
        /// <param name="data">The data.</param>
        /// <param name="propertyFunc">The property function, if a property of the Dibu document shall be used first to provide this data.</param>
        /// <param name="valueFoundFunc">The value found function.</param>
        /// <param name="value">The value.</param>
        private static bool TryGetValueFromProperty<T>(DibuIndexData data, Func<DibuIndexData, T> propertyFunc, Func<T, bool> valueFoundFunc, out T value)
        {
            // Fields with no index-data counterpart pass null here and go straight to the keyword
            // lookup.
            if (propertyFunc == null)
            {
                value = default(T);
                return false;
            }

            // value is set to whatever the property returned, even when valueFoundFunc rejects it;
            // callers ignore it in that case.
            value = propertyFunc(data);
            return valueFoundFunc(value);
        }
    }
}
