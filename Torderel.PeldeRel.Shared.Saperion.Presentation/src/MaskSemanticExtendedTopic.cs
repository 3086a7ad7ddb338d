/*
 * Fills index mask fields from a stored extended-topic record whenever the topic name field
 * triggers the semantic. Execute ignores a null mask and passes the work to
 * ExecuteSemanticForMask. That method looks up the entered name, copies the filing, inbound,
 * outbound and reference-file values into the mask, and rebuilds the extension field. A state
 * object tied to the name control records whether the topic is already saved, so the subject text
 * is added to the extension only once. EnableTopic locks or unlocks the subject control according
 * to configuration. The data access and configuration services are created on first use and reused
 * after that.
 */
using System;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Data;

using GlobalConstants = Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Maskensemantik für die Themenvorbereitung
    /// </summary>
    [DmsService(typeof(IMaskSemanticBase), Argument = "ExtendedTopic_MaskSemantic")]
    public class MaskSemanticExtendedTopic : MaskBaseService, IMaskSemanticBase
    {
        #region Private Constants

        /// <summary>
        /// Section and key that decide whether the subject control may be disabled; EnableTopic
        /// treats a missing value as "TRUE".
        /// </summary>
        private const string ConfigurationSectionTopic = "TORDEREL MaskControlSetting";
        private const string ConfigurationKeyTopicDisabled = "DisableBETREFF";

        /// <summary>
        /// Each definition key holds the name of another key in the same section, which carries the
        /// actual default; the standard keys are used as that name when the definition key is
        /// absent.
        /// </summary>
        private const string WorkflowConfigurationSection = "TORDEREL MACRO DEFAULTS";
        private const string WorkflowOutboundDefinitionKey = "USED_PA_ARTBEZ_BY_PA_CHECK";
        private const string WorkflowOutboundStandardKey = "PA_ARTBEZ_BRIEF";
        private const string WorkflowInboundDefinitionKey = "USED_PE_ARTBEZ_BY_PE_CHECK";
        private const string WorkflowInboundStandardKey = "PE_ARTBEZ_BRIEF";
        #endregion

        #region Private Variables

        /// <summary>
        /// Caches filled by the lazy properties below; each stays null until its property is first
        /// read.
        /// </summary>
        private IDmsDataModelAccess<IExtendedTopic> _extendedTopicDataModelAccess;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsConfigurationHandler _dmsConfigurationHandler;

        #endregion

        #region Private Properties

        public IDmsDataModelAccess<IExtendedTopic> ExtendedTopicDataAccess
        {
            // The first access asks the data model access service for a typed accessor, passing
            // null, and caches it; later accesses return the same instance.
            get { return _extendedTopicDataModelAccess ?? (_extendedTopicDataModelAccess = DataModelAccessService.AsDataModelAccess<IExtendedTopic>(null)); }
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            get { return _dataModelAccessService ?? (_dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>()); }
        }

        private IDmsConfigurationHandler DmsConfigurationHandler
        {
            get { return _dmsConfigurationHandler ?? (_dmsConfigurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>()); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Maskensemantik zur Steuerung der Themenvorbereitung
        /// </summary>
        public void Execute(string sourceField, Saperion.IMask nativeMask)
        {
            bool result = false;
            // A null mask is ignored, so no fields are filled and the subject control keeps its
            // state.
            if (nativeMask != null)
                result = ExecuteSemanticForMask(sourceField, nativeMask);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Die Topic Vorbereitung wird ausgeführt.
        /// </summary>
        private bool ExecuteSemanticForMask(string sourceField, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
        {
            bool result = false;
            // Read before anything else so the extension already typed in the mask can be merged
            // with the stored extension later.
            var topicExtension = GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.ExtendedTopic.Extension, nativeMask);
            // Only the topic name field triggers the semantic; for any other source field the mask
            // is left untouched and false is returned.
            if (sourceField == GlobalConstants.MaskConstants.FieldNames.ExtendedTopic.Name)
            {
                var sourceValue = GetSafeFieldValue(sourceField, nativeMask);
                // The state object is found through the window handle of the name control, so it
                // lives across calls for that control.
                var stateObject = GetStateObjectViaControl(FindControlByName(nativeMask, sourceField).HWnd);
                var extendedTopic = stateObject[GlobalConstants.MaskConstants.FieldNames.ExtendedTopic.Name];
                var isTopicValid = false;
                // If not yet marked saved, a value held in the state object that names an existing
                // topic marks the topic as saved up front. The subject text is then not appended
                // below. Example: the state holds "X" and a record named "X" exists, so only the
                // two extensions are joined.
                if (!stateObject.IsTopicSaved)
                {
                    isTopicValid = CheckTopicValid(extendedTopic);
                }
                if (isTopicValid)
                {
                    stateObject.IsTopicSaved = true;
                }
                if (!string.IsNullOrEmpty(sourceValue))
                {
                    // Matches the name exactly and skips records whose SysIndexState is 65000 or
                    // higher.
                    var extendedTopicSelectResult = ExtendedTopicDataAccess.ReadSingle(topic => topic.Name == sourceValue && topic.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
                    if (extendedTopicSelectResult != null)
                    {
                        // A known topic locks the subject control, if configuration allows it,
                        // before the fields are filled.
                        EnableTopic(nativeMask, false);
                        // The result starts from the first write and every later write is and-ed
                        // in. One failed write makes the overall result false, but the remaining
                        // fields are still written.
                        result = SetFieldByName(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.Area.Identifier));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.Folder.Identifier));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.Register.Identifier));
                        // The area description comes from Description, while the folder and
                        // register descriptions come from Name.
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.Area.Description));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.Folder.Name));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.Register.Name));

                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.InboundCommunication.Id, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.InboundDocumentType.Number));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.InboundCommunication.Name, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.InboundDocumentType.Name));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.InboundCommunication.Recipient, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.InboundAddressorRecipient.Name));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.InboundCommunication.Status, nativeMask,
                            extendedTopicSelectResult.InboundStatus ? "1" : "0");
                        // When inbound is active, the recipient type and date are filled only if
                        // empty, so values the user entered are kept. The date is today in the
                        // current culture's short format.
                        if (extendedTopicSelectResult.InboundStatus)
                        {
                            result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.InboundCommunication.Status, nativeMask, "1");
                            if (string.IsNullOrEmpty(GetSafeFieldValue
                                                        (GlobalConstants.MaskConstants.FieldNames.InboundCommunication.RecipientType, nativeMask)))
                            {
                                // The default comes from the two-step configuration lookup and can
                                // be an empty string.
                                result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.InboundCommunication.RecipientType,
                                                            nativeMask, GetInboundTypeConfigurationValue());
                            }
                            if (string.IsNullOrEmpty(GetSafeFieldValue
                                                        (GlobalConstants.MaskConstants.FieldNames.InboundCommunication.Date, nativeMask)))
                            {
                                result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.InboundCommunication.Date,
                                                            nativeMask, DateTime.Now.ToShortDateString());
                            }
                        }
                        else
                        {
                            result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.InboundCommunication.Status, nativeMask, "0");
                        }

                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.Id, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.OutboundDocumentType.Number));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.Name, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.OutboundDocumentType.Name));
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.Adressee, nativeMask,
                            Convert.ToString(extendedTopicSelectResult.OutboundAddressorRecipient.Name));
                        // Same handling as inbound: status "1", with the adressee type and date
                        // filled only when they are empty.
                        if (extendedTopicSelectResult.OutboundStatus)
                        {
                            result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.Status, nativeMask, "1");
                            if (string.IsNullOrEmpty(GetSafeFieldValue
                                                        (GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.AdresseeType, nativeMask)))
                            {
                                result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.AdresseeType,
                                                            nativeMask, GetOutboundTypeConfigurationValue());
                            }
                            if (string.IsNullOrEmpty(GetSafeFieldValue
                                                        (GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.Date, nativeMask)))
                            {
                                result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.Date,
                                                            nativeMask, DateTime.Now.ToShortDateString());
                            }
                        }
                        else
                        {
                            result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.OutboundCommunication.Status, nativeMask, "0");
                        }
                        // The boolean flag is written as "1" or "0".
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.LawFile.ReferencFile, nativeMask,
                            extendedTopicSelectResult.IsReferenceFile ? "1" : "0");
                        // Each part is trimmed, then the whole, so an empty part leaves no stray
                        // space. Example: stored "A " and mask " B" give "A B"; stored "A" and an
                        // empty mask give "A".
                        var extension = (extendedTopicSelectResult.TopicExtension.Trim() + " " + topicExtension.Trim()).Trim();
                        // The subject text is appended only while the topic is not yet saved and
                        // the SaveTopic setting is on. Example: "A B" plus subject "Letter" gives
                        // "A B Letter"; an empty subject leaves "A B".
                        if (!stateObject.IsTopicSaved)
                        {
                            if (DmsConfigurationHandler.SaveTopic)
                            {
                                var topic = GetSafeFieldValue(GlobalConstants.MaskConstants.FieldNames.ExtendedTopic.Topic, nativeMask).Trim();
                                extension += " ";
                                extension = (extension + topic).Trim();
                            }
                        }
                        result &= SetFieldByName(GlobalConstants.MaskConstants.FieldNames.ExtendedTopic.Extension, nativeMask,
                            extension);
                   
                        // Marks the topic as saved so a later change of the name no longer appends
                        // the subject; the assigned true is and-ed in and leaves the result
                        // unchanged.
                        result &= stateObject.IsTopicSaved = true;
                    }
                    else
                    {
                        // An unknown name unlocks the subject control again so it can be typed in
                        // by hand.
                        EnableTopic(nativeMask, true);
                    }
                }
                else
                {
                    // An empty name also unlocks the subject control.
                    EnableTopic(nativeMask, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Prüft, ob ein Thema mit dem angegebenen Namen existiert
        /// </summary>
        /// <param name="extendedTopic">Themenname, der abgefragt werden soll</param>
        /// <returns>True, wenn der Themenname existiert</returns>
        private bool CheckTopicValid(string extendedTopic)
        {
            // Null or empty names are rejected without querying the data.
            if (string.IsNullOrEmpty(extendedTopic))
            {
                return false;
            }
            // Any record with this name counts; unlike the main lookup, there is no SysIndexState
            // filter here.
            var extendedTopicSelectResult =  ExtendedTopicDataAccess.Read(t => t.Name == extendedTopic).FirstOrDefault();
            if (extendedTopicSelectResult != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// With tryEnable true the control is always enabled. With false it is disabled only when
        /// the configuration value is "TRUE" in any letter case, a missing value counting as
        /// "TRUE", and enabled otherwise. If no control with that name exists, nothing changes.
        /// </summary>
        private void EnableTopic(Torderel.PeldeRel.Shared.Saperion.IMask nativeMask, bool tryEnable)
        {
            if (nativeMask != null)
            {
                var topicControl = FindControlByName(nativeMask, "BETREFF");
                if (topicControl != null)
                {
                    var disableTopic = DmsConfigurationHandler.GetConfigurationValue(ConfigurationSectionTopic,
                         ConfigurationKeyTopicDisabled, "TRUE").ToUpper().Equals("TRUE");
                    if (disableTopic && !tryEnable)
                    {
                        topicControl.Enabled = false;
                        return;
                    }
                    topicControl.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Two-step lookup. The definition key gives the name of the key to read, falling back to
        /// the standard key name. That key's value in the same section is returned, or an empty
        /// string if it is unset.
        /// </summary>
        private string GetOutboundTypeConfigurationValue()
        {
            var result = string.Empty;
            var configurationValue = DmsConfigurationHandler.GetConfigurationValue(WorkflowConfigurationSection,
                WorkflowOutboundDefinitionKey, WorkflowOutboundStandardKey);
            if (!string.IsNullOrEmpty(configurationValue))
            {
                result = DmsConfigurationHandler.GetConfigurationValue(WorkflowConfigurationSection, configurationValue, string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Same two-step lookup as the outbound variant, using the inbound definition and standard
        /// keys.
        /// </summary>
        private string GetInboundTypeConfigurationValue()
        {
            var result = string.Empty;
            var configurationValue = DmsConfigurationHandler.GetConfigurationValue(WorkflowConfigurationSection,
                WorkflowInboundDefinitionKey, WorkflowInboundStandardKey);
            if (!string.IsNullOrEmpty(configurationValue))
            {
                result = DmsConfigurationHandler.GetConfigurationValue(WorkflowConfigurationSection, configurationValue, string.Empty);
            }
            return result;
        }

        #endregion
    }
}
