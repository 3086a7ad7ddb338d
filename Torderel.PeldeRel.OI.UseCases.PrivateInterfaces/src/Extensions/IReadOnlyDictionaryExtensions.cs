/*
 * Reads a string value from a dictionary of use-case info and converts it to the requested type
 * through the IDmsTypeConverter obtained from DmsServiceProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Extensions
{
    /// <summary>
    /// Provides extension methods for readonly dictionaries.
    /// </summary>
    public static class IReadOnlyDictionaryExtensions
    {
        /// <summary>
        /// Tries to get the value for the given UseCaseInfo object from the passed in readonly dictionary.
        /// </summary>
        /// <typeparam name="TValue">The target type of the value.</typeparam>
        /// <param name="useCaseInfos">The readonly information for successfully executed use-cases.</param>
        /// <param name="useCaseInfoKey">The key to obtain the value of a UseCaseInfo object with.</param>
        /// <param name="useCaseInfoValue">The variable to put the obtained value into.</param>
        /// <returns><c>true</c> if a match was found, otherwise <c>false</c>.</returns>
        public static bool TryGetUseCaseInfoValue<TValue>(this IReadOnlyDictionary<string, string> useCaseInfos, string useCaseInfoKey, out TValue useCaseInfoValue)
        {
            var wasUserSelected = false;

            // Null and empty keys are both rejected with ArgumentNullException before the
            // dictionary is examined.
            if (string.IsNullOrEmpty(useCaseInfoKey))
            {
                throw new ArgumentNullException("useCaseInfoKey", "NO use-case-info-key given!");
            }

            // A null dictionary or a missing key leaves this default, e.g. 0 for int, and the
            // method returns false.
            useCaseInfoValue = default(TValue);
            if (useCaseInfos != null &&
                useCaseInfos.ContainsKey(useCaseInfoKey))
            {
                var value = useCaseInfos[useCaseInfoKey];

                // When no converter is returned, the ?. operator gives null and a reference TValue
                // ends as null. A converter result of another type makes the cast throw
                // InvalidCastException.
                var converter = DmsServiceProvider.GetService<IDmsTypeConverter>();

                // ReSharper disable once PossibleInvalidCastException
                useCaseInfoValue = (TValue)converter?.ConvertTo(value, typeof(TValue));

                // True means the key was present, not that the converted value is non-null.
                wasUserSelected = true;
            }
            return wasUserSelected;
        }
    }
}
