/*
 * Wraps a string so that comparisons treat null and empty text as the same value. The implicit
 * conversion from string stores null as an empty string, so == and != on two converted strings
 * compare their stored text ordinally and case-sensitively. Equals and GetHashCode use the same
 * stored text, which keeps instances usable as keys as long as Value is not changed afterwards.
 */
#region Using Directives

using System;

#endregion

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper
{
    /// <summary>
    ///     Class for an implicit conversion of a string into a custom string so an empty string and a null string are evaluated as the same.
    /// </summary>
    public sealed class NullOrEmptyUnawareString
    {
        #region Methods

        /// <summary>
        ///     Casts a given String into a custom implementation of the String class and also casts null values into empty strings.
        /// </summary>
        /// <param name="source">The string to be casted into the custom implementation.</param>
        /// <returns>Returns an instance of a custom implementation of the string class.</returns>
        public static implicit operator NullOrEmptyUnawareString(string source)
        {
            // Example: with string a = null and b = "", (NullOrEmptyUnawareString)a == b converts
            // both to instances holding "" and is true.
            return new NullOrEmptyUnawareString { Value = source ?? string.Empty };
        }

        /// <summary>
        ///     Performs an inequality test of the string values.
        /// </summary>
        /// <param name="left">The instance of the custom string on the left side.</param>
        /// <param name="right">The instance of the custom string on the right side.</param>
        public static bool operator !=(NullOrEmptyUnawareString left, NullOrEmptyUnawareString right)
        {
            // Mirrors the == operator below with the result negated, so any pair that == reports
            // equal yields false here.
            if (ReferenceEquals(left, null))
            {
                left = new NullOrEmptyUnawareString();
            }

            if (ReferenceEquals(right, null))
            {
                right = new NullOrEmptyUnawareString();
            }

            return !string.Equals(left.Value ?? string.Empty, right.Value ?? string.Empty);
        }

        /// <summary>
        ///     Performs an equality test of the string values.
        /// </summary>
        /// <param name="left">The instance of the custom string on the left side.</param>
        /// <param name="right">The instance of the custom string on the right side.</param>
        /// <returns>
        ///     Returns <c>true</c> if the string values are equal. Otherwise <c>false</c> will be
        ///     returned.
        /// </returns>
        public static bool operator ==(NullOrEmptyUnawareString left, NullOrEmptyUnawareString right)
        {
            // A null operand becomes a new instance whose Value is left unset, so the comparison
            // never dereferences null, and two null operands compare equal.
            if (ReferenceEquals(left, null))
            {
                left = new NullOrEmptyUnawareString();
            }

            if (ReferenceEquals(right, null))
            {
                right = new NullOrEmptyUnawareString();
            }

            return string.Equals(left.Value ?? string.Empty, right.Value ?? string.Empty);
        }

        private
            bool Equals(NullOrEmptyUnawareString other)
        {
            // Called only from Equals(object) after its type check, so other is never null here.
            return string.Equals(Value, other.Value);
        }

        public override
            bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // A plain string argument is not of this type, so Equals(object) with a string returns
            // false even when the text matches; only the operators convert strings.
            return obj is NullOrEmptyUnawareString && Equals((NullOrEmptyUnawareString)obj);
        }

        public override
            int GetHashCode()
        {
            // Equal Value texts give equal hash codes, matching Equals, and an instance whose
            // Value was never set hashes to 0.
            if (Value == null)
            {
                return 0;
            }
            return Value.GetHashCode();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the value of the instance of the custom string.
        /// </summary>
        public string Value { get; set; }

        #endregion
    }
}
