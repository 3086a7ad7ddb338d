/*
 * Expands short order numbers, law file numbers and law file register numbers into fixed-width
 * standard forms when passed as the provider of composite formatting, for example
 * string.Format(formatter, "{0:OrderNumber}", value). GetFormat hands out the instance itself, and
 * Format picks a routine by the format string. Each routine leaves input alone if it already
 * contains the full form. Otherwise it splits the input with GetValidParts and expands the year
 * with YearNumberFormatter. The class holds no state, so one instance can serve many calls.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper
{
    /// <summary>
    ///     This is a class to format the input string
    /// </summary>
    public class InputFormatter : IFormatProvider, ICustomFormatter
    {


        #region ICustomFormatter Members

        /// <summary>
        ///     Gets the format.
        /// </summary>
        /// <param name="formatType">Type of the format.</param>
        /// <returns>Instance of Target class</returns>
        public object GetFormat(Type formatType)
        {
            // Composite formatting asks the provider for an ICustomFormatter; returning this
            // routes every placeholder through Format below, while any other requested type gets
            // null.
            if (formatType == typeof(ICustomFormatter))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        ///     Formats the specified format.
        /// </summary>
        /// <param name="format">The format of input string, currently supports order format and law file format.</param>
        /// <param name="arg">Input string</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>Formatted string</returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Equals is not overridden, so this is reference equality: only a call that passes
            // this very instance as provider is formatted, and any other provider gets null.
            if (!Equals(formatProvider))
            {
                return null;
            }
            // Convert.ToString turns a null arg into an empty string, so null and empty input both
            // yield string.Empty.
            var argString = Convert.ToString(arg);
            if (string.IsNullOrEmpty(argString))
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(format))
            {
                // NONE matches no case of the switch, so a missing format returns the text
                // unchanged.
                format = "NONE";
            }
            // Format names match case-insensitively; an unknown name also falls through and
            // returns the text as given.
            switch (format.ToUpper())
            {
                case "ORDERNUMBER":
                    argString = OrderFormatter(argString);
                    break;
                case "LAWFILENUMBER":
                    argString = LawFileNumberFormatter(argString);
                    break;
                case "LAWFILEREGISTERNUMBER":
                    argString = LawFileRegisterNumberFormatter(argString);
                    break;
            }
            return argString;
        }

        #endregion


        #region Private Function

        /// <summary>
        ///     Format the ordernumber and return a full expanded string of ordernumber.
        /// </summary>
        /// <param name="inputString">Input string, e.g. 06-5 or 06/5</param>
        /// <returns>Formatted string of order number e.g. 2006 - 000005</returns>
        private string OrderFormatter(string inputString)
        {
            // The pattern is not anchored, so any input containing four digits, space, dash,
            // space, six digits anywhere counts as already formatted and is returned unchanged.
            var searchRegex = new Regex(@"[0-9]{4}\s[-]\s[0-9]{6}", RegexOptions.IgnoreCase);
            var isMatch = searchRegex.IsMatch(inputString);

            if (!isMatch)
            {
                IList<string> orderParts = GetValidParts(inputString);

                // Input with no dash, slash or single space yields no parts and is returned as
                // typed. A split always yields at least two parts, so index 1 exists, and parts
                // after the second are ignored. Example: 06-5 splits into 06 and 5, the year
                // becomes 2006 and 5 is padded to 000005, giving 2006 - 000005.
                if (orderParts.Count > 0)
                {
                    var stringBuilder = new StringBuilder();
                    var firstPart = orderParts[0].Trim();
                    var secondPart = orderParts[1].Trim();

                    stringBuilder.Append(YearNumberFormatter(firstPart));
                    stringBuilder.Append(" - ");
                    stringBuilder.Append(secondPart.PadLeft(6, '0'));

                    inputString = stringBuilder.ToString();
                }
            }
            return inputString;
        }

        /// <summary>
        ///     Format the law file number
        /// </summary>
        /// <param name="inputString">Input string, e.g. 1-08 or 9999 or 13 - 97</param>
        /// <returns>Formatted string of law file number e.g. 000001-2008/001:00, 000009-2010/001:00, 000013-1997/001:00</returns>
        private string LawFileNumberFormatter(string inputString)
        {
            // A complete number such as 000001-2008/001:00 contains this pattern and passes
            // through unchanged.
            var searchRegex = new Regex(@"[0-9]{6}[-][0-9]{4}[/][0-9]{3}[:][0-9]{2}");
            var isMatch = searchRegex.IsMatch(inputString);

            if (!isMatch)
            {
                var lawFileNumberParts = GetValidParts(inputString);
                // Example: 1-08 gives 000001 and year 2008, so 000001-2008/001:00; PadLeft only
                // lengthens, so a number longer than six characters is kept whole.
                if (lawFileNumberParts.Count > 0)
                {
                    var originalLawFileNumber = lawFileNumberParts[0].Trim();
                    var yearNumber = lawFileNumberParts[1].Trim();

                    yearNumber = YearNumberFormatter(yearNumber);

                    var stringBuilder = new StringBuilder();
                    stringBuilder.Append(originalLawFileNumber.PadLeft(6, '0'));
                    stringBuilder.Append('-');
                    stringBuilder.Append(yearNumber);
                    stringBuilder.Append("/001:00");


                    inputString = stringBuilder.ToString();
                }
                // Reached only when no separator was found, since the branch above does not change
                // the part list. The whole input becomes the number and the empty year fails to
                // parse, so the current year is used: 9999 becomes 009999- followed by the current
                // year and /001:00.
                if (lawFileNumberParts.Count == 0)
                {
                    var originalLawFileNumber = inputString;
                    var yearNumber = string.Empty;
                    yearNumber = YearNumberFormatter(yearNumber);

                    var stringBuilder = new StringBuilder();
                    stringBuilder.Append(originalLawFileNumber.PadLeft(6, '0'));
                    stringBuilder.Append('-');
                    stringBuilder.Append(yearNumber);
                    stringBuilder.Append("/001:00");

                    inputString = stringBuilder.ToString();
                }
            }
            return inputString;
        }

        /// <summary>
        ///     For the law file register
        /// </summary>
        /// <param name="inputString">Input string, e.g. 1-08 or 9999 or 13 - 97</param>
        /// <returns>Formatted string of law file number e.g. 00001-08, 00009-10, 00013-97</returns>
        private string LawFileRegisterNumberFormatter(string inputString)
        {
            // Also unanchored: text containing five digits, space, dash, space, two digits is
            // returned unchanged.
            var searchRegex = new Regex(@"[0-9]{5}\s[-]\s[0-9]{2}");
            var isMatch = searchRegex.IsMatch(inputString);

            if (!isMatch)
            {
                var lawFileNumberParts = GetValidParts(inputString);
                if (lawFileNumberParts.Count > 0)
                {
                    var originalLawFileNumber = lawFileNumberParts[0].Trim();
                    var yearNumber = lawFileNumberParts[1].Trim();

                    yearNumber = YearNumberFormatter(yearNumber);

                    var stringBuilder = new StringBuilder();
                    stringBuilder.Append(originalLawFileNumber.PadLeft(5, '0'));
                    stringBuilder.Append('-');
                    // Only the last two characters of the expanded year are kept: 13 - 97 splits
                    // on the dash into 13 and 97, giving 00013 and 1997, so 00013-97.
                    stringBuilder.Append(yearNumber.Substring(yearNumber.Length - 2, 2));

                    inputString = stringBuilder.ToString();
                }
                // Without a separator the whole input is the number and the year comes from the
                // current date, so 42 becomes 00042- followed by the last two digits of the
                // current year.
                if (lawFileNumberParts.Count == 0)
                {
                    var originalLawFileNumber = inputString;
                    var yearNumber = string.Empty;
                    yearNumber = YearNumberFormatter(yearNumber);

                    var stringBuilder = new StringBuilder();
                    stringBuilder.Append(originalLawFileNumber.PadLeft(5, '0'));
                    stringBuilder.Append('-');
                    stringBuilder.Append(yearNumber.Substring(yearNumber.Length - 2, 2));

                    inputString = stringBuilder.ToString();
                }
            }

            return inputString;
        }

        /// <summary>
        ///     Year number should be 4 digitals, if it's less than 4 char, this function will 
        ///     do the expansion and return the result. if parse failed, will return current year number.
        /// </summary>
        /// <param name="yearNumber">Input 2 or 4 digitals string of year number</param>
        /// <returns>Return 4 digitals string of year number</returns>
        private string YearNumberFormatter(string yearNumber)
        {
            int yearNumberInt;
            // int.TryParse accepts surrounding white space and a sign; empty or non-numeric text
            // fails and falls back to the current year.
            var isParsed = int.TryParse(yearNumber, out yearNumberInt);
            if (isParsed)
            {

                // Two-digit years up to 80 map into the 2000s and 81 to 99 into the 1900s, so 08
                // becomes 2008 and 97 becomes 1997. After adding 2000 the value exceeds 99, so the
                // second check cannot fire as well. Values outside 0 to 99, such as 2008 or 100,
                // pass through as parsed.
                if (yearNumberInt >= 0 && yearNumberInt <= 80)
                {
                    yearNumberInt += 2000;
                }
                if (yearNumberInt > 80 && yearNumberInt <= 99)
                {
                    yearNumberInt += 1900;
                }
            }
            else
            {
                // If convert failed, get current year
                yearNumberInt = DateTime.Now.Year;
            }

            return Convert.ToString(yearNumberInt);
        }

        /// <summary>
        ///     Get valid string parts of input string separated by space, slash or dash
        /// </summary>
        /// <param name="inputString">Input string</param>
        /// <returns>Current string parts</returns>
        private IList<string> GetValidParts(string inputString)
        {
            IList<string> valueParts = new List<string>();

            // Separators are tried in a fixed order: dash, then slash, then a single space, and
            // the Count check keeps the first match. 13 - 97 splits on the dash although it has
            // spaces, while 13 97 splits on its one space.
            if (inputString.Contains('-') && valueParts.Count == 0)
            {
                valueParts = inputString.Split('-').ToList();
            }

            if (inputString.Contains('/') && valueParts.Count == 0)
            {
                valueParts = inputString.Split('/').ToList();
            }

            // Input with two or more spaces and no dash or slash is not split, so an empty list is
            // returned.
            if (inputString.Count(c => c == ' ') == 1 && valueParts.Count == 0)
            {
                valueParts = inputString.Split(' ').ToList();
            }

            return valueParts;

        }

        #endregion
    }
}
