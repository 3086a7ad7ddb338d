/*
 * Computes metadata values for a DMS document from the field mappings of its OI profile and writes
 * them into the document's properties. ProcessFieldMappings checks its input, may show a
 * diagnostics view of the document metadata, and registers the office property names in a lookup.
 * It then sends each mapping through a fixed pipeline: a strategy chosen by source type reads the
 * raw value, a business strategy chosen by mask field converts date codes, post-processing rules
 * chosen by source-field prefix reformat or check the value, and the trimmed result is written.
 * The strategy tables, settings service, property lookup and tenant flag are created lazily and
 * then kept for the life of the instance. A failure in one mapping is recorded and that mapping is
 * skipped; a failure outside the loop is wrapped in an OiUseCaseException.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using AppComponents.Interfaces.OfficeIntegration;
    using AppComponents.Interfaces.OfficeIntegration.Diagnostics;
    using OI.UseCases.PrivateInterfaces;
    using OI.UseCases.PrivateInterfaces.Business;
    using OI.UseCases.PrivateInterfaces.Exceptions;
    using OI.UseCases.PrivateInterfaces.Extensions;
    using Shared.Interfaces;
    using Shared.Interfaces.DomainModel;
    using Shared.Interfaces.Recorder.Implementation;
    using Shared.Interfaces.Services.Data;
    using Shared.Saperion;
    using FieldMapping = AppComponents.Interfaces.OfficeIntegration.OiProfileTypes.FieldMapping;

    // 
    // =======================================================================
    // Definitionen
    // =======================================================================
    // 
    [DmsService(typeof(OI.UseCases.PrivateInterfaces.Business.IOiFieldMappingService))]
    public sealed class OiFieldMappingService : OI.UseCases.PrivateInterfaces.Business.IOiFieldMappingService
    {
        // 
        // =======================================================================
        // Properties
        // -----------------------------------------------------------------------
        // Feldstrategien verarbeiten
        // =======================================================================
        // 
        private IReadOnlyDictionary<SourceType, Func<FieldMapping, OiDocument, string, string>> _fieldStrategies;

        /// <summary>
        /// Maps an exact, case-sensitive mask-field name to a business converter; built on first
        /// access by FieldBusinessStrategies, which registers only VM and VJ.
        /// </summary>
        private IReadOnlyDictionary<string, Func<FieldMapping, OiDocument, string, string>> _fieldBusinessStrategies;

        /// <summary>
        /// Maps an already trimmed input value to a function producing the current month, last year
        /// or current year; compared by exact string.
        /// </summary>
        private IReadOnlyDictionary<string, Func<string>> _businessConverterStrategies;

        /// <summary>
        /// Keys are stored upper-cased with the current culture, matching how
        /// GetFixDocumentPropertyValue upper-cases the source field before looking it up.
        /// </summary>
        private IReadOnlyDictionary<string, Func<IOfficeDocumentAdapter, string>> _documentPropertyStrategies;

        /// <summary>
        /// Upper-cased names of office properties taken from the even positions of '+'-joined
        /// source fields, each mapped to the mask field of the first mapping that named it. Entries
        /// are only ever added, so names from earlier calls on this instance stay registered.
        /// </summary>
        private IDictionary<string, string> _sourceFieldLookup;

        /// <summary>
        /// Cached settings service, resolved on first use by SettingsService.
        /// </summary>
        private IOiSettingsService _settingsService;

        /// <summary>
        /// Stays null until BdoActiv first runs, then holds for the life of the instance whether
        /// the session had a tenant suffix.
        /// </summary>
        private bool? _bdoContext;

        // 
        // =======================================================================
        // Methods
        // =======================================================================
        // 

        // +++++++++++++++++ PUBLIC +++++++++++++++++

        /// <summary>
        /// Processes the documents field-mappings
        /// </summary>
        /// <param name="oiDocument">The OI-document.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="oiDocument" /> is null.</exception>
        /// <exception cref="T:System.MemberAccessException"><paramref name="oiDocument" />' member <see cref="P:Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business.OiDocument.Profile" /> is null.</exception>
        /// <exception cref="T:Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions.OiUseCaseException">An <see cref="T:System.Exception" /> occurred during runtime.</exception>
        public void ProcessFieldMappings(OiDocument oiDocument)
        {
            // Both the document and its profile are required before any recording starts; the
            // profile name is later used in log and error texts.
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            if (oiDocument.Profile == null)
                throw new MemberAccessException("OI-profile NOT given!");

            // One recorder scope covers the whole run, so all per-mapping messages are grouped
            // under this operation.
            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.ProcessFieldMappings))
            {
                // Declared outside the try block so the outer catch can name, in its error
                // message, the mapping that was being processed when it failed.
                FieldMapping currentFieldMapping = null;

                try
                {
                    // A null or empty mapping list is not an error: only the profile name is
                    // logged and the document stays unchanged.
                    if ((oiDocument.Profile.Mappings != null) && (oiDocument.Profile.Mappings.Count > 0))
                    {
                        memberScope.RecordInformation(
                            $"processing '{oiDocument.Profile.Mappings.Count}' field-mappings...");
                        // Diagnostics run before any value is computed; their own errors are
                        // recorded and swallowed, so they never stop the mapping run.
                        CheckForDocumentMetadataDiagnostics(oiDocument);
                        // The lookup has to be filled before the first mapping is processed,
                        // because GetNativeOfficeDocumentProperty reads it to decide whether an
                        // unknown name in a composite source field is literal text.
                        PrepareSourceFieldLookup(oiDocument.Profile.Mappings);
                        memberScope.RecordInformation("source-field lookup PREPARED!");
                        foreach (var item in oiDocument.Profile.Mappings)
                        {
                            try
                            {
                                currentFieldMapping = item;

                                // Null entries and mappings without source or mask field are
                                // skipped; without this the strategies would throw on a missing
                                // source field, and UpdateDocumentProperty on a missing mask
                                // field.
                                if (!string.IsNullOrEmpty(item?.SourceField) && !string.IsNullOrEmpty(item.MaskField))
                                {
                                    ProcessConcreteFieldMapping(item, oiDocument);
                                    memberScope.RecordInformation($"field-mapping '{item}' processed.");
                                }
                                else
                                {
                                    memberScope.RecordInformation("INVALID field-mapping FILTERED!");
                                }
                            }
                            catch (Exception exc)
                            {
                                // Exceptions for which IsSystemException is true end the whole
                                // run; any other is recorded and the loop goes on with the next
                                // mapping, so one bad mapping leaves the remaining fields
                                // untouched by its failure.
                                if (exc.IsSystemException())
                                    throw;

                                DmsRecorder.RecordError(Reasons.Information,
                                    OpCodes.UseCaseBusiness2Module.ProcessFieldMappings, null, exc);
                            }
                        }

                        // Cleared after the loop so that an error raised later does not name a
                        // mapping that already finished.
                        currentFieldMapping = null;
                    }
                    else
                    {
                        memberScope.RecordInformation("NO field-mappings in profile (" + oiDocument.Profile.Name + ")!");
                    }
                }
                catch (Exception exc)
                {
                    // Same split as in the loop: exceptions for which IsSystemException is true
                    // pass through unchanged, all others are recorded and rethrown as
                    // OiUseCaseException carrying the profile name, the current mapping and the
                    // use-case name.
                    if (exc.IsSystemException())
                        throw;

                    DmsRecorder.RecordError(Reasons.Information,
                        OpCodes.UseCaseBusiness2Module.ProcessFieldMappings, null, exc);
                    // The German message asks the user to check the profile's mappings and repeat
                    // the named use case; the original exception is kept as inner exception.
                    throw new OiUseCaseException(
                        "Beim Verarbeiten der Feldzuordnungen aus dem aktuellen OI-Profil '" + oiDocument.Profile.Name +
                        "' ist ein schwerwiegender Fehler aufgetreten.\n\n" +
                        $"Die aktuell in Verarbeitung befindliche Feldzuordnung ist '{currentFieldMapping}'.\n" +
                        "Bitte prüfen Sie die Feldzuordnungen im Profil und korrigieren ggf. enthaltene Fehler.\n" +
                        "Sind die Feldzuordnungen alle korrekt, wiederholen Sie die Aktion '" +
                        oiDocument.UseCase.GetUseCaseName() + "'.", exc);
                }
            }
        }

        /// <summary>
        /// Built on first access. Script is registered with a null delegate, so GetStrategy returns
        /// null for it just as for an unlisted source type, and ProcessConcreteFieldMapping then
        /// aborts that mapping without writing anything.
        /// </summary>
        private IReadOnlyDictionary<SourceType, Func<FieldMapping, OiDocument, string, string>> FieldStrategies
        {
            get
            {
                if (_fieldStrategies == null)
                {
                    _fieldStrategies =
                        new Dictionary<SourceType, Func<FieldMapping, OiDocument, string, string>>()
                        {
                            [SourceType.Const] = GetConstFieldMappingValue,
                            [SourceType.OfficeDocument] = GetPropertyFieldMappingValue,
                            [SourceType.Anwendung] = GetFieldFieldMappingValue,
                            [SourceType.Script] = null,
                        };
                }

                return _fieldStrategies;
            }
        }

        /// <summary>
        /// VM and VJ share one converter, because the conversion depends only on the input value
        /// and not on which of the two fields is being filled.
        /// </summary>
        private IReadOnlyDictionary<string, Func<FieldMapping, OiDocument, string, string>> FieldBusinessStrategies
        {
            get
            {
                if (_fieldBusinessStrategies == null)
                {
                    _fieldBusinessStrategies =
                        new Dictionary<string, Func<FieldMapping, OiDocument, string, string>>()
                        {
                            ["VM"] = GetValueForVmVj,
                            ["VJ"] = GetValueForVmVj,
                        };
                }

                return _fieldBusinessStrategies;
            }
        }

        /// <summary>
        /// Resolved through the service provider on first access; if the provider returns null, the
        /// ?? makes the next access ask again.
        /// </summary>
        private IOiSettingsService SettingsService
        {
            get
            {
                return _settingsService ?? (_settingsService = DmsServiceProvider.GetService<IOiSettingsService>());
            }
        }

        /// <summary>
        /// Created empty on first use and filled only by PrepareSourceFieldLookup.
        /// </summary>
        private IDictionary<string, string> SourceFieldLookup
        {
            get
            {
                return _sourceFieldLookup ?? (_sourceFieldLookup = new Dictionary<string, string>());
            }
        }

        // +++++++++++++++++ PRIVATE +++++++++++++++++

        private void PrepareSourceFieldLookup(IReadOnlyCollection<FieldMapping> mappings)
        {
            // A null collection is rejected here, although ProcessFieldMappings only calls this
            // after checking for a non-empty list.
            if (mappings == null)
                throw new ArgumentNullException(nameof(mappings), "NO field-mappings given!");

            if (mappings.Count > 0)
            {
                foreach (var fieldMapping in mappings)
                {
                    // Only office-document mappings are registered, since only their source fields
                    // are later split into composite property names.
                    if (fieldMapping?.SourceType == SourceType.OfficeDocument && !string.IsNullOrEmpty(fieldMapping.SourceField))
                    {
                        // The source field is split at '+' and each part trimmed: "Author + \" -
                        // \" + Title" gives ["Author", "\" - \"", "Title"], and the two even
                        // positions register AUTHOR and TITLE.
                        var compositeProperties =
                            fieldMapping.SourceField.Split('+').Select((field) => field.Trim()).ToArray();

                        for (int index = 0; index < compositeProperties.Length; index++)
                        {
                            // Odd positions are not registered; they remain free to be resolved as
                            // literal text when the value is built.
                            if ((index % 2) != 1)
                            {
                                // The first mapping to name a property keeps it; later duplicates
                                // are skipped, which also stops Dictionary.Add from throwing on an
                                // existing key.
                                if (!SourceFieldLookup.ContainsKey(
                                    compositeProperties[index].ToUpper(CultureInfo.CurrentCulture)))
                                {
                                    SourceFieldLookup.Add(compositeProperties[index]
                                        .ToUpper(CultureInfo.CurrentCulture), fieldMapping.MaskField);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Verarbeitete eine konkrete Feldzuordnung.</summary>
        /// <param name="fieldMapping">Feldzuordnung.</param>
        /// <param name="oiDocument">Das aktuelle Office-Dokument.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="fieldMapping" /> or <paramref name="oiDocument" /> is null.</exception>
        /// <exception cref="T:System.MemberAccessException"><paramref name="oiDocument" />' member <see cref="P:Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business.OiDocument.DmsDocument" /> is null.</exception>
        private void ProcessConcreteFieldMapping(FieldMapping fieldMapping, OiDocument oiDocument)
        {
            // Besides the mapping, the target DMS document must exist, because the computed value
            // is finally written into its properties.
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            if (oiDocument.DmsDocument == null)
                throw new MemberAccessException("NO DMS-document given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.ProcessConcreteFieldMapping, fieldMapping.ToString()))
            {
                // Stays null if no strategy exists; abort then records that none of the later
                // steps may run.
                var fieldValue = (string) null;
                var abort = false;

                // The reading strategy is selected by source type through FieldStrategies:
                // constant text, office document property, or application field.
                var fieldStrategy = GetStrategy(fieldMapping.SourceType, FieldStrategies);

                if (fieldStrategy != null)
                {
                    memberScope.RecordInformation($"field-strategy FOUND for '{fieldMapping.SourceType}'");
                    // No value exists before the first step, so the third argument is null.
                    fieldValue = fieldStrategy(fieldMapping, oiDocument, null);
                    memberScope.RecordInformation("field-value AFTER strategy = '" + fieldValue + "'");
                }
                else
                {
                    memberScope.RecordInformation(
                        $"ERROR: NO strategy for source-type '{fieldMapping.SourceType}'");
                    // Aborting skips business logic, post-processing and writing, so the DMS
                    // property keeps whatever value it had.
                    abort = true;
                }

                if (!abort)
                {
                    memberScope.RecordInformation("applying business-logic... (input: '" + fieldValue + "')");
                    // Business conversion runs before post-processing, so the post-processing
                    // rules always see the converted value.
                    fieldValue = ProcessFieldMappingByBusinessLogic(fieldMapping, oiDocument, fieldValue);
                    memberScope.RecordInformation("field-value AFTER business-strategy = '" + fieldValue + "'");
                }

                if (!abort)
                {
                    memberScope.RecordInformation("applying post-processing (input: '" + fieldValue + "')");
                    fieldValue = ProcessFieldMappingByPostProcessing(fieldMapping, oiDocument, fieldValue);
                    memberScope.RecordInformation("field-value AFTER post-processing = '" + fieldValue + "'");
                }

                // The value is trimmed only at the very end; an empty or null result is ignored by
                // UpdateDocumentProperty, so the property is left unchanged.
                if (!abort)
                {
                    // Update doc-property needs finally .Trim()
                    UpdateDocumentProperty(oiDocument.DmsDocument, fieldMapping.MaskField, fieldValue?.Trim());
                }
            }
        }

        /// <summary>
        /// Applies the converter registered for the mapping's mask field, if any; without one the
        /// incoming value is returned unchanged.
        /// </summary>
        private string ProcessFieldMappingByBusinessLogic(FieldMapping fieldMapping,
            OiDocument oiDocument, string currentFieldValue)
        {
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.ProcessFieldMappingByBusinessLogic,
                $"{fieldMapping} | {currentFieldValue}"))
            {
                var fieldValue = currentFieldValue;

                // Unlike the first step, the business strategy is chosen by target mask field, not
                // by source type.
                var fieldStrategy = GetStrategy(fieldMapping.MaskField, FieldBusinessStrategies);

                if (fieldStrategy != null)
                {
                    memberScope.RecordInformation("business-strategy FOUND");
                    // The converter receives the value read in the first step and returns its
                    // replacement.
                    fieldValue = fieldStrategy.Invoke(fieldMapping, oiDocument, currentFieldValue);
                }
                else
                {
                    memberScope.RecordInformation($"NO business-strategy for '{fieldMapping.MaskField}'");
                }

                memberScope.SetScopeReturnValue("field-value = " + fieldValue);
                return fieldValue;
            }
        }

        /// <summary>
        /// Applies the value rules keyed by source-field prefix and returns the final value before
        /// trimming.
        /// </summary>
        private string ProcessFieldMappingByPostProcessing(FieldMapping fieldMapping,
            OiDocument oiDocument, string currentFieldValue)
        {
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.ProcessFieldMappingByPostProcessing,
                $"{fieldMapping} | {currentFieldValue}"))
            {
                // StartsWith is case-sensitive, and the three prefixes cannot match the same
                // field, so at most one of the first three rules runs. Each of them starts from
                // currentFieldValue; the zero rule then works on their result, runs only when that
                // value begins with a digit or a minus sign, and never runs for KAW010995 ids. Example: "0"
                // becomes null and is not written, while "07" stays "07".
                var fieldValue = currentFieldValue;

                // KAW003802 (= Leistungsdatum MONAT) formatieren "3" --> "03".
                if (fieldMapping.SourceField.StartsWith("KAW003802"))
                    fieldValue = PostProcessKaw003802(fieldMapping, currentFieldValue);

                if (fieldMapping.SourceField.StartsWith("KAW002952"))
                    fieldValue = PostProcessKaw002952(fieldMapping, currentFieldValue);

                if (fieldMapping.SourceField.StartsWith("KAW010995"))
                    fieldValue = PostProcessKaw010995(oiDocument, fieldMapping, currentFieldValue);

                // (Dokument-Eigenschaft) fieldValue = '0' bzw. fieldValue < 0 ==> fieldValue = LEER!
                if (!string.IsNullOrEmpty(fieldValue) && (char.IsDigit(fieldValue[0]) || fieldValue[0] == '-') &&
                    !fieldMapping.SourceField.StartsWith("KAW010995"))
                    fieldValue = PostProcessNegativeAndZeroValues(fieldMapping, fieldValue);

                // The value returned may be null or empty; ProcessConcreteFieldMapping passes it
                // on and nothing is written in that case.
                memberScope.SetScopeReturnValue("resulting value = " + fieldValue);
                return fieldValue;
            }
        }

        /// <summary>
        /// Pads the first space-separated word to two digits when it is an integer and keeps the
        /// remaining words unchanged.
        /// </summary>
        private string PostProcessKaw003802(FieldMapping fieldMapping, string currentFieldValue)
        {
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.PostProcessKaw003802, $"{fieldMapping} | {currentFieldValue}"))
            {
                string fieldValue;

                // Split at single spaces keeps empty entries, so repeated spaces survive the
                // rejoin: "3  x" gives ["3", "", "x"] and then "03  x".
                var parts = currentFieldValue.Split(' ');

                memberScope.RecordInformation($"number of parts = {parts.Length}");

                if (parts.Length > 0)
                {
                    // Format D2 pads to at least two digits: "3" gives "03", "12" stays "12",
                    // "123" stays "123". A non-numeric first word is kept as it stands.
                    fieldValue = int.TryParse(parts[0].Trim(), out var month) ? $"{month:D2}" : parts[0];

                    if (parts.Length > 1)
                    {
                        var stringBuilder = new StringBuilder(fieldValue);

                        for (var index = 1; index < parts.Length; ++index)
                        {
                            // Parts are rejoined with exactly one space each, which restores the
                            // original spacing of the value.
                            stringBuilder.Append(" " + parts[index]);
                        }

                        fieldValue = stringBuilder.ToString();
                    }
                }
                else
                {
                    fieldValue = currentFieldValue;
                }

                memberScope.SetScopeReturnValue("resulting value = " + fieldValue);
                return fieldValue;
            }
        }

        /// <summary>
        /// Replaces a number by the name of the addressor or recipient that has this number in the
        /// data model.
        /// </summary>
        private string PostProcessKaw002952(FieldMapping fieldMapping, string currentFieldValue)
        {
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.PostProcessKaw002952, $"{fieldMapping} | {currentFieldValue}"))
            {
                string fieldValue;
                var cleanFieldValue = currentFieldValue.Trim();

                // Only whole integers are looked up; any other trimmed text is kept as it is and
                // only a warning is logged.
                if (int.TryParse(cleanFieldValue, out var number))
                {
                    // Reads matching records through the data model access service and takes the
                    // first one; a number without a record gives null.
                    var addressorRecipient =
                        DmsServiceProvider.GetService<IDmsDataModelAccessService>()
                            .AsDataModelAccess<IAddressorRecipient>()
                            .Read(addrRecip => addrRecip.Number == number)
                            .FirstOrDefault();
                    // A null name means nothing is written for this mapping, so the DMS property
                    // keeps its previous value.
                    fieldValue = addressorRecipient?.Name;
                }
                else
                {
                    memberScope.RecordInformation("WARNING: NO number in KAW002952 = " + cleanFieldValue);
                    fieldValue = cleanFieldValue;
                }

                memberScope.SetScopeReturnValue("resulting value = " + fieldValue);
                return fieldValue;
            }
        }

        /// <summary>
        /// Checks whether a unique document id is still unused in the document's DDC and returns it
        /// only if it is free; otherwise returns an empty string, so the property is not written.
        /// </summary>
        private string PostProcessKaw010995(OiDocument oiDocument,FieldMapping fieldMapping, string currentFieldValue)
        {
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.PostProcessKaw010995, $"{fieldMapping} | {currentFieldValue}"))
            {
                string fieldValue;


                // An empty id needs no check and gives an empty result directly.
                if (!string.IsNullOrEmpty(currentFieldValue))
                {
                    // The DDC name returned here serves both as table name and as qualifier in the
                    // query; if it is null or empty, the two check methods throw
                    // ArgumentNullException, which ends up in the per-mapping handler of
                    // ProcessFieldMappings.
                    var dbname = GuardDocumentContext(oiDocument);

                    //Test, ob BDO aktiv ist.
                    fieldValue = BdoActiv()
                        ? GetUniqueDocIdViaDatabaseOverSaperion(oiDocument, dbname, currentFieldValue)
                        : GetUniqueDocIdViaDatabase(oiDocument, dbname, currentFieldValue);

                    
                    
                    // A null result is logged as "<null>" so that it can be told apart from an
                    // empty one.
                    memberScope.RecordInformation("uniqueDocId = " + (fieldValue ?? "<null>"));
                }
                else
                {
                    // String.Empty instead of null, so the following zero rule is skipped and the
                    // property stays unchanged.
                    fieldValue = string.Empty;
                }

                memberScope.SetScopeReturnValue("resulting value = " + fieldValue);
                return fieldValue;
            }
        }

        /// <summary>
        /// Reports whether the Saperion session has a tenant suffix; this decides whether the id
        /// check goes through Saperion or directly through ADO.NET.
        /// </summary>
        private bool BdoActiv()
        {
            try
            {
                // Only the first call opens a session; every later call returns the cached answer.
                if (!_bdoContext.HasValue)
                {
                    using (var session = DmsServiceProvider.GetService<ISaperionSession>())
                    {
                        if (!string.IsNullOrEmpty(session.TenantSuffix))
                        {
                            _bdoContext = true;
                            return _bdoContext.Value;
                        }

                        _bdoContext = false;
                        return _bdoContext.Value;
                    }
                }
            }
            finally
            {
                // If opening or reading the session throws, the flag is still set to false before
                // the exception propagates, so later calls answer false without asking the session
                // again.
                if (!_bdoContext.HasValue) _bdoContext = false;
            }

            return _bdoContext.Value;

        }
        /// <summary>
        /// Verify unique document id in aktueller Dataebase via DB-Access without saperion. 
        /// </summary>
        private string GetUniqueDocIdViaDatabase(OiDocument oiDocument, string dbname, string currentFieldValue)
        {
            // All three inputs are required; an empty id is already filtered out by
            // PostProcessKaw010995, so the last check only guards direct calls.
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (string.IsNullOrEmpty(dbname))
                throw new ArgumentNullException(nameof(dbname), "NO dbname given!");

            if (string.IsNullOrEmpty(currentFieldValue))
                throw new ArgumentNullException(nameof(dbname), "NO FieldValue for UniqueDocId given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetUniqueDocIdViaDatabase, "verify, if exit uniqueDocId"))
            {
                string fieldValue;
                // The connection manager provides the open connection and transaction used for the
                // query.
                var connectionManager = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>();

                if (connectionManager != null)
                {
                    // The command runs on the handler's connection and inside its transaction, so
                    // the check sees the same transaction context as the rest of the DMS access.
                    using (var connectionHandler = connectionManager.GetConnectionHandler())
                    {
                        // The DDC name is both table and column qualifier, while the id is bound
                        // as a parameter: dbname "ABC" gives "select ABC.unique_dok_id from ABC
                        // where ABC.unique_dok_id = @UNIQUE_DOK_ID".
                        var commandText = "select " + dbname +
                                          ".unique_dok_id from " + dbname +
                                          " where " + dbname + ".unique_dok_id = " +
                                          "@UNIQUE_DOK_ID";

                        //Verify, ob der zu setzende Wert bereits als Wert unique_dok_id in der DB exit.
                        using (var sqlCommand =
                            new SqlCommand(commandText, connectionHandler.SqlConnection,
                                connectionHandler.SqlTransaction))
                        {
                            sqlCommand.Parameters.AddWithValue("@UNIQUE_DOK_ID", currentFieldValue);
                            using (var sqlDataReader = sqlCommand.ExecuteReader(CommandBehavior.Default))
                            {
                                // Any returned row means the id is already used: the result
                                // becomes empty, so the property keeps its old value.
                                if (sqlDataReader.HasRows)
                                {
                                    fieldValue = string.Empty;
                                    memberScope.RecordInformation(
                                        "SQL-Zugriff stellt fest, dass es die übergebene 'unique_dok_id' in " +
                                            dbname + " bereits gibt!");
                                }
                                else
                                {
                                    // No row means the id is free, so it is returned unchanged and
                                    // then written.
                                    fieldValue = currentFieldValue;
                                    memberScope.RecordInformation(
                                        "SQL-Zugriff stellt fest, dass es die übergebene 'unique_dok_id' in " +
                                            dbname + " noch nicht gibt - also verwendet werden kann!");
                                }
                            }
                        }
                    }
                }
                else
                {
                    memberScope.RecordInformation("ERROR: DMS-connection-manager = <null>");
                    // Without a connection manager the check cannot run, so processing stops for
                    // this mapping with an OiUseCaseException.
                    throw new
                        OiUseCaseException("Der für den Datenbankzugriff erforderliche DMS-Connection-Manager konnte nicht ermittelt werden.");
                }

                memberScope.SetScopeReturnValue("uniqueDocId = " + (!string.IsNullOrEmpty(fieldValue) ? fieldValue : "<null>"));
                return fieldValue;
            }
        }

        /// <summary>
        /// Performs the same existence check through the Saperion application, using the
        /// tenant-specific table name.
        /// </summary>
        private string GetUniqueDocIdViaDatabaseOverSaperion(OiDocument oiDocument, string dbname, string currentFieldValue)
        {
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            if (string.IsNullOrEmpty(dbname))
                throw new ArgumentNullException(nameof(dbname), "NO dbname given!");

            if (string.IsNullOrEmpty(currentFieldValue))
                throw new ArgumentNullException(nameof(dbname), "NO FieldValue for UniqueDocId given!");

            // Uses the same recorder operation code as the direct database check, so both variants
            // are logged under one entry.
            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetUniqueDocIdViaDatabase, "verify, if exit uniqueDocId"))
            {
                // Starts empty, so that any path without a successful check leaves the result
                // empty.
                var fieldValue = string.Empty;

                var saperionApp = DmsServiceProvider.GetService<ISaperionApplication>();

                if (saperionApp != null)
                {
                    string tenancySuffix;
                    // The session is opened only to read the tenant suffix and is disposed right
                    // after.
                    using (var session = DmsServiceProvider.GetService<ISaperionSession>())
                    {
                        tenancySuffix = session.TenantSuffix;
                    }

                    // Single quotes are doubled because the id is embedded in a quoted SQL
                    // literal: O'X becomes 'O''X'.
                    var escapedFieldValue = currentFieldValue.Replace("'", "''");
                    // The tenant suffix is appended to the DDC name: dbname "ABC" with suffix
                    // "_T1" queries table ABC_T1.
                    var sqlStatement = $"@SELECT UNIQUE_DOK_ID FROM {dbname}{tenancySuffix} where UNIQUE_DOK_ID = '{escapedFieldValue}'";

                    memberScope.RecordInformation($"sqlStatement: {sqlStatement}");

                    using (var cursor = saperionApp.SelectSql(dbname, sqlStatement))
                        {
                        // A null cursor or zero rows counts as "not found", so the id is accepted.
                        if (cursor != null && cursor.Count > 0)
                        {
                            memberScope.RecordInformation(
                                $"SQL-Zugriff stellt fest, dass es die übergebene 'unique_dok_id' bereits {cursor.Count} mal gibt! " +
                                "D.h. sie darf NICHT verwendet werden!!!");
                            // One or more hits mean the id is already used; the empty result
                            // leaves the property unchanged.
                            fieldValue = string.Empty;
                        }
                        else
                        {
                            memberScope.RecordInformation(
                                "SQL-Zugriff stellt fest, dass es die übergebene 'unique_dok_id' noch nicht gibt! " +
                                "D.h. sie kann verwendet werden!");
                            fieldValue = currentFieldValue;
                        }
                    }
                }
                else
                {
                    // Without a Saperion application the check cannot run, so processing stops for
                    // this mapping with an OiUseCaseException.
                    memberScope.RecordInformation("ERROR: SaperionApplicaton = <null>");
                    throw new
                        OiUseCaseException($"Der für den Datenbankzugriff erforderliche SaperionApplication-Zugriff konnte nicht ermittelt werden.");
                }

                memberScope.SetScopeReturnValue("uniqueDocId = " + (!string.IsNullOrEmpty(fieldValue) ? fieldValue : "<null>"));
                return fieldValue;
            }
        }

        /// <summary>
        /// Returns the DDC name used as table name for the unique-id check.
        /// </summary>
        private string GuardDocumentContext(OiDocument oiDocument)
        {
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.PostProcessKaw010995, "get ddcName/dbName"))
            {
                // First source: the profile's DDC, upper-cased with the current culture, so "abc"
                // gives "ABC".
                string ddcName;

                // --> Primär aus Profile holen
                ddcName = oiDocument.Profile.Ddc?.ToUpper();

                // A non-empty profile value wins and the fallback below is never consulted.
                if (!string.IsNullOrEmpty(ddcName))
                {
                    memberScope.RecordInformation("DDC-name " + ddcName + " taken from OI-profile!");
                    return ddcName;
                }
                
                // --> Sekundär (Fallback) aus OiDocument oder
                ddcName = oiDocument.UseCaseData.CurrentDdcName;

                // The fallback name from the use-case data is returned without upper-casing.
                if (!string.IsNullOrEmpty(ddcName))
                {
                    memberScope.RecordInformation("Current DDC: " + ddcName + " taken from oiDocument.UseCaseData.CurrentDdcName");
                    return ddcName;
                }

                // --> Keiner von beiden
                memberScope.RecordInformation("WARNING: NO DDC for fallback!");

                // When neither source has a name, null or empty is returned, and the id check
                // methods then reject it.
                return ddcName;
            }
        }

        /// <summary>
        /// Drops numeric values that are zero or negative and keeps every other value trimmed.
        /// </summary>
        private string PostProcessNegativeAndZeroValues(FieldMapping fieldMapping, string currentFieldValue)
        {
            // Starts as null, so a number that is not positive gives null and the property is left
            // unchanged.
            string fieldValue = null;

            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.UseCaseBusiness2Module.PostProcessNegativeAndZeroValues,
                $"{fieldMapping} | {currentFieldValue}"))
            {
                var cleanFieldValue = currentFieldValue.Trim();

                // Only values that int.TryParse accepts count as numbers; "99999999999" overflows,
                // fails parsing and is kept as text.
                if (int.TryParse(cleanFieldValue, out var value))
                {
                    // A positive number keeps its original text including leading zeros: "007"
                    // parses to 7 and stays "007".
                    if (value > 0)
                    {
                        fieldValue = cleanFieldValue;
                    }
                    else
                    {
                        memberScope.RecordInformation(
                            "field-value was NEGATIVE or 0 (" + cleanFieldValue + ")");
                    }
                }
                else
                {
                    memberScope.RecordInformation("current field-value NOT a number = " + cleanFieldValue);
                    // A value that is not a number, such as "12abc", is returned trimmed but
                    // otherwise unchanged.
                    fieldValue = cleanFieldValue;
                }

                memberScope.SetScopeReturnValue("resulting value = " + fieldValue);
                return fieldValue;
            }
        }

        /// <summary>Ermittelt die Strategie anhand des Schlüssels</summary>
        /// <param name="key">Schlüssel, anhand welcher die Strategie ermittelt werden soll.</param>
        /// <param name="strategies">Strategien, welche Methoden beinhaltet, welche jeweils für einen Schlüssel gültig sind.</param>
        /// <returns>Strategie.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="strategies" /> is null.</exception>
        private Func<FieldMapping, OiDocument, string, string> GetStrategy<TKey>(TKey
            key, IReadOnlyDictionary<TKey, Func<FieldMapping, OiDocument, string, string>> strategies)
        {
            // Both a missing key and a key registered with a null delegate give null, which
            // callers treat as "no strategy".
            Func<FieldMapping, OiDocument, string, string> strategy = null;

            if (strategies == null)
                throw new ArgumentNullException(nameof(strategies), "NO strategies given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetStrategy, key.ToString()))
            {
                // ContainsKey is checked first so that an unknown key gives null instead of a
                // KeyNotFoundException.
                if (strategies.ContainsKey(key))
                    strategy = strategies[key];

                memberScope.SetScopeReturnValue(strategy != null ? "OK" : "<null>");
                return strategy;
            }
        }

        /// <summary>Aktualisiert Dokumenteneigenschaft um berechneten Wert.</summary>
        /// <param name="dmsDocument">Dokument, dessen Eigenschaft aktualisiert werden soll.</param>
        /// <param name="maskField">Name der Eigenschaft, welche aktualisiert werden soll.</param>
        /// <param name="fieldValue">Der zu setzende Wert.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="dmsDocument" /> is null or <paramref name="maskField" /> is null or empty.</exception>
        private void UpdateDocumentProperty(IDmsDocument dmsDocument, string maskField, string fieldValue)
        {
            // Writes a computed value into a named property of the DMS document.
            if (dmsDocument == null)
                throw new ArgumentNullException(nameof(dmsDocument), "NO DMS-document given!");
            if (string.IsNullOrEmpty(maskField))
                throw new ArgumentNullException(nameof(maskField), "NO mask-field-name given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.UpdateDocumentProperty, maskField + " => " + fieldValue))
            {
                // A null or empty value never overwrites an existing property value.
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    // A property missing in the document is only logged and not treated as an
                    // error, so the remaining mappings still run.
                    if (dmsDocument.Properties.Exists(maskField))
                    {
                        dmsDocument.Properties.SetPropertyValue(maskField, fieldValue);
                        memberScope.RecordInformation("value SET for " + maskField);
                    }
                    else
                    {
                        memberScope.RecordInformation("doc-property " + maskField + " does NOT EXIST!");
                    }
                }
            }
        }

        /// <summary>
        /// Shows the document metadata visualizer when the diagnostics setting asks for it; never
        /// throws for errors other than those IsSystemException flags.
        /// </summary>
        private void CheckForDocumentMetadataDiagnostics(OiDocument oiDocument)
        {
            // A missing settings service or document simply skips the diagnostics step.
            if (SettingsService != null && oiDocument != null)
            {
                try
                {
                    OiSettings appOptions = SettingsService.ReadOiSettings();
                    if (appOptions != null)
                    {
                        if (appOptions.DiagnosticsSettings.ShowDocumentMetadata)
                        {
                            // The visualizer is optional: if none is registered, nothing is shown.
                            // Missing names are replaced by the placeholder "<keine Angabe>",
                            // which is also always passed as the third argument.
                            var visualizer = DmsServiceProvider.GetService<IOiDocumentMetadataVisualizer>();
                            visualizer?.ShowDocumentMetadata(
                                oiDocument.ApplicationAdapter?.ApplicationName ?? "<keine Angabe>",
                                oiDocument.DocumentAdapter?.FullFileName ?? "<keine Angabe>", "<keine Angabe>");
                        }
                    }
                }
                catch (Exception e)
                {
                    if (e.IsSystemException())
                        throw;

                    // Errors are recorded under the ProcessFieldMappings operation code, which
                    // ties them to the mapping run that triggered them.
                    DmsRecorder.RecordError(Reasons.Information,
                        OpCodes.UseCaseBusiness2Module.ProcessFieldMappings, null, e);
                }
            }
        }

        /// <summary>
        /// Table of fixed document properties, filled on first access: NAME reads Name, FULLNAME
        /// reads FullFileName, PATH reads FullPath of the document adapter.
        /// </summary>
        private IReadOnlyDictionary<string, Func<IOfficeDocumentAdapter, string>> DocumentPropertyStrategies
        {
            get
            {
                if (_documentPropertyStrategies == null)
                {
                    this._documentPropertyStrategies = new Dictionary<string, Func<IOfficeDocumentAdapter, string>>()
                    {
                        [("Name").ToUpper(CultureInfo.CurrentCulture)] = (docAdapter) => docAdapter.Name,
                        [("Fullname").ToUpper(CultureInfo.CurrentCulture)] = (docAdapter) => docAdapter.FullFileName,
                        [("Path").ToUpper(CultureInfo.CurrentCulture)] = (docAdapter) => docAdapter.FullPath,
                    };
        }

                return _documentPropertyStrategies;
            }
        }

        /// <summary>Liefert den Wert des in der Feldzuordnung definierten Textwertes.</summary>
        /// <param name="fieldMapping">Die Definition einer konkreten Feldzuordnung, aus der der korrekte Wert ermittelt werden soll.</param>
        /// <param name="oiDocument">Das aktuelle Office-Dokument.</param>
        /// <param name="currentValue">aktueller Wert</param>
        /// <returns>Ermittelter (konstanter) Wert oder auch NULL wenn der Wert nicht ermittelt werden konnte.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="fieldMapping" /> or <paramref name="oiDocument" /> is null.</exception>
        private string GetConstFieldMappingValue(FieldMapping fieldMapping,
            OiDocument oiDocument, string currentValue)
        {
            // Returns the mapping's own source-field text as the value.
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetConstFieldMappingValue, fieldMapping.ToString()))
            {
                // The constant is trimmed unless it is null or empty, in which case it is returned
                // as it stands.
                var propertyValue = string.IsNullOrEmpty(fieldMapping.SourceField)
                    ? fieldMapping.SourceField
                    : fieldMapping.SourceField.Trim();

                memberScope.SetScopeReturnValue("result = '" + propertyValue + "'");
                return propertyValue;
            }
        }

        /// <summary>Liefert den Wert der Dokumenteneigenschaft.</summary>
        /// <param name="fieldMapping">Die Definition einer konkreten Feldzuordnung, aus der der Wert ermittelt werden soll.</param>
        /// <param name="oiDocument">Das aktuelle Office-Dokument.</param>
        /// <param name="currentValue">aktueller Wert</param>
        /// <returns>Ermittelte Document-Eigenschaft oder auch NULL wenn der Wert nicht ermittelt werden konnte.</returns>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="fieldMapping" /> or <paramref name="oiDocument" /> is null.</exception>
        private string GetPropertyFieldMappingValue(FieldMapping fieldMapping,
            OiDocument oiDocument, string currentValue)
        {
            // Reads an office document value: fixed properties first, native office properties
            // otherwise.
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetPropertyFieldMappingValue, fieldMapping.ToString()))
            {
                #region Fix document properties

                // [USAGE SAMPLE] Word --> Profile mapping ?
                // Source Field ~ Doc Properties: 
                // NAME         'Name'       | {{Document.Name}}
                // FULL NAME    'Fullname'   | {{Document.FullPath}}\{{Document.Name}} 
                // PATH         'Path'       | {{Document.FullPath}}
                var fieldValue = GetFixDocumentPropertyValue(fieldMapping, oiDocument.DocumentAdapter, out var processed);
                
                #endregion

                #region Native office doc-properties

                // Native properties are read only if no fixed property matched, so a source field
                // "Name" always reads the adapter's Name and never a native property with that
                // name.
                if (!processed)
                {
                    fieldValue = GetOfficeDocumentPropertyValue(fieldMapping, oiDocument.DocumentAdapter);
                }

                #endregion

                memberScope.SetScopeReturnValue("result = '" + fieldValue + "'");
                return fieldValue;
            }
        }

        /// <summary>
        /// Reads an application field through the document adapter.
        /// </summary>
        private string GetFieldFieldMappingValue(FieldMapping fieldMapping, OiDocument oiDocument,
            string currentValue)
        {
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            if (oiDocument.DocumentAdapter == null)
                throw new MemberAccessException("NO document-adapter given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetFieldFieldMappingValue, fieldMapping.ToString()))
            {
                // The processed flag is only logged; the adapter's value is returned whether or
                // not the field was found.
                var fieldValue = oiDocument.DocumentAdapter.GetField(fieldMapping.SourceField, out var processed);

                memberScope.SetScopeReturnValue(
                    $"processed = {processed} | fieldValue for {fieldMapping.SourceField} = {fieldValue}");
                return fieldValue;
            }
        }

        /// <summary>
        /// Resolves a source field that names one of the fixed adapter properties and sets
        /// fieldProcessed to tell the caller.
        /// </summary>
        private string GetFixDocumentPropertyValue(FieldMapping fieldMapping,
            IOfficeDocumentAdapter documentAdapter, out bool fieldProcessed)
        {
            string fieldValue = null;

            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (documentAdapter == null)
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");

            // The out value must be set before any return, so it starts false and becomes true
            // only once a getter has run.
            fieldProcessed = false;

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetFixDocumentPropertyValue, fieldMapping.ToString()))
            {
                Func<IOfficeDocumentAdapter, string> fixPropertyGetter = null;
                 
                // The whole source field must match a key after upper-casing, so "fullname"
                // matches FULLNAME, but a composite such as "Name + Path" matches nothing and
                // falls through to the native path.
                if (!string.IsNullOrEmpty(fieldMapping.SourceField))
                {
                    var propertyKey = fieldMapping.SourceField.ToUpper(CultureInfo.CurrentCulture);

                    if (DocumentPropertyStrategies.ContainsKey(propertyKey))
                    {
                        fixPropertyGetter = DocumentPropertyStrategies[propertyKey];
                        memberScope.RecordInformation("strategy FOUND for '" + propertyKey + "'");
                    }
                }

                if (fixPropertyGetter != null)
                {
                    // The value comes straight from the adapter member, even if it is null.
                    fieldValue = fixPropertyGetter(documentAdapter);
                    fieldProcessed = true;
                }
                else
                {
                    memberScope.RecordInformation("NO FixDocumentProperty-strategy FOUND for '" +
                                                  fieldMapping.SourceField + "'");
                }

                memberScope.SetScopeReturnValue(
                    $"field processed = {fieldProcessed} | result = {fieldValue}");
                return fieldValue;
            }
        }

        /// <summary>
        /// Builds a value from one or more '+'-joined native office properties and literal texts;
        /// returns an empty string when any part is missing or marked empty.
        /// </summary>
        private string GetOfficeDocumentPropertyValue(FieldMapping fieldMapping,
            IOfficeDocumentAdapter documentAdapter)
        {
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (documentAdapter == null)
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");
            if (string.IsNullOrEmpty(fieldMapping.SourceField))
                throw new MemberAccessException("NO source-field given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetOfficeDocumentPropertyValue,
                $"{fieldMapping} | Office-app = {documentAdapter.ApplicationAdapter.ApplicationName}"))
            {
                // Example: "Author + \" - \" + Title" with Author "A1" and Title "T" becomes "A1 -
                // T"; the quoted separator is resolved as literal text by
                // GetNativeOfficeDocumentProperty.
                var compositeProperties = fieldMapping.SourceField.Split('+').Select((propName) => propName.Trim()).ToArray();
                var strBuilder = new StringBuilder();
                foreach (var propertyName in compositeProperties)
                {
                    memberScope.RecordInformation("current property = " + propertyName);
                    // The last argument tells the resolver whether text has already been
                    // collected; only then may an unknown name become literal text, so a composite
                    // can never start with a literal.
                    var propertyValue = GetNativeOfficeDocumentProperty(propertyName, documentAdapter, (strBuilder.Length > 0));
                    memberScope.RecordInformation("current field-value = " + propertyValue);
                    if (!string.IsNullOrEmpty(propertyValue))
                    {
                        // The marker is compared case-insensitively; when it turns up, everything
                        // collected so far is dropped and the result is empty, so the property is
                        // not written.
                        if (string.Equals(propertyValue.ToUpper(), "#_KawEmptyValue_#".ToUpper()))
                        {
                            memberScope.RecordInformation(
                                "current field-value was '#_KawEmptyValue_#' --> NO CORRECT VALUE --> new value = ''");
                            strBuilder.Clear();
                            break;
                        }
                        strBuilder.Append(propertyValue);
                    }
                    else
                    {
                        // --> if one of the properties' value is empty/not-found I rather cancel everything, so the value of the dmsDoc-property ISN'T ALTERED AT ALL:
                        strBuilder.Clear();
                        break;
                    }
                }

                // An empty result reaches UpdateDocumentProperty and leaves the DMS property
                // unchanged.
                string fieldValue = strBuilder.ToString();
                memberScope.SetScopeReturnValue(fieldValue);
                return fieldValue;
            }
        }

        /// <summary>
        /// Resolves one part of a composite source field either as a native office property or as
        /// literal text.
        /// </summary>
        private string GetNativeOfficeDocumentProperty(string propertyName, IOfficeDocumentAdapter documentAdapter, bool hasAlreadyText)
        {
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException(nameof(propertyName), "NO property-name given!");
            if (documentAdapter == null)
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetNativeOfficeDocumentProperty, "input = '" + propertyName + "'"))
            {
                // The adapter reports through processed whether it knew the property; an unknown
                // name may still become literal text below.
                var fieldValue = documentAdapter.GetProperty(propertyName, out var processed);
                // An unknown property following existing text is taken as literal text
                if ((!processed && !SourceFieldLookup.ContainsKey(propertyName.ToUpper(CultureInfo.CurrentCulture))) && (hasAlreadyText))
                {
                    // A name registered as an office property in any mapping's lookup never
                    // becomes literal text; for a literal, only the double quotes are removed, so
                    // "\" - \"" yields " - " with its spaces kept.
                    propertyName = propertyName.Replace("\"", "");
                    fieldValue = propertyName;
                    memberScope.RecordInformation("field-value SET TO propertyName '" + propertyName + "'");
                }
            
                memberScope.SetScopeReturnValue(
                    $"processed = {processed} | fieldValue for {propertyName} = {fieldValue}");
                return fieldValue;
            }
        }

        #region BUSINESS-CONVERTER STRATEGIES

        /// <summary>
        /// Maps input codes to date values: "50" gives the current month, "-1" the previous year
        /// and "-5" the current year.
        /// </summary>
        private IReadOnlyDictionary<string, Func<string>> BusinessConverterStrategies
        {
            get
            {
                if (this._businessConverterStrategies == null)
                {
                    this._businessConverterStrategies = new Dictionary<string, Func<string>>()
                    {
                        ["50"] = GetCurrentMonth,
                        ["-1"] = GetLastYear,
                        ["-5"] = GetCurrentYear,
                    };
                }

                return this._businessConverterStrategies;
            }
        }

        /// <summary>
        /// Converts a VM or VJ input code into the matching date value; any other input is returned
        /// trimmed.
        /// </summary>
        private string GetValueForVmVj(FieldMapping fieldMapping, OiDocument oiDocument,
            string currentValue)
        {
            if (fieldMapping == null)
                throw new ArgumentNullException(nameof(fieldMapping), "NO field-mapping given!");
            if (oiDocument == null)
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");

            using (var memberScope = DmsRecorder.RecordScope(Reasons.Information,
                OpCodes.UseCaseBusiness2Module.GetValueForVmVj, fieldMapping.ToString()))
            {
                // The input is trimmed before the lookup, so " -1 " is found as "-1".
                var fieldValue = string.IsNullOrEmpty(currentValue) ? currentValue : currentValue.Trim();
                memberScope.RecordInformation("input-value = '" + fieldValue + "'");

                // Keys are compared exactly; an input such as "7" has no converter and is kept as
                // it is.
                if (fieldValue != null && this.BusinessConverterStrategies.ContainsKey(fieldValue))
                {
                    memberScope.RecordInformation("business-converter FOUND for '" + fieldValue + "'");
                    fieldValue = this.BusinessConverterStrategies[fieldValue]();
                }
                else
                {
                    memberScope.RecordInformation("NO business-converter FOUND for '" + fieldValue + "'");
                }

                memberScope.SetScopeReturnValue("final-result = '" + fieldValue + "'");
                return fieldValue;
            }
        }

        /// <summary>Liefert den aktuellen Monat.</summary>
        /// <returns>Liefert den aktuellen Monat.</returns>
        private string GetCurrentMonth()
        {
            // The month comes from local time without padding, so March gives "3".
            return DateTime.Now.Month.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>Liefert das letzte Kalenderjahr.</summary>
        /// <returns>Liefert das letzte Kalenderjahr.</returns>
        private string GetLastYear()
        {
            // Local year minus one, formatted with the current culture.
            return (DateTime.Now.Year - 1).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>Liefert das aktuelle Kalenderjahr.</summary>
        /// <returns>Liefert das aktuelle Kalenderjahr.</returns>
        private string GetCurrentYear()
        {
            // Local current year, formatted with the current culture.
            return DateTime.Now.Year.ToString(CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
