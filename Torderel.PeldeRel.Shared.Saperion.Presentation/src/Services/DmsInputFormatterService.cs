/*
 * Formats the values of three known mask fields through the custom InputFormatter provider and
 * passes every other value through unchanged.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.Services
{
	/// <summary>
	/// This service provides methods to work with the Saperion mask
	/// </summary>
	[DmsService(typeof(IDmsInputFormatterService))]
	public class DmsInputFormatterService : IDmsInputFormatterService
	{
		/// <summary>
		/// Format the given field value based on the inputformater configuration
		/// </summary>
		/// <param name="fieldName">Name of the field</param>
		/// <param name="fieldValue">unformated value of the field</param>
		/// <returns>the formatted value of the field</returns>
		public string FormatValueByField(string fieldName, string fieldValue)
		{
			string result = fieldValue;
			// The value is returned as given, including null, when the field name or value is null
			// or empty. The same happens when the field name does not exactly and case-sensitively
			// match one of the cases below.
			if (!string.IsNullOrEmpty(fieldName) && !string.IsNullOrEmpty(fieldValue))
			{
				switch (fieldName)
				{
					case "AUFTRAG_AJ_NR":
						// string.Format asks the InputFormatter provider for a custom formatter
						// and hands it the text after the colon, here ORDERNUMBER, as the format
						// name.
						result = string.Format(new InputFormatter(), "{0:ORDERNUMBER}", fieldValue);
						break;
					case "RA_REGISTER_NR":
						result = string.Format(new InputFormatter(), "{0:LAWFILEREGISTERNUMBER}", fieldValue);
						break;
					case "RA_AKTEN_NR":
						result = string.Format(new InputFormatter(), "{0:LAWFILENUMBER}", fieldValue);
						break;
				}
			}

			return result;
		}
	}
}
