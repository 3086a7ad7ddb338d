/*
 * Stand-in for the host framework's argument checks (Torderel.Framework.Diagnostics.Guard): each
 * throws when its condition fails.
 */
using System;

namespace Torderel.Framework.Diagnostics
{
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
        }

        public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
        {
            if (string.IsNullOrEmpty(argumentValue))
                throw new ArgumentException("The argument must not be null or empty.", argumentName);
        }

        public static void ArgumentMatchesCondition(bool condition, string message)
        {
            if (!condition)
                throw new ArgumentException(message);
        }

        public static void MemberNotNull(object member, string memberName)
        {
            if (member == null)
                throw new InvalidOperationException(memberName + " is not set.");
        }
    }
}
