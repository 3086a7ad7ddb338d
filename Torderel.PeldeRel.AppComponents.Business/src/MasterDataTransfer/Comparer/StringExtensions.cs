/*
 * Compares strings loosely for master-data matching, treating null and empty as the same value and
 * ignoring case.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Uses an invariant-culture, case-insensitive compare: null equals "" and "abc" equals
        /// "ABC". Whitespace is not normalized, so " " differs from null.
        /// </summary>
        public static bool EqualsEmptyAsNull(this string a, string b)
        {
            if (string.IsNullOrEmpty(a))
            {
                a = null;
            }

            if (string.IsNullOrEmpty(b))
            {
                b = null;
            }

            return string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        /// <summary>
        /// Uses an ordinal ignore-case comparison, which suits Guid text: "ABC-1" equals "abc-1",
        /// and null equals "".
        /// </summary>
        public static bool GuidEquals(this string a, string b)
        {
            if (string.IsNullOrEmpty(a))
            {
                a = null;
            }

            if (string.IsNullOrEmpty(b))
            {
                b = null;
            }

            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
