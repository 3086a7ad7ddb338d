/*
 * Wraps the case file data layer so callers see only business errors. Reads, inserts, updates and
 * saves go through a typed data model access object; the refresh methods for duplicated client,
 * company, structure and order data and the XML save go through a data consistency manager. Both
 * collaborators are fetched from the work item's service collection on first use and then cached
 * in fields, so constructing the service resolves nothing. Each data call sits in its own try
 * block that rethrows data access failures as DmsBusinessException with the original as inner
 * exception, and the refresh methods also run inside a recorder scope.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// Bietet Dienste als Fassade für die Datenzugriff-Ebene für Akten an.
    /// </summary>
    [Service(typeof(ICaseFilePersistenceService))]
    public sealed class CaseFilePersistenceService : ICaseFilePersistenceService
    {
        #region Member

        /// <summary>
        /// The only constructor input; every dependency below is resolved from its Services
        /// collection when first needed, so that collection must hold them by the time the first
        /// method is called.
        /// </summary>
        private readonly WorkItem _workItem;

        // Services
        private IDmsDataModelAccessService _dataModelAccessService;

        // Data access stuff
        private Torderel.PeldeRel.Shared.Interfaces.Services.Data.IDmsDataModelAccess<ICaseFile> _caseFileDataModelAccess;
        /// <summary>
        /// Target of every refresh method and of the XML save; the plain read and write methods
        /// never touch it.
        /// </summary>
        private ICaseFileDataConsistencyManager _caseFileDataConsistencyManager;
        #endregion

        #region Constructor

        /// <summary>
        /// Initialisiert eine Instanz der <see cref="CaseFilePersistenceService"/>-Klasse.
        /// </summary>
        /// <param name="workItem">Das WorkItem.</param>
        public CaseFilePersistenceService([ServiceDependency]WorkItem workItem)
        {
            // Only the work item is kept here, so the service can be created before the services
            // it depends on are registered.
            _workItem = workItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Resolves the data model access service on first read and keeps it; the ?? assignment
        /// only stores a non-null result, so a null from Get is asked for again on the next read.
        /// </summary>
        private IDmsDataModelAccessService DataModelAccessService
        {
            get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>()); }
        }

        /// <summary>
        /// Resolved the same lazy way as DataModelAccessService and kept for the lifetime of this
        /// instance.
        /// </summary>
        private ICaseFileDataConsistencyManager CaseFileDataConsistencyManager
        {
            get { return _caseFileDataConsistencyManager ?? (_caseFileDataConsistencyManager = _workItem.Services.Get<ICaseFileDataConsistencyManager>()); }
        }

        /// <summary>
        /// Built from DataModelAccessService on first use, so reading this property may trigger
        /// both lookups; later reads return the cached typed accessor.
        /// </summary>
        private Torderel.PeldeRel.Shared.Interfaces.Services.Data.IDmsDataModelAccess<ICaseFile> CaseFileDataModelAccess
        {
            get { return _caseFileDataModelAccess ?? (_caseFileDataModelAccess = DataModelAccessService.AsDataModelAccess<ICaseFile>()); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Liest alle vorhandenen Akten ein.
        /// </summary>
        /// <returns>
        /// Die gefundenen Akten als IEnumerable.
        /// </returns>
        public IEnumerable<ICaseFile> GetCaseFilees()
        {
            try
            {
                // Returns whatever Read yields without copying it into a list.
                return CaseFileDataModelAccess.Read();
            }
            catch (InvalidOperationException ex)
            {
                // Both exception types are wrapped with the same message; any other exception type
                // passes through unchanged.
                throw new DmsBusinessException("Error while reading all caseFilees.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading all caseFilees.", ex);
            }
        }

        /// <summary>
        /// Liest die gefundene Akte als Einzelobjekt ein.
        /// </summary>
        /// <param name="filterExpression">Der Ausdruck.</param>
        /// <returns>Die gefundene Akte.</returns>
        public ICaseFile GetCaseFile(Expression<Func<ICaseFile, bool>> filterExpression)
        {
            try
            {
                // The caller's filter is passed together with a second predicate, so only rows
                // whose SysIndexState is below the integer value of DmsSysIndexStateJobFirst are
                // considered.
                return CaseFileDataModelAccess.ReadSingle(filterExpression, x => x.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading single case file.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading single case file.", ex);
            }
        }

        /// <summary>
        /// Liest die gefundene Akte mit der angegebenen GUID als Einzelobjekt ein.
        /// </summary>
        /// <param name="guid">Die GUID.</param>
        /// <returns>Das gefundene Objekt.</returns>
        public ICaseFile GetCaseFileByGuid(Guid guid)
        {
            // Stays null only if ReadSingle returns null; the catch blocks rethrow and never reach
            // the return.
            ICaseFile result = null;

            try
            {
                // The Guid is compared as text from ToString, which gives 32 lowercase hex digits
                // grouped 8-4-4-4-12, so a stored value matches only in exactly that form; the
                // SysIndexState bound is the same one GetCaseFile applies.
                result = CaseFileDataModelAccess.ReadSingle(c => c.Guid == guid.ToString() && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                // The Guid is appended to the message so the failing lookup can be identified in
                // logs.
                throw new DmsBusinessException("Error while reading caseFile by guid : " + guid, ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading caseFile by : " + guid, ex);
            }
            return result;
        }

        /// <summary>
        /// Liest die gefundene Akte mit der angegebenen Nummer als Einzelobjekt ein.
        /// </summary>
        /// <param name="number">Die Aktennummer als String.</param>
        /// <returns>Das gefundene Objekt.</returns>
        public ICaseFile GetCaseFileByNumber(string number)
        {
            // A null number is rejected before the query is built; an empty string is still passed
            // on to the query.
            Guard.ArgumentNotNull(number, "number");
            ICaseFile result = null;

            try
            {
                // Matches on the nested CaseFileReference.Number with the same SysIndexState bound
                // as the other single reads.
                result = CaseFileDataModelAccess.ReadSingle(c => c.CaseFileReference.Number == number && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException ex)
            {
                throw new DmsBusinessException("Error while reading caseFile by number.", ex);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while reading caseFile by number.", ex);
            }
            return result;
        }

        /// <summary>
        /// Fügt eine Akte in den Datenbestand ein.
        /// </summary>
        /// <param name="caseFile">Die einzufügende Akte.</param>
        /// <returns>Eingefügte Akte.</returns>
        public ICaseFile InsertCaseFile(ICaseFile caseFile)
        {
            try
            {
                // Only DmsDataAccessException is wrapped on writes; an InvalidOperationException
                // here reaches the caller unchanged, unlike in the read methods.
                CaseFileDataModelAccess.Insert(caseFile);
                // Returns the same instance it was given, not a re-read copy.
                return caseFile;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while inserting a caseFile.", ex);
            }
        }

        /// <summary>
        /// Aktualisiert eine Akte in den Datenbestand ein.
        /// </summary>
        /// <param name="caseFile">Die zu aktualisierende Akte.</param>
        public void UpdateCaseFile(ICaseFile caseFile)
        {
            try
            {
                // No return value; the caller keeps using its own instance after the update.
                CaseFileDataModelAccess.Update(caseFile);
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while updating a caseFile.", ex);
            }
        }

        /// <summary>
        /// Speichert eine Akte in den Datenbestand ein.
        /// </summary>
        /// <param name="caseFile">Die zu speichernde Akte.</param>
        public ICaseFile SaveCaseFile(ICaseFile caseFile)
        {
            try
            {
                // Save is a separate call from Insert and Update on the same accessor; which of
                // the two it performs is decided there.
                CaseFileDataModelAccess.Save(caseFile);
                // As in InsertCaseFile, the argument itself is returned.
                return caseFile;
            }
            catch (DmsDataAccessException ex)
            {
                throw new DmsBusinessException("Error while saving a caseFile.", ex);
            }
        }

        #region Datenkonsistenz

        /// <summary>
        /// Aktualisiert die redundanten Akteninformationen hinsichtlich Mandant und Strukturknoten in allen Strukturknoten von Dokumenten
        /// und Akten eines Mandanten.
        /// </summary>
        /// <param name="company">Der Mandant, für den die Daten aktualisiert werden sollen.</param>
        public void RefreshRedundantRelationCompanyAndStructures(ICompany company)
        {
            // The recorder scope is opened before the guard, so an early return or an exception
            // still closes it through the using block.
            using (DmsRecorder.RecordScope(
                Reasons.Functional | Reasons.Technical,
                OpCodes.CaseFilePersistenceServiceModule.RefreshRedundantRelationCompanyAndStructures))
            {
                // A missing company or an identifier of zero or below, for example 0 or -1, ends
                // the call silently without touching any data and without an error.
                if (company == null || company.Identifier <= 0)
                {
                    return;
                }

                try
                {
                    // Only the numeric identifier is handed on; the rest of the company object is
                    // not used.
                    CaseFileDataConsistencyManager.RefreshRedundantRelationCompanyAndStructures(company.Identifier);
                }
                catch (DmsDataAccessException ex)
                {
                    throw new DmsBusinessException(
                        "Error while refreshing redundant case file data - company and structures - companyId: "
                        + company.Identifier, ex);
                }
            }
        }

        /// <summary>
        /// Aktualisiert die redundanten Akteninformationen hinsichtlich Mandant und Strukturknoten in allen Strukturknoten von Akten.
        /// </summary>
        public void RefreshRedundantRelationCompaniesAndStructures()
        {
            using (DmsRecorder.RecordScope(
                Reasons.Functional | Reasons.Technical,
                OpCodes.CaseFilePersistenceServiceModule.RefreshRedundantRelationCompaniesAndStructures))
            {
                try
                {
                    // Covers every company at once, so there is no argument to check.
                    CaseFileDataConsistencyManager.RefreshRedundantRelationCompaniesAndStructures();
                }
                catch (DmsDataAccessException ex)
                {
                    throw new DmsBusinessException("Error while refreshing redundant case file data - company and structures.", ex);
                }
            }
        }

        /// <summary>
        /// Aktualisiert die redundanten Akteninformationen hinsichtlich Mandantennummer in allen Akten eines Mandanten.
        /// </summary>
        /// <param name="client">Der Mandant, für den die Daten aktualisiert werden sollen.</param>
        public void RefreshRedundantRelationClient(IClient client)
        {
            using (DmsRecorder.RecordScope(
                Reasons.Functional | Reasons.Technical,
                OpCodes.CaseFilePersistenceServiceModule.RefreshRedundantRelationClient))
            {
                // A null client, or an identifier that is empty or only whitespace such as "  ",
                // returns without work; the identifier here is a string, unlike the company's
                // number.
                if (client == null || string.IsNullOrWhiteSpace(client.Identifier))
                {
                    return;
                }

                try
                {
                    // The client identifier string is passed unchanged, including any surrounding
                    // spaces it may contain.
                    CaseFileDataConsistencyManager.RefreshRedundantRelationClient(client.Identifier);
                }
                catch (DmsDataAccessException ex)
                {
                    throw new DmsBusinessException("Error while refreshing redundant case file data - clientId: " + client.Identifier, ex);
                }
            }
        }

        /// <summary>
        /// Aktualisiert die redundanten Akteninformationen hinsichtlich Mandantennummer in allen Akten
        /// </summary>
        public void RefreshRedundantRelationClients()
        {
            using (DmsRecorder.RecordScope(
                Reasons.Functional | Reasons.Technical,
                OpCodes.CaseFilePersistenceServiceModule.RefreshRedundantRelationClients))
            {
                try
                {
                    // Covers every client at once, so there is no argument to check.
                    CaseFileDataConsistencyManager.RefreshRedundantRelationClients();
                }
                catch (DmsDataAccessException ex)
                {
                    throw new DmsBusinessException("Error while refreshing redundant case file data - clients.", ex);
                }
            }
        }

        /// <summary>
        /// Aktualisiert die redundanten Akteninformationen hinsichtlich eines Auftrages in eine Akte.
        /// </summary>
        /// <param name="order">Der zum Updaten verwendete Auftrag.</param>
        public void RefreshRedundantRelationOrderForOder(IOrder order)
        {
            using (DmsRecorder.RecordScope(
                Reasons.Functional | Reasons.Technical,
                OpCodes.CaseFilePersistenceServiceModule.RefreshRedundantRelationOrderForOrder))
            {
                // The order is keyed by its YearNumber; a null order or a blank YearNumber skips
                // the refresh.
                if (order == null || string.IsNullOrWhiteSpace(order.YearNumber))
                {
                    return;
                }

                try
                {
                    // Only the YearNumber leaves this method; the consistency manager looks up the
                    // affected case files from it.
                    CaseFileDataConsistencyManager.RefreshRedundantRelationOrderForYearNumber(order.YearNumber);
                }
                catch (DmsDataAccessException ex)
                {
                    throw new DmsBusinessException("Error while refreshing redundant case file data - order: " + order.YearNumber, ex);
                }
            }
        }

        /// <summary>
        /// Aktualisiert die redundanten Akteninformationen hinsichtlich eines Auftrages in eine Akte.
        /// </summary>
        /// <param name="caseFile">Die zum Updaten verwendete Akte.</param>
        public void RefreshRedundantRelationOrderForCaseFile(ICaseFile caseFile)
        {
            using (DmsRecorder.RecordScope(
                Reasons.Functional | Reasons.Technical,
                OpCodes.CaseFilePersistenceServiceModule.RefreshRedundantRelationOrderForCaseFile))
            {
                // Keyed by the case file's reference number instead of an order; a null case file
                // or a blank number skips the refresh.
                if (caseFile == null || string.IsNullOrWhiteSpace(caseFile.CaseFileReference.Number))
                {
                    return;
                }

                try
                {
                    // Uses the number-based refresh, while RefreshRedundantRelationOrderForOder
                    // uses the YearNumber-based one, so the two entry points reach the same kind
                    // of refresh from opposite sides.
                    CaseFileDataConsistencyManager.RefreshRedundantRelationOrderForNumber(caseFile.CaseFileReference.Number);
                }
                catch (DmsDataAccessException ex)
                {
                    throw new DmsBusinessException("Error while refreshing redundant case file data - caseFile: " + caseFile.CaseFileReference.Number, ex);
                }
            }
        }

        /// <summary>
        /// Aktualisiert die redundanten Akteninformationen hinsichtlich eines Auftrages in alle Akten.
        /// </summary>
        public void RefreshRedundantRelationOrders()
        {
            using (DmsRecorder.RecordScope(
                Reasons.Functional | Reasons.Technical,
                OpCodes.CaseFilePersistenceServiceModule.RefreshRedundantRelationOrders))
            {
                try
                {
                    // Covers the order data of all case files at once and takes no argument.
                    CaseFileDataConsistencyManager.RefreshRedundantRelationOrders();
                }
                catch (DmsDataAccessException ex)
                {
                    throw new DmsBusinessException("Error while refreshing redundant case file data - orders.", ex);
                }
            }
        }

        /// <summary>
        /// Save caseFile xml.
        /// </summary>
        /// <param name="xml">The caseFile xml.</param>
        /// <param name="sysModifyUserName">Name of the sys modify user.</param>
        public void SaveCaseFiles(string xml, string sysModifyUserName)
        {
            try
            {
                // The XML and user name are passed on unchecked, and unlike the refresh methods no
                // recorder scope is opened here.
                CaseFileDataConsistencyManager.SaveCaseFiles(xml, sysModifyUserName);
            }
            catch (DmsDataAccessException ex)
            {
                // Only DmsDataAccessException is wrapped; any other exception from the XML save
                // reaches the caller as it is.
                throw new DmsBusinessException("Error while saving casefiles as xml.", ex);
            }
        }
        #endregion
        #endregion
    }
}
