/*
 * Wraps the generic data model access for IInboundDocumentType in read, insert, update, save and
 * delete operations that report data-layer failures as DmsBusinessException. The WorkItem given to
 * the constructor is the only state supplied from outside. The data model access service and the
 * typed accessor built from it are fetched from the WorkItem's services on first use and then
 * cached, so callers need no particular call order. Each public method makes one call on the typed
 * accessor inside a try block. Only the exception types caught there are wrapped, and any other
 * exception passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// Eingangsart Persistenz Service
    /// </summary>
    [Service(typeof(IInboundDocumentTypePersistenceService))]
    public sealed class InboundDocumentTypePersistenceService : IInboundDocumentTypePersistenceService
    {
        /// <summary>
        /// Set only in the constructor so the data services can be resolved later; the two cached
        /// accessors below stay null until a method first needs them.
        /// </summary>
        private readonly WorkItem _workItem;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IInboundDocumentType> _inboundDocumentTypeDataModelAccess;

        /// <summary>
        /// Konstruktor
        /// </summary>        
        public InboundDocumentTypePersistenceService([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
        }

        /// <summary>
        /// Resolves IDmsDataModelAccessService from the WorkItem's services on the first read and
        /// returns the cached reference on every later read; the lookup is repeated only while the
        /// cached value is still null.
        /// </summary>
        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                if (_dataModelAccessService == null)
                {
                    _dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>();
                }

                return _dataModelAccessService;
            }
        }

        /// <summary>
        /// Builds the IInboundDocumentType accessor from DataModelAccessService once and caches it,
        /// so the first call of any public method also triggers the service lookup above.
        /// </summary>
        private IDmsDataModelAccess<IInboundDocumentType> InboundDocumentTypeDataModelAccess
        {
            get
            {
                if (_inboundDocumentTypeDataModelAccess == null)
                {
                    _inboundDocumentTypeDataModelAccess = DataModelAccessService.AsDataModelAccess<IInboundDocumentType>();
                }

                return _inboundDocumentTypeDataModelAccess;
            }
        }

        /// <summary>
        /// Ermittelt alle Eingangsarten
        /// </summary>
        /// <returns>alle Eingangsarten</returns>
        /// <exception cref="IDmsBusinessException">DmsBusinessException</exception>
        public IEnumerable<IInboundDocumentType> GetInboundDocumentTypes()
        {
            try
            {
                // A null filter is passed and the result is returned as the accessor yields it;
                // unlike the single-record reads below, no SysIndexState condition is added here.
                return InboundDocumentTypeDataModelAccess.Read(null);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while reading all inboundDocumentTypes.", exc);
            }
        }

        /// <summary>
        /// Holt eine in der Datenbank persistierte Eingangsart (Instanz von <see cref="IInboundDocumentType"/>) ueber Filterkriterien.
        /// Dabei nur nicht geloeschte Eingangsarten beruecksichtigen.
        /// </summary>
        /// <param name="filterExpression">Filter fuer DbExpress</param>
        /// <returns>Instanz von <see cref="IInboundDocumentType"/></returns>
        /// <exception cref="IDmsBusinessException">DmsBusinessException</exception>
        public IInboundDocumentType GetInboundDocumentType(Expression<Func<IInboundDocumentType, bool>> filterExpression)
        {
            try
            {
                // The caller's filter is combined with a second expression limiting matches to
                // SysIndexState below 65000, so a record at 65000 or above is not returned even
                // when the caller's filter matches it. An InvalidOperationException from
                // ReadSingle is wrapped the same way as a data access error, so callers receive
                // only DmsBusinessException from either.
                return InboundDocumentTypeDataModelAccess.ReadSingle(filterExpression, cf => cf.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exc)
            {
                throw new DmsBusinessException("Error while reading single inbound document type.", exc);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while reading single inbound document type.", exc);
            }
        }

        /// <summary>
        /// Holt eine Eingangsart Definition mit der gegebenen Nummer.
        /// </summary>
        /// <param name="number">Eingangsartnummer</param>
        /// <returns>Eingangsart.</returns>
        /// <exception cref="IDmsBusinessException">DmsBusinessException</exception>
        public IInboundDocumentType GetInboundDocumentTypeByNumber(int number)
        {
            try
            {
                // Number and the SysIndexState limit form one expression here rather than two; for
                // number 7, a record with Number 7 and SysIndexState 65000 does not qualify. Both
                // error messages include the number to identify the failed lookup.
                return InboundDocumentTypeDataModelAccess.ReadSingle(c => c.Number == number && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exc)
            {
                throw new DmsBusinessException("Error while reading inboundDocumentType by number: " + number, exc);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while reading inboundDocumentType by number: " + number, exc);
            }
        }

        /// <summary>
        /// Fuegt Eingangsart hinzu.
        /// </summary>
        /// <param name="inboundDocumentType">Eingangsart</param>
        /// <returns>Eingangsart</returns>
        /// <exception cref="IDmsBusinessException">DmsBusinessException</exception>
        public IInboundDocumentType InsertInboundDocumentType(IInboundDocumentType inboundDocumentType)
        {
            try
            {
                // Returns the same instance passed in after Insert, not a re-read copy, so the
                // caller keeps working with its own object.
                InboundDocumentTypeDataModelAccess.Insert(inboundDocumentType);
                return inboundDocumentType;
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while inserting a inboundDocumentType.", exc);
            }
        }

        /// <summary>
        /// Aktualisiert eine bestehende Eingangsart in der Datenbank.
        /// </summary>
        /// <param name="inboundDocumentType">Eingangsart</param>
        /// <exception cref="IDmsBusinessException">DmsBusinessException</exception>
        public void UpdateInboundDocumentType(IInboundDocumentType inboundDocumentType)
        {
            try
            {
                InboundDocumentTypeDataModelAccess.Update(inboundDocumentType);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while updating a inboundDocumentType.", exc);
            }
        }

        /// <summary>
        /// Speichert (Fuegt hinzu oder aktualisiert) die gegebene Eingangsart in der Datenbank.
        /// </summary>
        /// <param name="inboundDocumentType">Eingangsart</param>
        /// <returns>Eingangsart</returns>
        /// <exception cref="IDmsBusinessException">DmsBusinessException</exception>
        public IInboundDocumentType SaveInboundDocumentType(IInboundDocumentType inboundDocumentType)
        {
            try
            {
                // Save is left to choose between insert and update; as with insert, the method
                // hands back the instance it received.
                InboundDocumentTypeDataModelAccess.Save(inboundDocumentType);
                return inboundDocumentType;
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while saving a inboundDocumentType.", exc);
            }
        }

        /// <summary>
        /// Loescht die DbExpress-Referenz alle DMS-Eingangsarten
        /// </summary>
        /// <returns>Anzahl Referenzen</returns>
        /// <exception cref="IDmsBusinessException">DmsBusinessException</exception>
        public int DeleteAllInboundDocumentTypes()
        {
            try
            {
                // A null filter is passed to Delete, and the count it returns goes straight to the
                // caller without further checks.
                return InboundDocumentTypeDataModelAccess.Delete(null);
            }
            catch (DmsDataAccessException exc)
            {
                throw new DmsBusinessException("Error while deleting all inboundDocumentTypes.", exc);
            }
        }
    }
}
