/*
 * Writes a DMS document's index values into the open Office document as document properties, and
 * builds the application and document window captions from configured bracket templates such as
 * "[DOKU_NR] - [BETREFF]". Every setting is read from two INI sections, with the newer section
 * overriding the older one, and is then converted to the requested type. UpdateCaptions first
 * makes sure the property set exists: it collects field names from both caption templates and from
 * the AdditionalFields list, looks up each Office property name, fills the values from the root
 * document, writes them to Office and caches the set on oiDocument.UseCaseData together with a
 * provided flag. Only after that are the captions rendered from the cached values. UpdateFields
 * refreshes the property fields already in the document, and the lawyer path renames the given
 * properties through a fixed table before writing them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Data;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// Provides functionality to provide an OI-document specific (DD) document-properties and manage them with Office-properties and caption-templates.
    /// </summary>
    [DmsService(typeof(IOiDocumentPropertiesProvider))]
    public sealed class OiDocumentPropertiesProvider : IOiDocumentPropertiesProvider
    {
        #region CONSTS

        /// <summary>
        /// Designates the Ini-file-section (old "PELDEREL 2005" version) which contains the Office-integration relevant app- and doc-caption template as well as the list of the additional doc-properties.
        /// </summary>
        private const string IniSectionOld = "PELDEREL-OfficeCustomProperties";

        /// <summary>
        /// Designates the Ini-file-section which contains the Office-integration relevant app- and doc-caption template as well as the list of the additional doc-properties.
        /// </summary>
        private const string IniSectionNew = "PELDEREL-Indexdatenuebergabe";

        /// <summary>
        /// Designates the INI-key which contains the application-caption template.
        /// </summary>
        private const string IniKeyAppCaption = "App.Caption";

        /// <summary>
        /// Designates the INI-key which contains the document-caption template.
        /// </summary>
        private const string IniKeyDocCaption = "Doc.Caption";

        /// <summary>
        /// Designates the INI-key which contains the lost of additional field-names.
        /// </summary>
        private const string IniKeyAdditionalFields = "AdditionalFields";

        /// <summary>
        /// Designates the INI-key which controls if Doc-prop-vals should ALSO be set as Doc-vars.
        /// </summary>
        private const string IniKeyUseDocVars = "UseDocVars";

        /// <summary>
        /// Designates the INI-key which controls if any possible event-handler should NOT be fired.
        /// </summary>
        private const string IniKeyNoContamination = "NoContaminationByPropertyUpdates";
        
        /// <summary>
        /// Designates the default document-caption-template.
        /// </summary>
        private const string DefaultDocCaption = "[DOKU_NR] - [BETREFF]";

        /// <summary>
        /// Designates the default prefix for Office-doc-prop field-names.
        /// </summary>
        private const string DefaultOfficeFieldPrefix = "PELDEREL_";

        /// <summary>
        /// Designates the value-text to use when a certain DMS-doc-prop could NOT be found in a caption-template.
        /// </summary>
        private const string DefaultNoValueText = "<keine Angabe>";

        /// <summary>
        /// Designates the default application-caption-template.
        /// </summary>
        private static readonly string DefaultAppCaption = string.Empty;

        #endregion


        #region MEMBERS

        /// <summary>
        /// Set on first access through ConfigurationHandler and reused afterwards.
        /// </summary>
        private IDmsConfigurationHandler _configurationHandler;
        /// <summary>
        /// Set on first access through TypeConverter and reused afterwards.
        /// </summary>
        private IDmsTypeConverter _typeConverter;
        /// <summary>
        /// Built once, on first access through LawyerOfficeFieldNames.
        /// </summary>
        private IReadOnlyDictionary<string, string> _lawyerOfficeFieldNames;

        #endregion


        #region INTERFACE IOiDocumentPropertiesProvider

        /// <summary>
        /// Updates the app- and doc-caption in Office of the currently act in/by the ApplicationIntegration.
        /// </summary>
        /// <param name="oiDocument">The OI-document which may function as the data-source.</param>
        /// <param name="rootDocument">The DD-document which may function as the data-source.</param>
        /// <param name="forceRefresh">Wheter the Office- and Doc-props values shall be re-queried or not.</param>
        public void UpdateCaptions(OiDocument oiDocument, IDmsDocument rootDocument, bool forceRefresh = false)
        {
            // These guards run before the try block, so their exceptions reach the caller as they
            // are and are never wrapped into OiUseCaseException.
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (rootDocument == null)
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");

            if (oiDocument.DocumentAdapter == null)
                throw new System.MemberAccessException("NO document-adapter given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.UpdateCaptions, $"subject = {rootDocument.Subject}", null, this))
            {
                try
                {
                    // Clearing the flag and the cached set makes
                    // GuardDmsDocumentPropertiesInOffice rebuild the property set and re-read
                    // every value from rootDocument, instead of reusing what an earlier call
                    // stored on this OI document.
                    if (forceRefresh)
                    {
                        s.RecordInformation("FORCED REFRESH of doc-props!");
                        oiDocument.UseCaseData.DmsDocumentPropertiesProvided = false;
                        oiDocument.UseCaseData.OiDocumentProperties = null;
                    }

                    // Office- and Doc-props prep...
                    GuardDmsDocumentPropertiesInOffice(oiDocument, rootDocument);
                    // From here on UseCaseData.OiDocumentProperties is set, which both caption
                    // updates below need; each of them throws MemberAccessException while it is
                    // null.
                    s.RecordInformation($"doc-props GUARDED = {oiDocument.UseCaseData.DmsDocumentPropertiesProvided}");

                    // App-caption...
                    UpdateApplicationCaption(oiDocument);
                    // The application caption is set before the document caption; each one is
                    // skipped when its rendered text is null or empty.
                    s.RecordInformation("app-caption SET!");

                    // Doc-caption...
                    UpdateDocumentCaption(oiDocument);
                    s.RecordInformation("doc-caption SET!");
                }
                catch(Exception ex)
                {
                    // Exceptions for which IsSystemException returns true pass through unchanged;
                    // all others are recorded and rethrown wrapped in an OiUseCaseException that
                    // names the application and the document.
                    if (ex.IsSystemException())
                        throw;

                    // The original exception is recorded here before it is wrapped, so the log
                    // holds it even though the caller receives only the wrapper.
                    DmsRecorder.RecordError(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.UpdateCaptions, null, ex);
                    throw new OiUseCaseException($"Bei der Anpassung der Titelzeile in der aktuellen Office-Anwendung '{oiDocument.ApplicationAdapter.ApplicationName}' bzw. dem aktuellen Office-Dokument '{oiDocument.DocumentAdapter.Name}', ist ein schwerwiegender Fehler (= Exception) aufgetreten.", ex);
                }
            }
        }


        /// <summary>
        /// Update the doc-fields in the current Office-document.
        /// </summary>
        /// <param name="oiDocument">The OI-document which may function as the data-source.</param>
        /// <param name="rootDocument">The DD-document which may function as the data-source.</param>
        public void UpdateFields(OiDocument oiDocument, IDmsDocument rootDocument)
        {
            // UpdateFields neither reads nor writes the cached property set; it only asks the
            // adapter to refresh the fields already present in the document.
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (rootDocument == null)
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");

            if (oiDocument.DocumentAdapter == null)
                throw new System.MemberAccessException("NO document-adapter given!");

            // The no-contamination setting is read afresh on every call, the same way
            // PassDocumentPropertiesToOffice reads it.
            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.UpdateFields, null, null, this))
            {
                try
                {
                    // "false" is the fallback text passed to ReadConfigurationValue, which
                    // converts the resolved string to bool through the type converter.
                    var no_contamination = ReadConfigurationValue<bool>(IniKeyNoContamination, "false");
                    s.RecordInformation($"NO contamination from CONFIG = {no_contamination}");

                    // The guard is built from the flag and the adapter and disposed at the end of
                    // the using block, also when UpdateDocumentPropertyFields throws, so its
                    // effect is limited to this single update.
                    using (OiNoContaminationGuardian.Guard(no_contamination, oiDocument.DocumentAdapter))
                    {
                        oiDocument.DocumentAdapter.UpdateDocumentPropertyFields();
                        s.RecordInformation("doc-prop-fields UPDATED!");
                    }
                }
                catch (Exception ex)
                {
                    // Same exception policy as UpdateCaptions; here the message names
                    // rootDocument.Subject.
                    if (ex.IsSystemException())
                        throw;

                    DmsRecorder.RecordError(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.UpdateFields, null, ex);
                    throw new OiUseCaseException($"Beim Befüllen der Felder im aktuellen Dokument '{rootDocument.Subject}' ist ein schwerwiegender Fehler (= Exception) aufgetreten.", ex);
                }
            }
        }


        /// <summary>
        /// Passes the given lawyer document-properties to Office.
        /// </summary>
        /// <param name="oiDocument">The document (context) from which the document-props shall be used to pass to Office.</param>
        /// <param name="documentProperties">The document properties to use for passing to Office.</param>
        public void PassLawyerDocumentPropertiesToOffice(OiDocument oiDocument, IReadOnlyDictionary<string, OiDocumentProperty> documentProperties)
        {
            // An empty dictionary passes these checks but then makes
            // PassDocumentPropertiesToOffice throw ArgumentNullException.
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (documentProperties == null)
                throw new ArgumentNullException(nameof(documentProperties), "NO document-properties given!");

            if (oiDocument.DocumentAdapter == null)
                throw new System.MemberAccessException("NO document-adapter given!");

            // Unlike the other public methods this one has no catch block, so exceptions from
            // renaming or writing reach the caller unwrapped. The renaming changes the caller's
            // OiDocumentProperty objects in place; names missing from LawyerOfficeFieldNames keep
            // the OfficePropertyName they came with.
            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.PassLawyerDocumentPropertiesToOffice, $"doc-props = {documentProperties.Count}", null, this))
            {
                // First before passing the document-properties, the prop-names must be replaced with lawyer-specific Office-identifiers...
                FillLawyerDocumentPropertiesWithOfficeFieldNames(documentProperties);
                // The pass below sends true as requestedUseDocVars, so the UseDocVars setting is
                // never read on this path.
                s.RecordInformation("Office-field-names FILLED-in!");

                // Then passing the Office-doc-props...
                PassDocumentPropertiesToOffice(documentProperties, oiDocument.DocumentAdapter, true);
                s.RecordInformation("doc-props PASSED to Office");
            }
        }

        #endregion
        

        #region INTERFACE IOiDocumentPropertiesProvider


        /// <summary>
        /// Gets the mapped doc-prop-values by querying the given (DD) document itself for it.
        /// </summary>
        /// <param name="officeProperties">The Office-properties to query for doc-prop-values.</param>
        /// <param name="rootDocument">The (DD) document to use as the data-source.</param>
        public void GetValueForDocumentProperties(IReadOnlyDictionary<string, OiDocumentProperty> officeProperties, IDmsDocument rootDocument)
        {
            // An empty dictionary is treated as missing, so if preparation found no field names at
            // all, the guard fails at this call.
            if (officeProperties == null || officeProperties.Count == 0)
                throw new ArgumentNullException(nameof(officeProperties), "NO Office-doc-props given!");

            if (rootDocument == null)
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.GetValueForDocumentProperties, $"root-doc = {rootDocument.Subject}", null, this))
            {
                // Each OiDocumentProperty is updated in place; the values stay on the objects held
                // by the caller's dictionary, which is why nothing is returned.
                foreach (var currentOiDocProp in officeProperties.Values)
                {
                    string docPropValue;
                    try
                    {
                        // The lookup uses DmsPropertyName only; the Office name plays no part in
                        // reading values.
                        docPropValue = rootDocument.Properties.GetPropertyValue(currentOiDocProp.DmsPropertyName);
                        s.RecordInformation($"doc-prop '{currentOiDocProp.DmsPropertyName}' -> value = '{docPropValue}'");

                    }
                    catch (Exception ex)
                    {
                        // If looking up one field throws a non-system exception, that field gets
                        // "" and the loop moves on to the next one. In a caption such a field
                        // shows as an empty gap, because "<keine Angabe>" is used only for names
                        // missing from the dictionary.
                        if (ex.IsSystemException())
                            throw;

                        DmsRecorder.RecordError(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.GetValueForDocumentProperties, null, ex);
                        docPropValue = string.Empty;
                    }

                    // Assigned after the try block, so both a found value and the empty fallback
                    // end up on the property.
                    currentOiDocProp.PropertyValue = docPropValue;
                    s.RecordInformation("property-value UPDATED!");
                }
            }
        }

        #endregion


        #region PROPS

        /// <summary>
        /// The configuration-handling.
        /// </summary>
        private IDmsConfigurationHandler ConfigurationHandler
        {
            // Resolved from DmsServiceProvider on first use and kept in the field; later calls
            // reuse the same instance.
            get => _configurationHandler ?? (_configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>());
        }

        /// <summary>
        /// The type-converter.
        /// </summary>
        private IDmsTypeConverter TypeConverter
        {
            // Same lazy lookup as ConfigurationHandler.
            get => _typeConverter ?? (_typeConverter = DmsServiceProvider.GetService<IDmsTypeConverter>());
        }

        /// <summary>
        /// The lawyer-related Office-field-names:
        /// key = DMS-doc-prop-name (available on ALL DD-docs);
        /// value = Office-field-name.
        /// </summary>
        private IReadOnlyDictionary<string, string> LawyerOfficeFieldNames
        {
            // The keys are upper-case DMS names, and
            // FillLawyerDocumentPropertiesWithOfficeFieldNames upper-cases each incoming name
            // before the lookup, so "ra_az" maps to "PHX2DMS.RA_AZ". The table is fixed in code
            // and is not read from configuration.
            get => _lawyerOfficeFieldNames ?? (_lawyerOfficeFieldNames = new Dictionary<string, string>
            {
                { "MANDANT_ID", "PHX2DMS.MANDANT_ID" },
                { "MANDANT_NR", "PHX2DMS.MANDANT_NR" },
                { "MANDANT_BEZ", "PHX2DMS.MANDANT_BEZ" },
                { "AUFTRAG_AJ_NR", "PHX2DMS.AUFTRAG_AJ_NR" },
                { "AUFTRAG_BEZ", "PHX2DMS.AUFTRAG_BEZ" },
                { "ERLEDIGUNG_BEZ", "PHX2DMS.ERLEDIGUNG_BEZ" },
                { "ERSTELL_DATUM", "PHX2DMS.ERSTELL_DATUM" },
                { "RA_AKTEN_NR", "PHX2DMS.RA_AKTEN_NR" },
                { "RA_AZ", "PHX2DMS.RA_AZ" },
                { "RA_REFERAT", "PHX2DMS.RA_REFERAT" },
                { "RA_RUBRUM", "PHX2DMS.RA_RUBRUM" },
                { "READONLY_CHECK", "PHX2DMS.READONLY_CHECK" },
                { "RA_PARTNER", "PHX2DMS.RA_PARTNER" },
                { "RA_PARTNER_NR", "PHX2DMS.RA_PARTNER_NR" },
                { "RA_PROJEKT_NR", "PHX2DMS.RA_PROJEKT_NR" },
                { "RA_REFERAT_NR", "PHX2DMS.RA_REFERAT_NR" },
                { "RA_REGISTER_NR", "PHX2DMS.RA_REGISTER_NR" },
                { "RA_SB", "PHX2DMS.RA_SB" },
                { "RA_SB_NR", "PHX2DMS.RA_SB_NR" },
                { "ARP_BEREICH_BEZ", "PHX2DMS.ARP_BEREICH_BEZ" },
                { "ARP_ORDNER_BEZ", "PHX2DMS.ARP_ORDNER_BEZ" },
                { "ARP_REGISTER_BEZ", "PHX2DMS.ARP_REGISTER_BEZ" },
                { "ARP_BEREICH_ID", "PHX2DMS.ARP_BEREICH_ID" },
                { "ARP_ORDNER_ID", "PHX2DMS.ARP_ORDNER_ID" },
                { "ARP_REGISTER_ID", "PHX2DMS.ARP_REGISTER_ID" },
                { "BEMERKUNG", "PHX2DMS.BEMERKUNG" },
                { "BETREFF", "PHX2DMS.BETREFF" },
                { "TORDEREL_ANWENDUNG", "PHX2DMS.TORDEREL_ANWENDUNG" },
                { "DOKU_STATUS", "PHX2DMS.DOKU_STATUS" },
                { "HANDAKTE_CHECK", "PHX2DMS.HANDAKTE_CHECK" },
                { "VJ", "PHX2DMS.VJ" },
                { "VM", "PHX2DMS.VM" },
                { "SYSDOCTYPES", "PHX2DMS.SYSDOCTYPES" },
                { "UNIQUE_DOK_ID", "PHX2DMS.UNIQUE_DOK_ID" }
            });
        }

        #endregion


        #region IMPL

        /// <summary>
        /// Guards that the DocumentProperties of an IDmsDocument are setted into office documentProperties on demand.
        /// </summary>
        /// <param name="oiDocument">The oi document to set the document properties.</param>
        /// <param name="rootDocument">The rootDocument where the document properties are taken.</param>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="rootDocument"/> is <c>null</c>.</exception>
        /// <exception cref="System.MemberAccessException">Signals that the oi document has no document adapter.</exception>
        private void GuardDmsDocumentPropertiesInOffice(OiDocument oiDocument, IDmsDocument rootDocument)
        {
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (rootDocument == null)
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");

            if (oiDocument.DocumentAdapter == null)
                throw new System.MemberAccessException("NO document-adapter given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.GuardDmsDocumentPropertiesInOffice, $"doc-props provided for '{rootDocument.Subject}' = {oiDocument.UseCaseData.DmsDocumentPropertiesProvided}", null, this))
            {
                // The flag on UseCaseData makes this a one-time step per OI document: once it is
                // set, later calls return without touching Office, until UpdateCaptions with
                // forceRefresh clears it.
                if (!oiDocument.UseCaseData.DmsDocumentPropertiesProvided)
                {
                    // Get app-, doc-caption-template and additional-doc-fields...
                    s.RecordInformation($"doc-props of '{rootDocument.Subject}' are prepared...");
                    // Field names from the app template, the doc template and AdditionalFields are
                    // merged into one dictionary keyed by DMS name.
                    var officeDocumentProperties = PrepareOfficeDocumentProperties(oiDocument, rootDocument);
                    s.RecordInformation($"preparation DONE = {officeDocumentProperties?.Count.ToString(CultureInfo.CurrentCulture) ?? "<null>"} props.");

                    // Get (DD) doc-prop-values of current (!!!) rootDocument...
                    GetValueForDocumentProperties(officeDocumentProperties, rootDocument);
                    s.RecordInformation("VALUES RETRIEVED for doc-props!");

                    // Set Office-document-properties...
                    PassDocumentPropertiesToOffice(officeDocumentProperties, oiDocument.DocumentAdapter);
                    s.RecordInformation("doc-props PASSED to Office");

                    // The cache and the flag are set only after the write to Office has succeeded.
                    // If any step above throws, both keep their previous state and the next call
                    // starts over.
                    oiDocument.UseCaseData.OiDocumentProperties = officeDocumentProperties;
                    oiDocument.UseCaseData.DmsDocumentPropertiesProvided = true;
                    s.RecordInformation("OI-doc-props are SET/PROVIDED!");
                }
            }
        }


        /// <summary>
        /// Prepares the Office-document-properties list.
        /// </summary>
        /// <param name="oiDocument">The oi document provider.</param>
        /// <param name="rootDocument">The root document.</param>
        /// <returns>A list of Office-document-properties.</returns>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="rootDocument"/> is <c>null</c>.</exception>
        /// <exception cref="System.MemberAccessException">Signals that the oi document has no document adapter.</exception>
        private IReadOnlyDictionary<string, OiDocumentProperty> PrepareOfficeDocumentProperties(OiDocument oiDocument, IDmsDocument rootDocument)
        {
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (rootDocument == null)
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");

            if (oiDocument.DocumentAdapter == null)
                throw new System.MemberAccessException("NO document-adapter given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.PrepareOfficeDocumentProperties, null, null, this))
            {
                // Shared by all three sources below, so a name that appears in more than one of
                // them ends up as a single entry.
                IDictionary<string, OiDocumentProperty> officeDocumentProperties = new Dictionary<string, OiDocumentProperty>();

                // App-caption-template...
                var appCaptionTemplate = ReadConfigurationValue<string>(IniKeyAppCaption, DefaultAppCaption);
                s.RecordInformation($"app-caption-template = {appCaptionTemplate}");
                // An empty template adds nothing; with the default empty App.Caption, only the
                // document template and AdditionalFields contribute names.
                GetOfficeDocumentPropertiesFromCaptionTemplate(appCaptionTemplate, officeDocumentProperties);
                s.RecordInformation("app-caption processed!");

                // Doc-caption-template...
                var docCaptionTemplate = ReadConfigurationValue<string>(IniKeyDocCaption, DefaultDocCaption);
                s.RecordInformation($"doc-caption-template = {docCaptionTemplate}");
                GetOfficeDocumentPropertiesFromCaptionTemplate(docCaptionTemplate, officeDocumentProperties);
                s.RecordInformation("doc-caption processed!");

                // Additonal fields...
                var additionalFields = ReadConfigurationValue<string>(IniKeyAdditionalFields, string.Empty);
                s.RecordInformation($"additional-fields = {additionalFields}");
                GetOfficeDocumentPropertiesFromAdditionalFields(additionalFields, officeDocumentProperties);
                s.RecordInformation("additional-fields processed!");

                s.SetScopeReturnValue($"office-doc-props = {officeDocumentProperties.Count.ToString(CultureInfo.CurrentCulture)}");

                // Dictionary implements IReadOnlyDictionary, so this cast always succeeds and
                // hands out the same instance that was filled above.
                return (IReadOnlyDictionary<string, OiDocumentProperty>)officeDocumentProperties;
            }
        }

        /// <summary>
        /// Gets a config-file value using the given key-name.
        /// The KEY-NAME MUST MATCH the valid IniFile-keyname (and IS CASE-SENSITIVE!).
        /// </summary>
        /// <typeparam name="TValue">The type of the config-file-value to read.</typeparam>
        /// <param name="keyName">The key-name of the INI-file-section.</param>
        /// <param name="defaultValue">A default value to use in case reading within the INI-section fails (because entries are missing); this is necessary since this is NEW functionality.</param>
        /// <returns>Config-file value of type <cref name="TValue"/> found.</returns>
        private TValue ReadConfigurationValue<TValue>(string keyName, string defaultValue)
        {
            // Every read looks in both INI sections, so a setting may live in either of them.
            if (string.IsNullOrEmpty(keyName))
                throw new ArgumentNullException(nameof(keyName), "NO key-name given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.ReadConfigurationValue, $"key = {keyName} | default-value = {defaultValue}", null, this))
            {
                // Resolution order is the default, then the old section, then the new section;
                // each later value replaces the current one only if it differs from the default.
                // Example with default "false": old returns "true" and new returns the default,
                // giving "true"; old "true" and new "0" gives "0".
                string value = defaultValue;

                // First we need to KEEP the old INI-entry-compatibility as well...
                var valueOld = ConfigurationHandler.GetConfigurationValue(IniSectionOld, keyName, defaultValue);
                s.RecordInformation($"old compat-value = {valueOld}");

                // Now we CAN/MAY read the new/real INI-section-value...
                var valueNew = ConfigurationHandler.GetConfigurationValue(IniSectionNew, keyName, defaultValue);
                s.RecordInformation($"real value = {valueNew}");

                // Avoid overwriting with default-value BUT actually setting the value (to use)...
                if (!string.Equals(valueOld, defaultValue, StringComparison.OrdinalIgnoreCase))
                    value = valueOld;

                // Avoid overwriting with default-value BUT actually setting the value (to use)...
                if (!string.Equals(valueNew, defaultValue, StringComparison.OrdinalIgnoreCase))
                    value = valueNew;

                // The comparison ignores case, so an entry "FALSE" against default "false" counts
                // as not set. An explicit value equal to the default in the new section therefore
                // does not replace a different value taken from the old section.
                s.RecordInformation($"config-value RETRIEVED = {value}");

                // The string is converted through IDmsTypeConverter and then cast, so TValue must
                // be a type the converter returns for typeof(TValue), such as the bool and string
                // used in this class.
                var result = (TValue)TypeConverter.ConvertTo(value, typeof(TValue));
                s.SetScopeReturnValue($"FINAL RESULT = {result} (type = {typeof(TValue).Name})");

                return result;
            }
        }

        /// <summary>
        /// Gets the office document properties from caption template.
        /// </summary>
        /// <param name="captionTemplate">The caption template.</param>
        /// <param name="officeDocProperties">The list of office document properties to fill.</param>
        /// <exception cref="OiUseCaseException">Signals that the FormatString is inconsistent.</exception>
        private void GetOfficeDocumentPropertiesFromCaptionTemplate(string captionTemplate, IDictionary<string, OiDocumentProperty> officeDocProperties)
        {
            // captionTemplate may be null or empty; only the target dictionary is required.
            if (officeDocProperties == null)
                throw new ArgumentNullException(nameof(officeDocProperties), "NO office-doc-props given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.GetOfficeDocumentPropertiesFromCaptionTemplate, captionTemplate, null, this))
            {
                // Also consider empty captions...
                if (!string.IsNullOrEmpty(captionTemplate))
                {
                    // Throws OiUseCaseException for unbalanced brackets, and the dictionary keeps
                    // whatever earlier sources already added.
                    var fieldNames = GetFieldNamesFromCaptionTemplate(captionTemplate);
                    s.RecordInformation($"{fieldNames?.Count.ToString(CultureInfo.CurrentCulture) ?? "<null>"}");

                    // A template without any brackets yields an empty list and adds no properties.
                    if (fieldNames != null && fieldNames.Count > 0)
                    {
                        BuildOiDocumentPropertyFromFieldList(officeDocProperties, fieldNames);
                        s.RecordInformation("OI-document-props BUILT!");
                    }
                }
                else
                    s.RecordInformation("WARNING: caption-template is <null> or 'empty'!");
            }
        }

        /// <summary>
        /// Gets the office document properties from the list of additional fields.
        /// </summary>
        /// <param name="additionalFields">Document- ("FieldNames") instances, each separated by ',' (comma).</param>
        /// <param name="officeDocProperties">The list of office document properties to fill.</param>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="officeDocProperties"/> is <c>null</c>.</exception>
        private void GetOfficeDocumentPropertiesFromAdditionalFields(string additionalFields, IDictionary<string, OiDocumentProperty> officeDocProperties)
        {
            if (officeDocProperties == null)
                throw new ArgumentNullException(nameof(officeDocProperties), "NO office-doc-props given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.GetOfficeDocumentPropertiesFromAdditionalFields, additionalFields, null, this))
            {
                // Example: "RA_AZ, BEMERKUNG,,VJ " splits into four parts; the empty part is
                // dropped and the rest are trimmed to "RA_AZ", "BEMERKUNG" and "VJ".
                if (!string.IsNullOrEmpty(additionalFields))
                {
                    var fieldNames =
                        additionalFields
                        .Split(',')
                        .Where(fieldName => !string.IsNullOrWhiteSpace(fieldName))
                        .Select(fieldName => fieldName.Trim())
                        .ToList();

                    s.RecordInformation($"{fieldNames?.Count.ToString(CultureInfo.CurrentCulture) ?? "<null>"}");

                    // ToList always returns a list, so the count check is what matters; it avoids
                    // the ArgumentNullException that BuildOiDocumentPropertyFromFieldList raises
                    // for an empty list.
                    if (fieldNames != null && fieldNames.Count > 0)
                    {
                        BuildOiDocumentPropertyFromFieldList(officeDocProperties, fieldNames);
                        s.RecordInformation("OI-document-props BUILT!");
                    }
                }
                else
                    s.RecordInformation("WARNING: additional-fields is <null> or 'empty'!");
            }
        }


        /// <summary>
        /// Builds the list of office- document- properties from the given list and the given office document properties.
        /// </summary>
        /// <param name="officeDocProperties">The list of office document properties to fill.</param>
        /// <param name="fieldNames">The list of office document- doc-prop-field-names to fill the doc-props with.</param>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="officeDocProperties"/> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="fieldNames"/> is <c>null</c>.</exception>
        private void BuildOiDocumentPropertyFromFieldList(IDictionary<string, OiDocumentProperty> officeDocProperties, IReadOnlyList<string> fieldNames)
        {
            if (officeDocProperties == null)
                throw new ArgumentNullException(nameof(officeDocProperties), "NO OI-doc-properties given!");

            // An empty list is rejected just like null; the callers check the count before
            // calling.
            if (fieldNames == null || fieldNames.Count == 0)
                throw new ArgumentNullException(nameof(fieldNames), "NO field-names given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.BuildOiDocumentPropertyFromFieldList, null, null, this))
            {
                // Each field name triggers its own configuration read, so its Office property name
                // can be set in either INI section under a key equal to the field name.
                foreach (var fieldName in fieldNames)
                {
                    s.RecordInformation($"current field-name = {fieldName}");

                    // With no INI entry, the Office name is the prefix plus the field name, so
                    // "BETREFF" becomes "PELDEREL_BETREFF".
                    var officeFieldName = ReadConfigurationValue<string>(fieldName, DefaultOfficeFieldPrefix + fieldName);
                    s.RecordInformation($"doc-prop = {fieldName} | Office-field = {officeFieldName}");

                    // The dictionary built in PrepareOfficeDocumentProperties uses the default
                    // case-sensitive comparer, so "Betreff" and "BETREFF" become two separate
                    // entries.
                    if (!officeDocProperties.ContainsKey(fieldName))
                    {
                        // Add new Office-property...
                        s.RecordInformation("ADDING new Office-property...");

                        officeDocProperties.Add(
                            fieldName,
                            new OiDocumentProperty
                            {
                                DmsPropertyName = fieldName,
                                OfficePropertyName = officeFieldName
                            });
                    }
                    else
                    {
                        // Update existing Office-property...
                        s.RecordInformation("UPDATING the Office-property");
                        // A repeated name keeps its existing object and only gets its
                        // OfficePropertyName written again.
                        officeDocProperties[fieldName].OfficePropertyName = officeFieldName;
                    }
                }
            }
        }


        /// <summary>
        /// Gets the field names of the document properties of a given caption string template.
        /// </summary>
        /// <param name="captionTemplate">The caption template.</param>
        /// <returns>A list of field-names.</returns>
        /// <exception cref="System.ArgumentNullException">Signals that the caption template is <c>null</c>.</exception>
        /// <exception cref="OiUseCaseException">Signals that the FormatString is inconsistent.</exception>
        private IReadOnlyList<string> GetFieldNamesFromCaptionTemplate(string captionTemplate)
        {
            // List<string> implements IReadOnlyList<string>, so the as-cast at the end never
            // yields null.
            IList<string> docPropFieldNames = new List<string>();

            if (string.IsNullOrEmpty(captionTemplate))
                throw new ArgumentNullException(nameof(captionTemplate), "NO caption-template given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.GetFieldNamesFromCaptionTemplate, null, null, this))
            {
                // buffer is cut down after each bracket pair, while captionTemplate stays whole
                // for the exception message.
                var buffer = string.Copy(captionTemplate);
                // Each pass takes the first "[" and the first "]" in what remains, then drops
                // everything up to and including that "]".
                while (!string.IsNullOrEmpty(buffer))
                {
                    // Check if buffer is still not consumed...
                    var start = buffer.IndexOf("[", StringComparison.OrdinalIgnoreCase);
                    // When no "[" remains, any trailing text is ignored and the loop ends through
                    // the break.
                    if (start > -1)
                    {
                        var end = buffer.IndexOf("]", StringComparison.OrdinalIgnoreCase);
                        // A "]" before the first "[" also counts as inconsistent: "x] [A]" gives
                        // start 3 and end 1 and throws, just as "[A" with no closing bracket does.
                        if (end == -1 || start > end)
                        {
                            // Syntax error in format-string...
                            s.RecordInformation($"INCONSISTENT caption-template -> start-index = {start}");
                            throw new OiUseCaseException($"Das aus der INI-Datei gelesene Caption-Template '{captionTemplate}' ist inkonsistent. Auf eine öffnende eckige Klammer *muss* immer eine " +
                                $"schließende eckige Klammer folgen.\n\nStartindex: '{start}'.\nEndeindex: '{end}'.");
                        }

                        // Trace for "[DOKU_NR] - [BETREFF]" (21 characters): start 0 and end 8
                        // give "DOKU_NR"; the remainder " - [BETREFF]" gives start 3 and end 11
                        // and "BETREFF"; end then equals the last index, so the buffer is cleared
                        // and the loop stops.
                        s.RecordInformation($"start = {start} | end = {end}");

                        // Get doc-property-name...
                        var dmsPropertyName = buffer.Substring(start + 1, (end - start) - 1);
                        s.RecordInformation($"DMS-property-name = {dmsPropertyName}");
                        // Names are taken verbatim, spaces included, and duplicates are kept: "[A]
                        // [A]" returns "A" twice.
                        docPropFieldNames.Add(dmsPropertyName);

                        // Check if we are at the end of the buffer and buffer is already consumed, or not...
                        if ((buffer.Length - 1) > end)
                        {
                            // NO; Re-calc buffer...
                            buffer = buffer.Substring(end + 1);
                            s.RecordInformation($"NEXT iteration working-buffer = {buffer}");
                        }
                        else
                        {
                            s.RecordInformation("FINISHED iteration over caption-template!");
                            buffer = null;
                        }
                    }
                    else
                        break;
                }

                s.SetScopeReturnValue($"resulting field-list = {docPropFieldNames.Count.ToString(CultureInfo.CurrentCulture)} fields");

                return docPropFieldNames as IReadOnlyList<string>;
            }
        }


        /// <summary>
        /// Updates the document-caption.
        /// </summary>
        /// <param name="oiDocument">The OI-document to use when updating the doc-caption.</param>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="System.MemberAccessException">Signals that NO OI-doc-properties are given.</exception>
        /// <exception cref="System.MemberAccessException">Signals that NO document-adapter is given.</exception>
        private void UpdateDocumentCaption(OiDocument oiDocument)
        {
            // Expects GuardDmsDocumentPropertiesInOffice to have run; the template itself is read
            // from configuration again rather than taken from the cache.
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (oiDocument.UseCaseData.OiDocumentProperties == null)
                throw new System.MemberAccessException("NO OI-doc-properties given!");

            if (oiDocument.DocumentAdapter == null)
                throw new System.MemberAccessException("NO document-adapter given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.UpdateDocumentCaption, null, null, this))
            {
                var docCaptionTemplate = ReadConfigurationValue<string>(IniKeyDocCaption, DefaultDocCaption);
                s.RecordInformation($"doc-caption-template '{docCaptionTemplate}' READ!");

                // Example: with DOKU_NR = "4711" and BETREFF = "Vertrag", the default template
                // renders as "4711 - Vertrag".
                var docCaption = ReplaceCaptionTemplateWithFieldValues(docCaptionTemplate, oiDocument.UseCaseData.OiDocumentProperties);
                s.RecordInformation($"inflated caption = '{docCaption}'");

                // A null result, from an empty template or one without brackets, leaves the
                // current document caption unchanged.
                if (!string.IsNullOrEmpty(docCaption))
                {
                    oiDocument.DocumentAdapter.SetCaption(docCaption);
                    s.RecordInformation($"caption '{docCaption}' SET for DOC");
                }
            }
        }

        /// <summary>
        /// Updates the application-caption.
        /// </summary>
        /// <param name="oiDocument">The OI-document to use when updating the app-caption.</param>
        /// <exception cref="System.ArgumentNullException">Signals that <paramref name="oiDocument"/> is <c>null</c>.</exception>
        /// <exception cref="System.MemberAccessException">Signals that NO OI-doc-properties are given.</exception>
        /// <exception cref="System.MemberAccessException">Signals that NO application-adapter is given.</exception>
        private void UpdateApplicationCaption(OiDocument oiDocument)
        {
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (oiDocument.UseCaseData.OiDocumentProperties == null)
                throw new System.MemberAccessException("NO OI-doc-properties given!");

            if (oiDocument.ApplicationAdapter == null)
                throw new System.MemberAccessException("NO application-adapter given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.UpdateApplicationCaption, null, null, this))
            {
                // With the default empty App.Caption, the rendered caption is null and the
                // application caption is not changed.
                var appCaptionTemplate = ReadConfigurationValue<string>(IniKeyAppCaption, DefaultAppCaption);
                s.RecordInformation($"app-caption-template '{appCaptionTemplate}' READ!");

                var appCaption = ReplaceCaptionTemplateWithFieldValues(appCaptionTemplate, oiDocument.UseCaseData.OiDocumentProperties);
                s.RecordInformation($"inflated caption = '{appCaption}'");

                if (!string.IsNullOrEmpty(appCaption))
                {
                    oiDocument.ApplicationAdapter.SetCaption(appCaption);
                    s.RecordInformation($"caption '{appCaption}' SET for APP");
                }
            }
        }

        /// <summary>
        /// Replaces a caption template with the accordingly related field-values; these are passed via (Office-)props.
        /// </summary>
        /// <param name="captionTemplate">The caption-template to use.</param>
        /// <param name="oiDocumentProperties">The doc-props (mapping of field-name/value) to use.</param>
        /// <returns>The replaced caption.</returns>
        /// <exception cref="ArgumentNullException">Signals that <paramref name="oiDocumentProperties"/> is <c>null</c>.</exception>
        private string ReplaceCaptionTemplateWithFieldValues(string captionTemplate, IReadOnlyDictionary<string, OiDocumentProperty> oiDocumentProperties)
        {
            // Stays null unless the template contains at least one bracketed name; both callers
            // treat null as "set no caption".
            string replacedCaption = null;

            if (oiDocumentProperties == null)
                throw new ArgumentNullException(nameof(oiDocumentProperties), "NO OI-document-props!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.ReplaceCaptionTemplateWithFieldValues, $"{captionTemplate ?? "<null>"}", null, this))
            {
                // Also consider empty captions...
                if (!string.IsNullOrEmpty(captionTemplate))
                {
                    // Parsing again here can throw OiUseCaseException for an unbalanced template,
                    // just as during preparation.
                    var fieldNames = GetFieldNamesFromCaptionTemplate(captionTemplate);
                    if (fieldNames != null && fieldNames.Count > 0)
                    {
                        // Replacement starts from the full template, so literal text between
                        // fields, such as " - ", is kept.
                        replacedCaption = captionTemplate;
                        foreach (var currentFieldName in fieldNames)
                        {
                            var oldFieldName = $"[{currentFieldName}]";    // re-construct the "key-name" in square-brackets given by the mapping; e.g. [DOKU_NR] - [BETREFF] ...
                            // A name missing from the dictionary becomes "<keine Angabe>"; a
                            // present entry contributes its PropertyValue as it is.
                            var replaceText = oiDocumentProperties.ContainsKey(currentFieldName) ? oiDocumentProperties[currentFieldName].PropertyValue : DefaultNoValueText;
                            // string.Replace changes every occurrence at once, so a name used
                            // twice is filled on its first pass, and the second pass finds nothing
                            // left to replace.
                            replacedCaption = replacedCaption.Replace(oldFieldName, replaceText);

                            s.RecordInformation($"oldField = {oldFieldName} | newField = {replaceText}");
                        }
                    }
                    else
                        s.RecordInformation("WARNING: NO field-names found in caption-template!");
                }
                else
                    s.RecordInformation("WARNING: NO caption-template given!");

                s.SetScopeReturnValue($"inflated caption = '{replacedCaption}'");

                return replacedCaption;
            }
        }


        /// <summary>
        /// Sets the Doc-props with the provided Office-doc-props.
        /// </summary>
        /// <param name="officeProperties">The Office-doc-props to use.</param>
        /// <param name="documentAdapter">The Office-document-adapter to use.</param>
        /// <param name="requestedUseDocVars">Optional. Explicitly "requestUseDocVars" option to pass to OI.</param>
        /// <exception cref="System.ArgumentNullException">Signals that NO Doc-props are given.</exception>
        /// <exception cref="System.ArgumentNullException">Signals that NO document-adapter is given.</exception>
        private void PassDocumentPropertiesToOffice(IReadOnlyDictionary<string, OiDocumentProperty> officeProperties, IOfficeDocumentAdapter documentAdapter,
            bool? requestedUseDocVars = null)
        {
            // An empty set is rejected the same way as null.
            if (officeProperties == null || officeProperties.Count == 0)
                throw new ArgumentNullException(nameof(officeProperties), "NO doc-props given!");

            if (documentAdapter == null)
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.PassDocumentPropertiesToOffice))
            {
                // An explicit requestedUseDocVars wins; only when it is null is UseDocVars read
                // from configuration, with "false" as the fallback.
                var useDocVars = requestedUseDocVars ?? ReadConfigurationValue<bool>(IniKeyUseDocVars, "false");
                s.RecordInformation($"use-doc-vars from CONFIG = {useDocVars}");

                var no_contamination = ReadConfigurationValue<bool>(IniKeyNoContamination, "false");
                s.RecordInformation($"NO contamination from CONFIG = {no_contamination}");

                // Both settings are read before the guard is opened; the guard is disposed after
                // SetDocumentProperties returns or throws.
                using (OiNoContaminationGuardian.Guard(no_contamination, documentAdapter))
                {
                    documentAdapter.SetDocumentProperties(officeProperties, useDocVars);
                    s.RecordInformation($"'{officeProperties.Count}' doc-props SET!");
                }
            }
        }


        /// <summary>
        /// Fills the lawyer document properties with office field names according to the corresponding OI-doc-prop name.
        /// </summary>
        /// <param name="documentProperties">Document properties to fill Office- field names with.</param>
        private void FillLawyerDocumentPropertiesWithOfficeFieldNames(IReadOnlyDictionary<string, OiDocumentProperty> documentProperties)
        {
            if (documentProperties == null)
                throw new ArgumentNullException(nameof(documentProperties), "NO document-properties given!");

            using (var s = DmsRecorder.RecordScope(Reasons.OfficeIntegration, OpCodes.UseCaseBusiness2Module.FillLawyerDocumentPropertiesWithOfficeFieldNames, $"lawyer doc-props = {documentProperties.Count}", null, this))
            {
                // Only OfficePropertyName changes; DmsPropertyName and the dictionary keys stay as
                // they were given.
                foreach (var docProp in documentProperties.Values)
                {
                    // Upper-casing uses the current culture, so matching follows that culture's
                    // casing rules. Names without a match keep their previous Office name and are
                    // only logged.
                    if (LawyerOfficeFieldNames.ContainsKey(docProp.DmsPropertyName.ToUpper(CultureInfo.CurrentCulture)))
                    {
                        docProp.OfficePropertyName = LawyerOfficeFieldNames[docProp.DmsPropertyName.ToUpper(CultureInfo.CurrentCulture)];
                        s.RecordInformation($"doc-prop {docProp.DmsPropertyName} FOUND!");
                    }
                    else
                        s.RecordInformation($"doc-prop {docProp.DmsPropertyName} NOT FOUND!");
                }
            }
        }

        #endregion
    }
}
