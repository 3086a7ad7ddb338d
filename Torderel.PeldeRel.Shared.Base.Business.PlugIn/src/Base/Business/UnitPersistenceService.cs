/*
 * Exposes unit storage to the business layer by forwarding each call to a unit data-model accessor
 * and rethrowing DmsDataAccessException as DmsBusinessException, with the original kept as the
 * inner exception. The constructor only stores the work item; the accessor and the consistency
 * manager are looked up from the work item's services on first use and then cached in fields.
 * Single-unit reads also catch InvalidOperationException and only consider rows whose
 * SysIndexState is below 65000. Removing duplicates is handed to the case-file consistency
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Base.Data.PlugIn;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    /// <summary>
    /// <see cref="IUnitPersistenceService"/> メインクラス。
    /// </summary>
    [Service(typeof(IUnitPersistenceService))]
    public sealed class UnitPersistenceService : IUnitPersistenceService
    {
        /// <summary>
        /// The only state set at construction; the three fields below start null and are filled
        /// lazily by the properties that follow.
        /// </summary>
        private readonly WorkItem _workItem;
        private IDmsDataModelAccessService _dataModelAccessService;
        private IDmsDataModelAccess<IUnit> _unitDataModelAccess;
        private ICaseFileDataConsistencyManager _caseFileDataConsistencyManager;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnitPersistenceService([ServiceDependencyAttribute] WorkItem workItem)
        {
            _workItem = workItem;
        }

        private IDmsDataModelAccessService DataModelAccessService
        {
            // The ?? caches a non-null lookup result, so later calls skip the service lookup; a
            // null result leaves the field empty and the lookup is repeated on the next access.
            get { return _dataModelAccessService ?? (_dataModelAccessService = _workItem.Services.Get<IDmsDataModelAccessService>()); }
        }

        private IDmsDataModelAccess<IUnit> UnitDataModelAccess
        {
            // Reading this property can trigger the DataModelAccessService lookup first, so the
            // first unit operation may resolve both dependencies.
            get { return _unitDataModelAccess ?? (_unitDataModelAccess = DataModelAccessService.AsDataModelAccess<IUnit>()); }
        }

        private ICaseFileDataConsistencyManager CaseFileDataConsistencyManager
        {
            get { return _caseFileDataConsistencyManager ?? (_caseFileDataConsistencyManager = _workItem.Services.Get<ICaseFileDataConsistencyManager>()); }
        }

        /// <summary>
        /// すべてのUnitエンティティを取得する。
        /// </summary>
        public IEnumerable<IUnit> GetUnits()
        {
            try
            {
                // Unlike the single-unit reads, no SysIndexState condition is passed here, and the
                // accessor's result is returned unchanged.
                return UnitDataModelAccess.Read();
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while reading all units.", exception);
            }
        }

        /// <summary>
        /// 指定条件でUnitエンティティを１件取得する。
        /// </summary>
        public IUnit GetUnit(Expression<Func<IUnit, bool>> filterExpression)
        {
            try
            {
                // The caller's filter and the SysIndexState < 65000 condition are passed to
                // ReadSingle as two separate expressions.
                return UnitDataModelAccess.ReadSingle(filterExpression, u => u.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exception)
            {
                // InvalidOperationException and data-access failures are both turned into the same
                // DmsBusinessException type, so callers can only tell them apart through the inner
                // exception.
                throw new DmsBusinessException("Error while reading single unit.", exception);
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while reading single unit.", exception);
            }
        }

        /// <summary>
        /// Guidを指定してUnitエンティティを１件取得する。
        /// </summary>
        public IUnit GetUnitByGuid(Guid guid)
        {
            try
            {
                // The Guid is compared in its ToString form, which is lowercase and hyphenated, so
                // the match depends on stored values using that same text format.
                return UnitDataModelAccess.ReadSingle(c => c.Guid == guid.ToString() && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exception)
            {
                throw new DmsBusinessException("Error while reading unit by guid : " + guid, exception);
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while reading unit by : " + guid, exception);
            }
        }

        /// <summary>
        /// 通番を指定してUnitエンティティを１件取得する。
        /// </summary>
        public IUnit GetUnitByNumber(int number)
        {
            Guard.ArgumentNotNull(number, "number");

            try
            {
                return UnitDataModelAccess.ReadSingle(c => c.Number == number && c.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);
            }
            catch (InvalidOperationException exception)
            {
                throw new DmsBusinessException("Error while reading unit by number.", exception);
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while reading unit by number.", exception);
            }
        }

        /// <summary>
        /// Unitエンティティを挿入する。
        /// </summary>
        public IUnit InsertUnit(IUnit unit)
        {
            try
            {
                UnitDataModelAccess.Insert(unit);
                // Returns the same instance that was passed in, not a copy read back from storage.
                return unit;
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while inserting a unit.", exception);
            }
        }

        /// <summary>
        /// Unitエンティティを更新する。
        /// </summary>
        public void UpdateUnit(IUnit unit)
        {
            try
            {
                // Nothing is returned, unlike InsertUnit and SaveUnit.
                UnitDataModelAccess.Update(unit);
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while updating a unit.", exception);
            }
        }

        /// <summary>
        /// Unitエンティティを保存する。
        /// </summary>
        public IUnit SaveUnit(IUnit unit)
        {
            try
            {
                UnitDataModelAccess.Save(unit);
                // Like InsertUnit, this hands back the argument itself after the accessor's Save
                // call.
                return unit;
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while saving a unit.", exception);
            }
        }

        /// <summary>
        /// Unitエンティティを通番と名称をもとに削除する。
        /// </summary>
        public int DeleteUnitByNumberAndNameHavingNoGuid(int number, string name)
        {
            try
            {
                // Both branches delete only rows whose Guid is null or empty, and neither branch
                // checks SysIndexState. A null or empty name matches rows whose Name is null or
                // empty. Any other name must match exactly. For example, number 7 with name ""
                // deletes rows with Number 7, Name null or "", and Guid null or "". The count
                // returned by Delete is passed back to the caller.
                return string.IsNullOrEmpty(name) ? UnitDataModelAccess.Delete(c => c.Number == number && (c.Name == null || c.Name == string.Empty) && (c.Guid == null || c.Guid == string.Empty)) : UnitDataModelAccess.Delete(c => c.Number == number && c.Name == name && (c.Guid == null || c.Guid == string.Empty));
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while deleting units by number and name.", exception);
            }
        }

        /// <summary>
        /// 重複したUnitを削除する。
        /// </summary>
        public void DeleteDuplicateUnitsByNumber()
        {
            try
            {
                // Only DmsDataAccessException from the manager is wrapped; any other exception
                // passes through unchanged.
                CaseFileDataConsistencyManager.DeleteDuplicateUnitsByNumber();
            }
            catch (DmsDataAccessException exception)
            {
                throw new DmsBusinessException("Error while deleting duplicate units by number.", exception);
            }
        }
    }
}
