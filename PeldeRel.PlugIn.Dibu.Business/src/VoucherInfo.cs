/*
 * Holds the keyword values read from a voucher's recognition text and converts them to typed
 * values. Parse splits one or two texts into keywords with a regex built from the spellings in
 * KeywordNames. It stores the first value of each keyword and lets the primary text win over the
 * secondary. Values are kept as strings: SetValue formats dates and amounts, and the TryGetValue
 * overloads parse those same formats back, along with integers and five-number page positions. A
 * missing keyword reads as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PeldeRel.PlugIn.Dibu.Business
{
    /// <summary>
    /// This class represents all of the inforamtion of an voucher.
    /// </summary>
    public class VoucherInfo
    {
        /// <summary>
        /// The parse date format.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Maps each keyword to its spelling in the recognition text, and names ending in "?" mark
        /// the unsafe variants. Every VoucherKeyword except None needs an entry, because
        /// BuildAllKeywordsExpression indexes this map for every enum value during type
        /// initialization, and ToString looks up every stored key.
        /// </summary>
        private static readonly Dictionary<VoucherKeyword, string> KeywordNames =
            new Dictionary<VoucherKeyword, string>
        {
            { VoucherKeyword.Belegdatum, "BelegDatum" },
            { VoucherKeyword.BetragBrutto, "BetragBrutto" },
            { VoucherKeyword.Belegnummer, "BelegNr" },
            { VoucherKeyword.Waehrung, "Waehrung" },
            { VoucherKeyword.BuSchluessel, "BU" },
            { VoucherKeyword.GegenKonto, "GegenKonto" },
            { VoucherKeyword.Belegfeld2, "Belegfeld2" },
            { VoucherKeyword.Konto, "Konto" },
            { VoucherKeyword.Kost1, "Kost1" },
            { VoucherKeyword.Kost2, "Kost2" },
            { VoucherKeyword.KostMenge, "KostMenge" },
            { VoucherKeyword.Skonto, "Skonto" },
            { VoucherKeyword.Buchungstext, "BuText" },
            { VoucherKeyword.SollHabenKennzeichen, "SH" },
            { VoucherKeyword.BelegdatumUnsafe, "BelegDatum?" },
            { VoucherKeyword.BetragBruttoUnsafe, "BetragBrutto?" },
            { VoucherKeyword.BelegnummerUnsafe, "BelegNr?" },
            { VoucherKeyword.PositionBelegdatum, "PosBelegDatum" },
            { VoucherKeyword.PositionBetragBrutto, "PosBetragBrutto" },
            { VoucherKeyword.PositionBelegnummer, "PosBelegNr" },
            { VoucherKeyword.UmsatzsteuerId, "UStID" },
            { VoucherKeyword.Steuernummer, "StNr" },
            { VoucherKeyword.EMail, "EMail" },
            { VoucherKeyword.Belegtyp, "Belegtyp" },
            { VoucherKeyword.GeschaeftspartnerName, "GpName" },
            { VoucherKeyword.Steuer, "Steuer" },
            { VoucherKeyword.KundenNummer, "KundenNr" },
        };

        /// <summary>
        /// Uses an empty currency symbol, comma decimals and no grouping. Example: SetValue with
        /// 1234.5m stores "1234,50", and TryGetValue reads "1234,50" back as 1234.50.
        /// </summary>
        private static readonly NumberFormatInfo NumberFormat = new NumberFormatInfo
        {
            CurrencySymbol = string.Empty,
            NumberDecimalDigits = 2,
            CurrencyDecimalDigits = 2,
            NumberDecimalSeparator = ",",
            CurrencyDecimalSeparator = ",",
            NumberGroupSeparator = string.Empty,
            CurrencyGroupSeparator = string.Empty
        };

        /// <summary>
        /// Maps each keyword to its text. SetValue stores empty text for null, so stored values are
        /// never null, but a key can be present with empty text.
        /// </summary>
        private readonly Dictionary<VoucherKeyword, string> values = new Dictionary<VoucherKeyword, string>();

        /// <summary>
        /// The expression to detect the keywords of a voucher.
        /// </summary>
        private static readonly string AllKeywordsExpression = BuildAllKeywordsExpression();

        /// <summary>
        /// Runs from the static initializer of AllKeywordsExpression, which is declared after
        /// KeywordNames. Static fields initialize in text order, so moving that field above
        /// KeywordNames would leave the map null here.
        /// </summary>
        private static string BuildAllKeywordsExpression()
        {
            var keywordExpressions = new StringBuilder();

            foreach (VoucherKeyword keyword in Enum.GetValues(typeof(VoucherKeyword)))
            {
                if (keyword == VoucherKeyword.None)
                {
                    continue;
                }

                if (keywordExpressions.Length > 0)
                {
                    keywordExpressions.Append("|");
                }

                // Only "?" is escaped, so the names are otherwise used as regex text. Example:
                // "BelegDatum?" becomes "BelegDatum\?", which matches the literal question mark
                // instead of making the final "m" optional.
                keywordExpressions.Append(Regex.Replace(KeywordNames[keyword], "\\?", "\\?"));
            }

            return keywordExpressions.ToString();
        }

        /// <summary>
        /// Gets all keywords of this instance.
        /// </summary>
        public IEnumerable<VoucherKeyword> Keywords => this.values.Keys;

        /// <summary>
        /// Determines whether this <see cref="VoucherInfo"/> has the given keyword.
        /// </summary>
        /// <param name="keyword">The keyword to check for.</param>
        /// <returns>Returns true if the given keyword is a part of the keyword collection of this instance; otherwise returns false.</returns>
        public bool ExistsKeyword(VoucherKeyword keyword)
        {
            // Checks only that the key is present, not whether its text is empty.
            return Keywords.Any(x => x == keyword);
        }

        /// <summary>
        /// Sets the specified value for the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword to set the value for.</param>
        /// <param name="value">The value to be set for the specified keyword.</param>
        public void SetValue(VoucherKeyword keyword, string value)
        {
            this.values[keyword] = value ?? string.Empty;
        }

        /// <summary>
        /// Sets the specified value for the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword to set the value for.</param>
        /// <param name="value">The value to be set for the specified keyword.</param>
        public void SetValue(VoucherKeyword keyword, DateTime value)
        {
            // Produces a two-digit day and month and a four-digit year separated by dots, the
            // exact form the DateTime TryGetValue parses back.
            this.SetValue(keyword, value.ToString(DateFormat, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Sets the specified value for the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword to set the value for.</param>
        /// <param name="value">The value to be set for the specified keyword.</param>
        public void SetValue(VoucherKeyword keyword, decimal value)
        {
            // The "C" format with NumberFormat rounds to two decimals and adds no symbol or
            // grouping. Example: 7m becomes "7,00".
            this.SetValue(keyword, value.ToString("C", NumberFormat));
        }

        /// <summary>
        /// Gets the text for the specified keyword. In case the keyword could not be found,
        /// a string.Empty is returned and nothing is throw.
        /// </summary>
        /// <param name="keyword">The keyword to get the value for.</param>
        /// <returns>
        /// The string value for the specified keyword.
        /// In case the keyword could not be found, a string.Empty is returned and nothing is throw.
        /// </returns>
        public string GetText(VoucherKeyword keyword)
        {
            // A missing key reads the same as a key stored with empty text, and only ExistsKeyword
            // tells the two apart.
            return !this.values.ContainsKey(keyword) ? string.Empty : this.values[keyword];
        }

        /// <summary>
        /// Trys to get a string value for the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword to get the string value for.</param>
        /// <param name="value">The out parameter the value found.</param>
        /// <returns>True if the value is not null or empty; otherwise false is returned.</returns>
        public bool TryGetValue(VoucherKeyword keyword, out string value)
        {
            value = this.GetText(keyword);
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Try to get an integer for the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword to get the int value for.</param>
        /// <param name="value">The out parameter the value found.</param>
        /// <returns>
        /// True if the given string value can be parsed using int.TryParse. It is false when <c>s</c> is <code>null</code>,
        /// is <see cref="F:System.String.Empty" />, or does not consist of an optional sign followed by a sequence of digits (0 through 9).
        /// </returns>
        public bool TryGetValue(VoucherKeyword keyword, out int value)
        {
            // Uses int.TryParse with the current culture and the default integer style, so
            // surrounding whitespace and a leading sign are accepted. Empty text gives false and
            // value 0.
            return int.TryParse(this.GetText(keyword), out value);
        }

        /// <summary>
        /// Try to get a <see cref="DateTime"/> instance for the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword to get the DateTime value for.</param>
        /// <param name="value">The out parameter the value found.</param>
        /// <returns>True if the DateTime.TryParseExact validate successfully, otherwise false is returned.</returns>
        public bool TryGetValue(VoucherKeyword keyword, out DateTime value)
        {
            // Accepts only an exact dd.MM.yyyy match, so a one-digit day or month, or a two-digit
            // year, fails. AssumeLocal marks the parsed result as local time.
            return DateTime.TryParseExact(this.GetText(keyword), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out value);
        }

        /// <summary>
        /// Try to get a <see cref="decimal"/> value for the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword to get the decimal value for.</param>
        /// <param name="value">The out parameter the value found.</param>
        /// <returns>True if the decimal.TryParse validate successfully, otherwise false is returned.</returns>
        public bool TryGetValue(VoucherKeyword keyword, out decimal value)
        {
            // Allows only a decimal comma, with no sign, spaces, group separators or currency
            // symbol. So "119,00" parses to 119.00, while "-5,00" and "1.000,00" fail.
            return decimal.TryParse(this.GetText(keyword), NumberStyles.AllowDecimalPoint, NumberFormat, out value);
        }

        /// <summary>
        /// Try to get a <see cref="ViewerPosition"/> instance for the specified keyword.
        /// </summary>
        /// <param name="keyword">The keyword to get the ViewerPosition instance for.</param>
        /// <param name="value">The out parameter the value found.</param>
        /// <returns>True if a ViewerPosition instance is found and all of the ViewerPositions expected group matches a value; otherwise false is returned.</returns>
        public bool TryGetValue(VoucherKeyword keyword, out ViewerPosition value)
        {
            // The pattern is not anchored, so surrounding text is ignored. Example:
            // "2;100;200;300;400" gives Page 2, Left 100, Top 200, Right 300 and Bottom 400.
            var matches = Regex.Matches(this.GetText(keyword), @"(\d+);(\d+);(\d+);(\d+);(\d+)");
            // More than one match, as in text with two position groups, counts as no position. The
            // group count is fixed at six by the pattern, so only the match count can fail here.
            if (matches.Count != 1 || matches[0].Groups.Count != 6)
            {
                value = null;
                return false;
            }

            var groups = matches[0].Groups;
            // Each group holds only digits, but a run too large for Int32 makes Convert.ToInt32
            // throw OverflowException instead of returning false.
            value = new ViewerPosition
            {
                Page = Convert.ToInt32(groups[1].Value, CultureInfo.InvariantCulture),
                Left = Convert.ToInt32(groups[2].Value, CultureInfo.InvariantCulture),
                Top = Convert.ToInt32(groups[3].Value, CultureInfo.InvariantCulture),
                Right = Convert.ToInt32(groups[4].Value, CultureInfo.InvariantCulture),
                Bottom = Convert.ToInt32(groups[5].Value, CultureInfo.InvariantCulture)
            };

            return true;
        }

        /// <summary>
        /// Returns a string that represents the current <see cref="VoucherInfo"/>.
        /// </summary>
        /// <returns>
        /// A string which represents the key value pairs of the current <see cref="VoucherInfo"/>.
        /// </returns>
        public override string ToString()
        {
            var text = new StringBuilder();
            foreach (VoucherKeyword keyword in this.values.Keys)
            {
                if (text.Length > 0)
                {
                    text.Append(" ");
                }

                // Example output: BelegNr "RE 1" SH "H". Any stored key without a KeywordNames
                // entry makes this line throw.
                text.AppendFormat("{0} \"{1}\"", KeywordNames[keyword], this.values[keyword]);
            }

            return text.ToString();
        }

        /// <summary>
        /// Parse looking for keywords.
        /// </summary>
        /// <param name="primaryKeywords">The primary keywords to parse.</param>
        /// <param name="secondaryKeywords">The secondary keywords to parse, keep in mind that the primary keywords
        /// are more important and will override the secondary keywords. </param>
        public void Parse(string primaryKeywords, string secondaryKeywords)
        {
            // Clearing first means a second Parse call replaces all earlier values, including
            // those set through SetValue.
            this.values.Clear();

            string keywords = primaryKeywords ?? string.Empty;
            this.ParseAndAddValues(keywords);

            // The primary text is parsed first, and ParseAndAddValues only adds keys not yet
            // present, so a keyword in both texts keeps its primary value. Example: primary "Konto
            // 1200" and secondary "Konto 1400 Kost1 10" give Konto 1200 and Kost1 10.
            if (!string.IsNullOrEmpty(secondaryKeywords))
            {
                this.ParseAndAddValues(secondaryKeywords);
            }
        }

        /// <summary>
        /// Parses the input text for keywords, convert it to VoucherKeyword and store them into the values collection.
        /// </summary>
        /// <param name="text">The text to parse for keywords.</param>
        private void ParseAndAddValues(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Removes Buchungsinfo and its quoted text before parsing, so words inside it are not
            // read as keywords. The value stops at its closing quote, so keywords later on the
            // same line are kept.
            if (text.Contains("Buchungsinfo"))
            {
                text = Regex.Replace(text, "Buchungsinfo \"[^\"]*\"", string.Empty);
            }

            Dictionary<VoucherKeyword, string> result = Parse(text);
            // Keeps only keywords not yet in values. Because Parse already kept the first
            // occurrence within this text, a keyword repeated in one text also keeps its first
            // value.
            IEnumerable<VoucherKeyword> existingKeywords = result.Keys.Where(keyword => !this.ExistsKeyword(keyword));
            foreach (VoucherKeyword keyword in existingKeywords)
            {
                this.values[keyword] = result[keyword];
            }
        }

        /// <summary>
        /// Parses the specified text for keywords, convert it to VoucherKeyword and there values.
        /// </summary>
        /// <param name="text">The text to be parsed for keywords.</param>
        /// <returns>A collection of key value pairs of the found keyword (key) and their values.</returns>
        private static Dictionary<VoucherKeyword, string> Parse(string text)
        {
            var result = new Dictionary<VoucherKeyword, string>();

            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            // Matches a keyword name at the start or after whitespace, then one space, then either
            // a double-quoted value that may contain spaces or a run of non-space characters. The
            // lookbehind stops "Konto" from matching inside "GegenKonto". Example: 'BelegNr "RE 1"
            // BetragBrutto 119,00' yields BelegNr = RE 1 and BetragBrutto = 119,00.
            var expression = string.Format(
                CultureInfo.InvariantCulture,
                @"(?<!\S)(?<KEY>{0}) (?("")""(?<VAL>[^""]*)""|(?<VAL>[^ ]*))",
                AllKeywordsExpression);

            // An unquoted value is empty when the keyword is followed by two spaces, so the key is
            // stored with empty text. An opening quote with no closing quote makes the match fail,
            // so that keyword is skipped.
            var matches = Regex.Matches(text, expression);
            foreach (Match match in matches)
            {
                Group keywordGroup = match.Groups["KEY"];
                Group valueGroup = match.Groups["VAL"];

                VoucherKeyword keyword = ParseKeyword(keywordGroup.Value);
                // Within one text the first occurrence of a keyword wins, and later repeats are
                // ignored.
                if (!result.ContainsKey(keyword))
                {
                    result.Add(keyword, valueGroup.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Parses the specified keyword.
        /// </summary>
        /// <param name="keywordText">The keyword to parse and convert to a <see cref="VoucherKeyword"/>.</param>
        /// <returns>
        /// Returns the provided keyword as a matching <see cref="VoucherKeyword"/>.
        /// If it could not be matched, <see cref="VoucherKeyword.None"/> is returned.
        /// </returns>
        private static VoucherKeyword ParseKeyword(string keywordText)
        {
            // Uses an exact, case-sensitive match on the spelling. The regex captures only listed
            // spellings, so a lookup miss, which would give default(VoucherKeyword), does not
            // arise from Parse.
            return KeywordNames.FirstOrDefault(pair => pair.Value == keywordText).Key;
        }
    }
}
