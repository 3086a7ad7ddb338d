/*
 * Read-only data manager for contract states. Read selects the distinct states from the
 * contract-state table through the base class, which appends the filters, maps the rows and flags
 * them as stored. Every write operation throws NotSupportedException.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
// ReSharper disable MemberCanBeMadeStatic.Global

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    [DmsService(typeof(ICompanyContractState), Argument = "ICompanyContractState_DataManager")]
    public sealed class CompanyContractStateDataModelManager : BaseDataModelManager<ICompanyContractState>
    {
        /// <summary>
        /// see <see cref="BaseDataModelManager{TDto}"/>
        /// </summary>
        public override IEnumerable<ICompanyContractState> Read(params Expression<Func<ICompanyContractState, bool>>[] filterExpressions)
        {
            // DISTINCT applies to the filtered rows, because the WHERE is appended after FROM.
            // Rows with equal status, timestamp and index state collapse into one: three rows
            // identical in all three columns yield one DTO, while the same status with two
            // different timestamps yields two.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, CompanyContractStateDataModelManagerModule.Read))
            {
                // ReSharper disable once UseObjectOrCollectionInitializer
                IList<ICompanyContractState> list = this.Read(
                    @"SELECT DISTINCT [VERTRAGS_STATUS]
                            ,[SYSTIMESTAMP], [SYSINDEXSTATE]
                    FROM [dbo].[N_VERTRAGS_STATUS]",
                    filterExpressions == null ? null : filterExpressions.ToArray()
                );
                // Records the row count on the scope before the list is returned.
                scope.SetScopeReturnValue(list == null ? -1 : list.Count);
                return list;
            }
        }

        /// <summary>
        /// The inherited Save calls Insert or Update for a modified DTO, so saving a contract state
        /// throws NotSupportedException as well.
        /// </summary>
        public override void Insert(ICompanyContractState companyContractState)
        {
            throw new System.NotSupportedException();
        }

        public override void Update(ICompanyContractState companyContractState)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Throws whatever the filter is, so contract states cannot be deleted through this
        /// manager.
        /// </summary>
        public override int Delete(Expression<Func<ICompanyContractState, bool>> filterExpression)
        {
            throw new System.NotSupportedException();
        }
    }
}
