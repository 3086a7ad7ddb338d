/*
 * Builds the subject for an index form from a format rule and writes it into the form. The form's
 * topic name selects an extended topic record. That record's FormatRule, or else a configured or
 * built-in default, is first adjusted for an empty year or month field. It is then split on plus
 * signs into quoted literals and field names, and the non-empty values are joined. The result goes
 * into both the topic field and the temporary topic field. When no topic name is set and the topic
 * field is empty, the topic field instead gets the name of the outgoing document type, or else the
 * incoming one.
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

namespace Torderel.PeldeRel.Shared.Saperion.Presentation.MaskSemantics
{
    [DmsService(typeof(IMaskSemanticBase), Argument = "FormatRule_MaskSemantic")]
    public class MaskSemanticFormatRule : MaskBaseService, IMaskSemanticBase
    {
        #region Constants

        /// <summary>
        /// Default rule when neither the topic record nor configuration supplies one: topic text,
        /// then year/month, then WI_BEZ, joined by spaces. Parts are separated by plus signs;
        /// quoted parts are literals, the rest are field names.
        /// </summary>
        private const string FallbackRuleNew = "BETREFF_EXT+\" \"+VJ+\"/\"+VM+\" \"+WI_BEZ";
        /// <summary>
        /// Same parts as FallbackRuleNew, but year/month comes at the end; chosen only when
        /// UseOldFormattingRule is TRUE and no alternative rule is configured.
        /// </summary>
        private const string FallbackRuleOld = "BETREFF_EXT+\" \"+WI_BEZ+\" \"+VJ+\"/\"+VM";
        /// <summary>
        /// Matches VJ + "/" + VM with optional whitespace around each plus and after the opening
        /// quote of the literal, so ClearStandardFormatRule can drop the slash when one of the two
        /// values is empty.
        /// </summary>
        private const string YearSlashMonthPattern = @"(VJ[\s]*[\+][\s]*[\""][\s]*[/][\""][\s]*[\+][\s]*VM)";

        #endregion

        #region Private Fields

        /// <summary>
        /// Each handle is created on first use by its property below and reused for the life of the
        /// instance.
        /// </summary>
        private IDmsDataModelAccess<IExtendedTopic> _extendedTopicDataModelAccess;
        private IDmsDataModelAccess<IOutboundDocumentType> _outboundDocumentTypeDataModelAccess;
        private IDmsDataModelAccess<IInboundDocumentType> _inboundDocumentTypeDataModelAccess;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsConfigurationHandler _dmsConfigurationHandler;
        #endregion

        #region Public Properties

        public IDmsDataModelAccess<IExtendedTopic> ExtendedTopicDataAccess
        {
            get
            {
                // The ?? assignment caches the handle; only a null result would be requested again
                // on the next access.
                return _extendedTopicDataModelAccess ??
                       (_extendedTopicDataModelAccess = DataModelAccessService.AsDataModelAccess<IExtendedTopic>());
            }
        }

        private IDmsDataModelAccess<IInboundDocumentType> InboundDocumentTypeDataModelAccess
        {
            get
            {
                return _inboundDocumentTypeDataModelAccess ??
                       (_inboundDocumentTypeDataModelAccess = DataModelAccessService.AsDataModelAccess<IInboundDocumentType>());
            }
        }

        private IDmsDataModelAccess<IOutboundDocumentType> OutboundDocumentTypeDataModelAccess
        {
            get
            {
                return _outboundDocumentTypeDataModelAccess ??
                       (_outboundDocumentTypeDataModelAccess = DataModelAccessService.AsDataModelAccess<IOutboundDocumentType>());
            }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                // The data-access properties above all go through this service, so it is resolved
                // first on their first use.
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
        /// Executes this instance.
        /// </summary>
        /// <param name="sourceField">The source field.</param>
        /// <param name="nativeMask">The native mask.</param>
        public void Execute(string sourceField, IMask nativeMask)
        {
            // A null mask does nothing; sourceField plays no part in the result.
            if (nativeMask != null)
            {
                ExecuteSemanticForMask(nativeMask);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Executes the semantic for mask.
        /// </summary>
        /// <param name="nativeMask">The native mask.</param>
        private bool ExecuteSemanticForMask(IMask nativeMask)
        {
            // Stays false unless a field write happens; in the topic branch it ends true only if
            // both writes return true.
            var changedFieldField = false;
            string currentExtendedTopic = GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Name, nativeMask);

            if (!string.IsNullOrEmpty(currentExtendedTopic))
            {
                // If several records share the name, only the first is used; no match leaves the
                // mask unchanged.
                IExtendedTopic currentElement =
                    ExtendedTopicDataAccess
                        .Read(e => e.Name == currentExtendedTopic && e.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst)
                        .FirstOrDefault();

                if (currentElement != null)
                {
                    string formatRule = currentElement.FormatRule;

                    // A rule stored on the topic record takes precedence; only an empty one falls
                    // back to configuration or the built-in default.
                    if (string.IsNullOrEmpty(formatRule))
                    {
                        formatRule = GetStandardFormatRule();
                    }

                    string newTopic = EvaluateFormatRule(formatRule, nativeMask);

                    // An empty subject leaves both fields as they were rather than clearing them.
                    if (!string.IsNullOrEmpty(newTopic))
                    {
                        changedFieldField = SetFieldByName(MaskConstants.FieldNames.ExtendedTopic.Topic,
                            nativeMask, newTopic);

                        // The &= still runs the second write when the first returned false, so
                        // both fields get the same text; the result is true only if both writes
                        // succeed.
                        changedFieldField &= SetFieldByName(MaskConstants.TemporaryFieldNames.ExtendedTopic,
                            nativeMask, newTopic);
                    }
                }
            }
            else
            {
                // Reached only when the topic name is empty. A subject already in the topic field
                // is then kept, and only an empty one is filled from a document type name.
                string inbound = GetSafeFieldValue(MaskConstants.FieldNames.InboundCommunication.Name, nativeMask);
                string outbound = GetSafeFieldValue(MaskConstants.FieldNames.OutboundCommunication.Name, nativeMask);
                string topic = GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Topic, nativeMask);

                if (string.IsNullOrEmpty(topic))
                { 
                    // The outgoing type wins when both are set; the incoming type is consulted
                    // only when outbound is empty.
                    if (!string.IsNullOrEmpty(outbound))
                    {
                        IOutboundDocumentType outboundTypeElement =
                            OutboundDocumentTypeDataModelAccess
                                .Read(outboundType => outboundType.Name == outbound &&
                                                      outboundType.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst)
                                .FirstOrDefault();

                        if (outboundTypeElement != null && !string.IsNullOrEmpty(outboundTypeElement.Name))
                        {
                            // Only the topic field is written in this branch, not the temporary
                            // topic field.
                            changedFieldField = SetFieldByName(MaskConstants.FieldNames.ExtendedTopic.Topic,
                                nativeMask, outboundTypeElement.Name);
                        }
                    }
                    else if (!string.IsNullOrEmpty(inbound))
                    {
                        IInboundDocumentType inboundTypeElement =
                            InboundDocumentTypeDataModelAccess
                                .Read(inboundType => inboundType.Name == inbound && inboundType.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst)
                                .FirstOrDefault();

                        if (inboundTypeElement != null && !string.IsNullOrEmpty(inboundTypeElement.Name))
                        {
                            changedFieldField = SetFieldByName(MaskConstants.FieldNames.ExtendedTopic.Topic,
                                nativeMask, inboundTypeElement.Name);
                        }
                    }
                }
            }

            return changedFieldField;
        }

        /// <summary>
        /// Gets the standard format rule from Configuration.
        /// </summary>
        /// <returns></returns>
        private string GetStandardFormatRule()
        {
            // The flag is compared case-insensitively, so "true" or "True" also selects the old
            // default.
            if (DmsConfigurationHandler.GetConfigurationValue("TORDEREL MaskControlSetting",
                "UseOldFormattingRule", "FALSE").ToUpper() == "TRUE")
            {
                // A configured AlternativeFormattingRule overrides both defaults; the flag only
                // picks which built-in rule is used when that key is absent.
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

            // Runs before splitting, so the VJ "/" VM group is already reduced when one side is
            // empty.
            formatRule = ClearStandardFormatRule(formatRule, nativeMask);

            var resultBuilder = new StringBuilder();
            resultBuilder.Append(result);

            if (!string.IsNullOrEmpty(formatRule))
            {
                // The default rule splits into BETREFF_EXT, " ", VJ, "/", VM, " ", WI_BEZ. The
                // split ignores quotes, so a plus inside a literal also splits it.
                string[] funcs = formatRule.Split('+'); 
                List<string> resultParts = new List<string>();

                foreach (string item in funcs)
                {
                    // The check runs on the trimmed item, so a literal with spaces outside its
                    // quotes is still treated as a literal.
                    if (item.Trim().StartsWith("\"") && item.Trim().EndsWith("\""))
                    {
                        // Trimmed, the quotes are stripped: the item "/" yields /, and "" yields
                        // nothing and is skipped.
                        string fixedValue = GetFixedValue(item.Trim(), "\"");

                        if (!string.IsNullOrEmpty(fixedValue))
                        {
                            fixedValue = ClearValues(item.Trim(), fixedValue);
                            resultParts.Add(fixedValue);
                        }
                    }
                    else
                    {
                        // Uppercasing lets field names in a rule match whatever case they are
                        // written in.
                        string field = item.ToUpper().Trim();
                        string value = GetSafeFieldValue(field, nativeMask);

                        // Empty fields add no part at all, so their neighbouring literals may
                        // meet; the loop below merges the resulting double spaces.
                        if (!string.IsNullOrEmpty(value))
                        {
                            value = ClearValues(field, value);
                            resultParts.Add(value);
                        }
                    }
                }

                // Example: BETREFF_EXT Tax, VJ and VM empty, WI_BEZ Foo. The parts are Tax, " ", "
                // ", Foo; the second space replaces the first, giving Tax Foo rather than two
                // spaces.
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

            // The trim removes spaces left at either end when the first or last field was empty.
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
            // becomes 05. All other values pass through unchanged.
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
                // For the item "/" the start is 0 + 1 = 1 and the count is 2 - 1 = 1, so the
                // substring is /. This holds only for a one-character search string, as it is
                // called here.
                int startPos = value.IndexOf(searchString, StringComparison.Ordinal) + searchString.Length;
                int count = value.LastIndexOf(searchString, StringComparison.Ordinal) - searchString.Length;

                // For "" the count is 1 - 1 = 0, and for a lone quote it is 0 - 1 = -1; both yield
                // an empty result.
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

            // VJ and VM are read by these exact names, independent of the Order constants used in
            // ClearValues.
            string vj = GetSafeFieldValue("VJ", nativeMask);
            string vm = GetSafeFieldValue("VM", nativeMask);

            var regEx = new Regex(YearSlashMonthPattern);
            MatchCollection matchCollection = regEx.Matches(formatRule);

            // When both values are present the rule is unchanged. When both are empty, the VJ
            // check comes first and the group becomes VM, which then adds nothing.
            if (matchCollection.Count > 0)
            {
                if (string.IsNullOrEmpty(vj))
                {
                    // Example: VJ empty and VM 05 turns ...+" "+VJ+"/"+VM+" "+... into ...+"
                    // "+VM+" "+..., so no lone slash appears.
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
