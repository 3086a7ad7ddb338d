/*
 * Formats the numbers of the program's records as the master-data system writes them: an order's
 * year number is its year of creation (four digits) followed by its number within the year (six
 * digits), as 2024 and 15 give 2024000015.
 */
using System.Globalization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsDataFormater
    {
        public static string FormatOrderYearAndNumber(string year, string number)
        {
            int yearValue, numberValue;
            if (!int.TryParse(year, NumberStyles.Integer, CultureInfo.InvariantCulture, out yearValue) ||
                !int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out numberValue))
                return (year ?? string.Empty) + (number ?? string.Empty);
            return yearValue.ToString("D4", CultureInfo.InvariantCulture) + numberValue.ToString("D6", CultureInfo.InvariantCulture);
        }
    }
}
