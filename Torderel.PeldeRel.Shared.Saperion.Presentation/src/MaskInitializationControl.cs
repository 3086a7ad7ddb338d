/*
 * Turns an entry form handed in as a raw object into a set of field-initialisation services and
 * runs them against that form. Execute converts the object to an IMask, and GetNecessaryActions
 * calls the Prepare*Context lookups. Those lookups read form fields, query the data model by
 * number, name or rubrum, and write any identifier they find back into the form. Each resulting
 * field name is then paired with a lazily resolved IMaskSemanticBase service.
 * ExecuteServicesByContext calls every service with its field name and the same form, so the
 * services see the values the lookups wrote. Between calls, nothing is kept except the cached
 * service references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;
using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Holds no per-form state; every call works only on the form passed to Execute.
    /// </summary>
    [DmsService(typeof(IMaskInitializationControl))]
    public class MaskInitializationControl : MaskBaseService, IMaskInitializationControl
    {
        #region members

        /// <summary>
        /// Backing fields for the lazy properties below. Each stays null until its property is
        /// first read. If resolution returns null, the field stays null and the next read resolves
        /// the service again.
        /// </summary>
        private IMaskSemanticBase _maskSemanticClient;
        private IMaskSemanticBase _maskSemanticOrder;
        private IMaskSemanticBase _maskSemanticLawfile;
        private IMaskSemanticBase _maskSemanticCompanyStructure;

        private IMaskSemanticBase _maskSemanticExtendedTopic;
        private IMaskSemanticBase _maskSemanticArea;
        private IMaskSemanticBase _maskSemanticFolder;
        private IMaskSemanticBase _maskSemanticRegister;

        private IMaskSemanticBase _maskSemanticFormatRule;

        #endregion

        #region methods

        /// <summary>
        /// Does nothing when the object is null, cannot be converted to an IMask, or yields no
        /// actions. Otherwise each collected service runs once against the converted form.
        /// </summary>
        public void Execute(object saperionMask)
        {
            if (saperionMask != null)
            {
                // The conversion targets the low-level Mask type, and every later read and write
                // goes through the returned IMask rather than the raw object.
                var myMask = ToNative<IMask>(typeof(LowLevel.Api.Mask), saperionMask);
                if (myMask != null)
                {
                    var actions = GetNecessaryActions(myMask);
                    if (actions.Count > 0)
                    {
                        ExecuteServicesByContext(actions, myMask);
                    }
                }
            }
        }

        /// <summary>
        /// The context container is ignored; everything this control needs is read from the form
        /// itself.
        /// </summary>
        public void SetContextContainer(IContextContainer contextContainer)
        {
            //do nothing here
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Resolves the client service by its key on first use and caches it. The other service
        /// properties below follow the same pattern with their own keys.
        /// </summary>
        private IMaskSemanticBase MaskSemanticClient
        {
            get
            {
                return _maskSemanticClient ??
                       (_maskSemanticClient = DmsServiceProvider.GetService<IMaskSemanticBase>("Client_MaskSemantic"));
            }
        }

        private IMaskSemanticBase MaskSemanticOrder
        {
            get
            {
                return _maskSemanticOrder ??
                       (_maskSemanticOrder = DmsServiceProvider.GetService<IMaskSemanticBase>("Order_MaskSemantic"));
            }
        }

        /// <summary>
        /// These services serve as dictionary keys, so repeated reads must return the same
        /// instance; once resolution succeeds, the cached field ensures that.
        /// </summary>
        private IMaskSemanticBase MaskSemanticLawfile
        {
            get
            {
                return _maskSemanticLawfile ??
                       (_maskSemanticLawfile = DmsServiceProvider.GetService<IMaskSemanticBase>("Lawfile_MaskSemantic"));
            }
        }

        private IMaskSemanticBase MaskSemanticCompanyStructure
        {
            get
            {
                return _maskSemanticCompanyStructure ??
                       (_maskSemanticCompanyStructure = DmsServiceProvider.GetService<IMaskSemanticBase>("CompanyStructure_MaskSemantic"));
            }
        }

        private IMaskSemanticBase MaskSemanticExtendedTopic {
            get
            {
                return _maskSemanticExtendedTopic ??
                       (_maskSemanticExtendedTopic = DmsServiceProvider.GetService<IMaskSemanticBase>("ExtendedTopic_MaskSemantic"));
            }
        }

        private IMaskSemanticBase MaskSemanticArea
        {
            get
            {
                return _maskSemanticArea ??
                       (_maskSemanticArea = DmsServiceProvider.GetService<IMaskSemanticBase>("Area_MaskSemantic"));
            }
        }

        private IMaskSemanticBase MaskSemanticFolder
        {
            get
            {
                return _maskSemanticFolder ??
                       (_maskSemanticFolder = DmsServiceProvider.GetService<IMaskSemanticBase>("Folder_MaskSemantic"));
            }
        }

        private IMaskSemanticBase MaskSemanticRegister
        {
            get
            {
                return _maskSemanticRegister ??
                       (_maskSemanticRegister = DmsServiceProvider.GetService<IMaskSemanticBase>("Register_MaskSemantic"));
            }
        }

        private IMaskSemanticBase MaskSemanticFormatRule
        {
            get
            {
                return _maskSemanticFormatRule ??
                       (_maskSemanticFormatRule = DmsServiceProvider.GetService<IMaskSemanticBase>("FormatRule_MaskSemantic"));
            }
        }

        /// <summary>
        /// Builds the service-to-field map in two groups. In the first, the case-file, order and
        /// client branches are chained with else, so at most one of the three sets is added. In the
        /// second, the extended-topic, register, folder and area checks are separate ifs, and all
        /// of them can add entries in one call. Each value is the name of the form field the
        /// service should start from, or an empty string. A null form yields an empty map, which
        /// Execute then skips.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> GetNecessaryActions(IMask nativeMask)
        {
            // dictionary contains all necessary initializations
            IDictionary<IMaskSemanticBase, string> strategies = new Dictionary<IMaskSemanticBase, string>();

            // first, prepare the relevant context
            if (nativeMask != null)
            {
                // All three lookups run before any branch is chosen, so each can write into the
                // form even when a higher-priority context wins. For example, a client found by
                // number still gets Client.Id written when a case-file number is present.
                string lawfileContext = PrepareLawFileContext(nativeMask);
                string orderContext = PrepareOrderContext(nativeMask);
                string clientContext = PrepareClientContext(nativeMask);

                // now process all possible initialisation on a prioritised level

                // the top priority is the case file
                if (!string.IsNullOrEmpty(lawfileContext))
                {
                    // the law file is considered to be the highest priority context due to the 1:1 relation to the order
                    strategies.SafeAdd(MaskSemanticLawfile, lawfileContext);
                    // With a case-file context, the client, order and company services get fixed
                    // identifier field names instead of their own prepared contexts.
                    strategies.SafeAdd(MaskSemanticClient, MaskConstants.FieldNames.Client.Id);
                    strategies.SafeAdd(MaskSemanticOrder, MaskConstants.FieldNames.Order.Id);
                    strategies.SafeAdd(MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id);
                }
                // next priority is the order
                else if (!string.IsNullOrEmpty(orderContext))
                {
                    // The order service gets the order context, while the case-file service is
                    // pointed at the case-file number field even though no case-file context was
                    // found.
                    strategies.SafeAdd(MaskSemanticOrder, orderContext);
                    strategies.SafeAdd(MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id);
                    strategies.SafeAdd(MaskSemanticLawfile, MaskConstants.FieldNames.LawFile.Number);
                    strategies.SafeAdd(MaskSemanticClient, MaskConstants.FieldNames.Client.Id);
                }
                // last and least priority is the client
                else if (!string.IsNullOrEmpty(clientContext))
                {
                    // In the client branch, the case-file and order services are still added, but
                    // with an empty field name instead of being left out.
                    strategies.SafeAdd(MaskSemanticLawfile, string.Empty);
                    strategies.SafeAdd(MaskSemanticOrder, string.Empty);
                    strategies.SafeAdd(MaskSemanticClient, clientContext);
                    strategies.SafeAdd(MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id);
                }

                // A filled extended-topic name adds the topic service and also the area, folder
                // and register services, before the filing-system contexts are checked. The same
                // three services can therefore be added again below, and SafeAdd decides which of
                // the two values remains.
                if (!string.IsNullOrEmpty(GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Name, nativeMask)))
                {
                    strategies.SafeAdd(MaskSemanticExtendedTopic, MaskConstants.FieldNames.ExtendedTopic.Name);
                    strategies.SafeAdd(MaskSemanticArea, MaskConstants.FieldNames.FilingSystem.Area.Id);
                    strategies.SafeAdd(MaskSemanticFolder, MaskConstants.FieldNames.FilingSystem.Folder.Id);
                    strategies.SafeAdd(MaskSemanticRegister, MaskConstants.FieldNames.FilingSystem.Register.Id);
                }

                // Like the first three lookups, these all run and may write identifiers into the
                // form before any of their results is used.
                var registerContext = PrepareRegisterContext(nativeMask);
                var folderContext = PrepareFolderContext(nativeMask);
                var areaContext = PrepareAreaContext(nativeMask);

                // These checks are not chained with else, so several can fire. Example: a register
                // is found and an area identifier is already filled. The register block adds
                // Register=registerContext, Folder=Folder.Id and Area=Area.Id. The area block then
                // tries Area=Area.Id, Folder=empty and Register=empty for the same keys.
                if (!string.IsNullOrEmpty(registerContext))
                {
                    strategies.SafeAdd(MaskSemanticRegister, registerContext);
                    strategies.SafeAdd(MaskSemanticFolder, MaskConstants.FieldNames.FilingSystem.Folder.Id);
                    strategies.SafeAdd(MaskSemanticArea, MaskConstants.FieldNames.FilingSystem.Area.Id);
                }
                // A folder context passes the register service an empty field name and points the
                // area service at the area identifier field.
                if (!string.IsNullOrEmpty(folderContext))
                {
                    strategies.SafeAdd(MaskSemanticFolder, folderContext);
                    strategies.SafeAdd(MaskSemanticArea, MaskConstants.FieldNames.FilingSystem.Area.Id);
                    strategies.SafeAdd(MaskSemanticRegister, string.Empty);
                }
                // An area context passes empty field names to both the folder and the register
                // services.
                if (!string.IsNullOrEmpty(areaContext))
                {
                    strategies.SafeAdd(MaskSemanticArea, areaContext);
                    strategies.SafeAdd(MaskSemanticFolder, string.Empty);
                    strategies.SafeAdd(MaskSemanticRegister, string.Empty);
                }

                // The format-rule service is added last, after all filing-system entries, and only
                // when the extended-topic name is filled.
                if (!string.IsNullOrEmpty(GetSafeFieldValue(MaskConstants.FieldNames.ExtendedTopic.Name, nativeMask)))
                {
                    strategies.SafeAdd(MaskSemanticFormatRule, MaskConstants.FieldNames.ExtendedTopic.Name);
                }
            }
            // Returned even when empty; the caller checks Count before running anything.
            return strategies;
        }

        /// <summary>
        /// If the area identifier field is already filled, returns its name without a lookup.
        /// Otherwise, matches the area description from the form against the data model, writes the
        /// found numeric identifier as a string into the identifier field, and returns that field's
        /// name. Returns an empty string when the description is empty, a service is unavailable,
        /// nothing matches, or the identifier is not positive.
        /// </summary>
        private string PrepareAreaContext(IMask nativeMask)
        {
            if (!string.IsNullOrEmpty(
                GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask)))
            {
                return MaskConstants.FieldNames.FilingSystem.Area.Id;
            }

            var areaName = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask);
            if (!string.IsNullOrEmpty(areaName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IArea>();
                    if (dataModelAccess != null)
                    {
                        // Only records with SysIndexState below 65000 are considered, and when
                        // several areas share a description, the first one returned wins.
                        var foundArea = dataModelAccess.Read(a => a.Description == areaName && a.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst).FirstOrDefault();
                        if (foundArea != null && foundArea.Identifier > 0)
                        {
                            SetFieldByName(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask,
                                Convert.ToString(foundArea.Identifier));
                            return MaskConstants.FieldNames.FilingSystem.Area.Id;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Follows the same flow as the area lookup, except that the Folder.Description form value
        /// is compared with the folder's Name property.
        /// </summary>
        private string PrepareFolderContext(IMask nativeMask)
        {
            if (!string.IsNullOrEmpty(
                GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask)))
            {
                return MaskConstants.FieldNames.FilingSystem.Folder.Id;
            }

            var folderName = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask);
            if (!string.IsNullOrEmpty(folderName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IFolder>();
                    if (dataModelAccess != null)
                    {
                        // Same filter and first-match rule as the area query.
                        var foundFolder = dataModelAccess.Read(f => f.Name == folderName && f.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst).FirstOrDefault();
                        if (foundFolder != null && foundFolder.Identifier > 0)
                        {
                            SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask,
                                Convert.ToString(foundFolder.Identifier));
                            return MaskConstants.FieldNames.FilingSystem.Folder.Id;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Follows the same flow again for registers: the Register.Description form value is
        /// compared with the register's Name, and a positive identifier is written into
        /// Register.Id.
        /// </summary>
        private string PrepareRegisterContext(IMask nativeMask)
        {
            if (!string.IsNullOrEmpty(
                GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask)))
            {
                return MaskConstants.FieldNames.FilingSystem.Register.Id;
            }

            var registerName = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask);
            if (!string.IsNullOrEmpty(registerName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IRegister>();
                    if (dataModelAccess != null)
                    {
                        var foundRegister = dataModelAccess.Read(r => r.Name == registerName && r.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst).FirstOrDefault();
                        if (foundRegister != null && foundRegister.Identifier > 0)
                        {
                            SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask,
                                Convert.ToString(foundRegister.Identifier));
                            return MaskConstants.FieldNames.FilingSystem.Register.Id;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks four sources in order: a filled Client.Id, a filled temporary client id, a lookup
        /// by number, then a lookup by name. The returned name tells which field produced the
        /// context, not where the identifier was stored. A number match writes Client.Id but
        /// returns Client.Number, while a name match writes the temporary client id field and
        /// returns Client.Name.
        /// </summary>
        private string PrepareClientContext(IMask nativeMask)
        {
            if (!string.IsNullOrEmpty(
                GetSafeFieldValue(MaskConstants.FieldNames.Client.Id, nativeMask)))
            {
                return MaskConstants.FieldNames.Client.Id;
            }
            if (!string.IsNullOrEmpty(
                GetSafeFieldValue(MaskConstants.TemporaryFieldNames.ClientId, nativeMask)))
            {
                return MaskConstants.TemporaryFieldNames.ClientId;
            }

            var clientNumber = GetSafeFieldValue(MaskConstants.FieldNames.Client.Number, nativeMask);
            if (!string.IsNullOrEmpty(clientNumber))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IClient>();
                    if (dataModelAccess != null)
                    {
                        var foundClient = dataModelAccess.Read(c => c.Number == clientNumber && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst).FirstOrDefault();
                        // Client identifiers are strings, so a match counts only when its
                        // Identifier is non-empty, not when it is positive.
                        if (foundClient != null && !string.IsNullOrEmpty(foundClient.Identifier))
                        {
                            SetFieldByName(MaskConstants.FieldNames.Client.Id, nativeMask, foundClient.Identifier);
                            return MaskConstants.FieldNames.Client.Number;
                        }
                    }
                }
            }
            // Reached when the number is empty or the number lookup found nothing, so the name
            // acts as the fallback.
            var clientName = GetSafeFieldValue(MaskConstants.FieldNames.Client.Name, nativeMask);

            if (!string.IsNullOrEmpty(clientName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IClient>();
                    if (dataModelAccess != null)
                    {
                        var foundClient = dataModelAccess.Read(c => c.Name == clientName && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst).FirstOrDefault();
                        if (foundClient != null && !string.IsNullOrEmpty(foundClient.Identifier))
                        {
                            SetFieldByName(MaskConstants.TemporaryFieldNames.ClientId, nativeMask,
                                foundClient.Identifier);
                            return MaskConstants.FieldNames.Client.Name;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A filled order id or temporary order id ends the check at once. Otherwise the order is
        /// looked up by name, its YearNumber is stored in the temporary order id field, and
        /// Order.Name is returned.
        /// </summary>
        private string PrepareOrderContext(IMask nativeMask)
        {
            if (!string.IsNullOrEmpty(GetSafeFieldValue(MaskConstants.FieldNames.Order.Id, nativeMask)))
            {
                return MaskConstants.FieldNames.Order.Id;
            }
            if (!string.IsNullOrEmpty(GetSafeFieldValue(MaskConstants.TemporaryFieldNames.OrderId, nativeMask)))
            {
                return MaskConstants.TemporaryFieldNames.OrderId;
            }

            var orderName = GetSafeFieldValue(MaskConstants.FieldNames.Order.Name, nativeMask);
            if (!string.IsNullOrEmpty(orderName))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<IOrder>();
                    if (dataModelAccess != null)
                    {
                        var foundOrder = dataModelAccess.Read(o => o.Name == orderName && o.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst).FirstOrDefault();
                        // An order without a YearNumber is treated as not found, and nothing is
                        // written.
                        if (foundOrder != null && !string.IsNullOrEmpty(foundOrder.YearNumber))
                        {
                            SetFieldByName(MaskConstants.TemporaryFieldNames.OrderId, nativeMask,
                                foundOrder.YearNumber);
                            return MaskConstants.FieldNames.Order.Name;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same short-circuit order: case-file number, then temporary number, then a
        /// lookup by rubrum. The lookup stores the found reference number in the temporary field
        /// and returns the rubrum field name.
        /// </summary>
        private string PrepareLawFileContext(IMask nativeMask)
        {
            if (!string.IsNullOrEmpty(GetSafeFieldValue(MaskConstants.FieldNames.LawFile.Number, nativeMask)))
            {
                return MaskConstants.FieldNames.LawFile.Number;
            }
            if (!string.IsNullOrEmpty(GetSafeFieldValue(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask)))
            {
                return MaskConstants.TemporaryFieldNames.LawfileNumber;
            }

            var lawfileRubrum = GetSafeFieldValue(MaskConstants.FieldNames.LawFile.Rumbrum, nativeMask);
            if (!string.IsNullOrEmpty(lawfileRubrum))
            {
                var dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();
                if (dataModelAccessService != null)
                {
                    var dataModelAccess = dataModelAccessService.AsDataModelAccess<ICaseFile>();
                    if (dataModelAccess != null)
                    {
                        // Matches on the nested CaseFileReference.Rubrum, with the same
                        // SysIndexState filter and first-match rule as the other lookups.
                        var foundLawfile = dataModelAccess.Read(c => c.CaseFileReference.Rubrum == lawfileRubrum && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst).FirstOrDefault();
                        if (foundLawfile != null && !string.IsNullOrEmpty(foundLawfile.CaseFileReference.Number))
                        {
                            SetFieldByName(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask,
                                foundLawfile.CaseFileReference.Number);
                            return MaskConstants.FieldNames.LawFile.Rumbrum;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs each service once with its field name and the form, in the map's enumeration order.
        /// Nothing here catches exceptions, so a service that throws stops all the services after
        /// it.
        /// </summary>
        private void ExecuteServicesByContext(IEnumerable<KeyValuePair<IMaskSemanticBase, string>> contextStrategies,
                                              IMask nativeMask)
        {
            foreach (var strategy in contextStrategies)
            {
                strategy.Key.Execute(strategy.Value, nativeMask);
            }
        }

        #endregion
    }
}
