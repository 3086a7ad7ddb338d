/*
 * Fills the temporary topic field of an index form when it holds no real text yet, building the
 * subject the same way the format-rule semantic does. The form's topic name selects an extended
 * topic record. Its FormatRule, or the configured or built-in default, is adjusted for a missing
 * year or month, split on plus signs and joined from literal parts and non-empty field values.
 * Unlike the format-rule semantic, it never writes the topic field and has no fallback to document
 * type names. Without a topic name or a matching record, nothing is written. Services are resolved
 * lazily and cached per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.MaskSemantics
{
    [DmsService(typeof(IMaskSemanticInitialValuesCorrection))]
    public class MaskSemanticInitialValuesCorrection : MaskBaseService, IMaskSemanticInitialValuesCorrection
    {
        #region Constants

        /// <summary>
        /// Identical to the constants in MaskSemanticFormatRule, so both semantics build a subject
        /// from the same defaults and the same VJ/VM pattern.
        /// </summary>
        private const string FallbackRuleNew = "BETREFF_EXT+\" \"+VJ+\"/\"+VM+\" \"+WI_BEZ";
        private const string FallbackRuleOld = "BETREFF_EXT+\" \"+WI_BEZ+\" \"+VJ+\"/\"+VM";
        private const string YearSlashMonthPattern = @"(VJ[\s]*[\+][\s]*[\""][\s]*[/][\""][\s]*[\+][\s]*VM)";

        #endregion

        #region private fields

        /// <summary>
        /// Resolved on first use of DataModelAccessService and then reused by
        /// ExtendedTopicDataAccess.
        /// </summary>
        IDmsDataModelAccessService _dataModelAccessService;
        private IDmsConfigurationHandler _dmsConfigurationHandler;
        private IDmsDataModelAccess<IExtendedTopic> _extendedTopicDataModelAccess;
        #endregion

        #region Public Properties

        public IDmsDataModelAccess<IExtendedTopic> ExtendedTopicDataAccess
        {
            get
            {
                return _extendedTopicDataModelAccess ??
                       (_extendedTopicDataModelAccess = DataModelAccessService.AsDataModelAccess<IExtendedTopic>());
            }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                return _dataModelAccessService ??
                       (_dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
            }
        }

        private IDmsConfigurationHandler DmsConfigurationHandler
        {
            get
            {
                return _dmsConfigurationHandler ??
                       (_dmsConfigurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>());
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the temporary topic.
        /// </summary>
        /// <param name="nativeMask">The native mask.</param>
        public void InitializeTemporaryTopic(IMask nativeMask)
        {
            // A null mask does nothing.
            if (nativeMask != null)
            {
                var field = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.TemporaryFieldNames.ExtendedTopic, nativeMask);
                string value = field.Value;
                value = value.Trim();

                // Only an empty value, or the text TRUE or FALSE in any case, is replaced. Any
                // other text is left untouched, so a subject already written is not rebuilt.
                if (string.IsNullOrEmpty(value) || value.ToUpper().Equals("TRUE") || value.ToUpper().Equals("FALSE"))
                {
                    var topicField = (NullOrEmptyUnawareString)GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Name, nativeMask);

                    // Without a topic name there is no record to take a rule from, so the
                    // temporary field stays as it is.
                    if (!string.IsNullOrEmpty(topicField.Value))
                    {
                        string newValue = CreateTopicByMaskValues(nativeMask);

                        // An empty subject is not written, so a TRUE or FALSE value remains in the
                        // field.
                        if (!string.IsNullOrEmpty(newValue))
                        {
                            SetFieldByName(MaskConstants.TemporaryFieldNames.ExtendedTopic, nativeMask, newValue);
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the topic by mask values.
        /// </summary>
        /// <param name="nativeMask">The native mask.</param>
        /// <returns></returns>
        private string CreateTopicByMaskValues(IMask nativeMask)
        {
            // Returns an empty string when the topic name is empty or no record matches; the
            // caller then writes nothing.
            string result;
            
            string currentExtendedTopic = GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Name, nativeMask);
            result = string.Empty;

            if (!string.IsNullOrEmpty(currentExtendedTopic))
            {
                // If several records share the name, only the first is used.
                IExtendedTopic currentElement =
                    ExtendedTopicDataAccess
                        .Read(e => e.Name == currentExtendedTopic && e.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst)
                        .FirstOrDefault();

                if (currentElement != null)
                {
                    string formatRule = currentElement.FormatRule;

                    // A rule stored on the topic record takes precedence over configuration and
                    // the built-in default.
                    if (string.IsNullOrEmpty(formatRule))
                    {
                        formatRule = GetStandardFormatRule();
                    }

                    result = EvaluateFormatRule(formatRule, nativeMask);
                }
            }

            return result;
        }
        
        /// <summary>
        /// Gets the standard format rule from Configuration.
        /// </summary>
        /// <returns></returns>
        private string GetStandardFormatRule()
        {
            // The flag is compared case-insensitively; a configured AlternativeFormattingRule
            // overrides either default.
            if (DmsConfigurationHandler.GetConfigurationValue("TORDEREL MaskControlSetting",
                "UseOldFormattingRule", "FALSE").ToUpper() == "TRUE")
            {
                return DmsConfigurationHandler.GetConfigurationValue("TORDEREL MaskControlSetting",
                    "AlternativeFormattingRule", FallbackRuleOld);
            }

            return DmsConfigurationHandler.GetConfigurationValue("TORDEREL MaskControlSetting",
                "AlternativeFormattingRule", FallbackRuleNew);
        }

        /// <summary>
        /// Evaluates the format rule.
        /// </summary>
        /// <param name="formatRule">The format rule.</param>
        /// <param name="nativeMask">The native mask.</param>
        /// <returns></returns>
        private string EvaluateFormatRule(string formatRule, IMask nativeMask)
        {
            string result = string.Empty;

            // Reduces the VJ "/" VM group before splitting when one of the two values is empty.
            formatRule = ClearStandardFormatRule(formatRule, nativeMask);

            var resultBuilder = new StringBuilder();
            resultBuilder.Append(result);

            if (!string.IsNullOrEmpty(formatRule))
            {
                string[] funcs = formatRule.Split('+');
                List<string> resultParts = new List<string>();

                foreach (string item in funcs)
                {
                    // The check runs on the untrimmed item; a literal with spaces outside its
                    // quotes is treated as a field name.
                    if (item.StartsWith("\"") && item.EndsWith("\""))
                    {
                        string fixedValue = GetFixedValue(item.Trim(), "\"");

                        if (!string.IsNullOrEmpty(fixedValue))
                        {
                            fixedValue = ClearValues(item.Trim(), fixedValue);
                            resultParts.Add(fixedValue);
                        }
                    }
                    else
                    {

                        // Unlike MaskSemanticFormatRule, the name is only trimmed, not uppercased.
                        // It reaches GetSafeFieldValue and ClearValues in the case written in the
                        // rule.
                        string value = GetSafeFieldValue(item.Trim(), nativeMask);

                        if (!string.IsNullOrEmpty(value))
                        {
                            value = ClearValues(item.Trim(), value);
                            resultParts.Add(value);
                        }
                    }
                }

                // Example: parts Tax, " ", " ", Foo collapse to Tax Foo, because a part starting
                // with a space replaces a trailing space.
                foreach (var partValue in resultParts)
                {
                    // remove space before adding partValue if it starts with space and last char in result is a space
                    if (resultBuilder.ToString().EndsWith(" ") && partValue.StartsWith(" "))
                    {
                        resultBuilder.Remove(resultBuilder.Length - 1, 1);
                    }

                    resultBuilder.Append(partValue);
                }
            }

            return resultBuilder.ToString().Trim();
        }

        /// <summary>
        /// Clears the field value.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="value">The value.</param>
        private string ClearValues(string field, string value)
        {
            string result = value;

            // Trailing semicolons are removed only for the year and month fields; for example 05;
            // becomes 05.
            if (field == MaskConstants.FieldNames.Order.YearOfAssessment ||
                field == MaskConstants.FieldNames.Order.MonthOfAssessment)
            {
                result = result.TrimEnd(';');
            }

            return result;
        }

        /// <summary>
        /// Gets the value between 2 strings.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="searchString">The search string.</param>
        /// <returns></returns>
        private string GetFixedValue(string value, string searchString)
        {
            string result = string.Empty;

            if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(searchString))
            {
                // For "/" the start is 1 and the count is 2 - 1 = 1, giving /. For "" the count is
                // 0, so the result stays empty.
                int startPos = value.IndexOf(searchString, StringComparison.Ordinal) + searchString.Length;
                int count = value.LastIndexOf(searchString, StringComparison.Ordinal) - searchString.Length;

                if (count > 0)
                {
                    result = value.Substring(startPos, count);
                }
            }

            return result;
        }

        /// <summary>
        /// Clears the standard format rule.
        /// </summary>
        /// <param name="formatRule">The format rule.</param>
        /// <param name="nativeMask">The native mask.</param>
        /// <returns></returns>
        private string ClearStandardFormatRule(string formatRule, IMask nativeMask)
        {
            string result = formatRule;

            string vj = GetSafeFieldValue("VJ", nativeMask);
            string vm = GetSafeFieldValue("VM", nativeMask);

            var regEx = new Regex(YearSlashMonthPattern);
            MatchCollection matchCollection = regEx.Matches(formatRule);

            // With both values present the rule is unchanged. With VJ empty the group becomes VM,
            // and with only VM empty it becomes VJ, dropping the slash.
            if (matchCollection.Count > 0)
            {
                if (string.IsNullOrEmpty(vj))
                {
                    result = regEx.Replace(formatRule, "VM");
                }
                else if (string.IsNullOrEmpty(vm))
                {
                    result = regEx.Replace(formatRule, "VJ");
                }
            }

            return result;
        }

        #endregion
    }
}
