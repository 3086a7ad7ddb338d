/*
 * Adds a key and value only when the key is not null and not already present; otherwise nothing
 * happens and the first value stays.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper
{
	public static class DictionaryExtensions
	{
		public static void SafeAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			if (key == null)
			{
				return;
			}

			if (dictionary.ContainsKey(key))
			{
				return;
			}

			dictionary.Add(key, value);
		}
	}
}
