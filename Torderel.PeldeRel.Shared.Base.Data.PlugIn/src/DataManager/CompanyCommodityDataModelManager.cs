/*
 * Reads article records from the N_ARTIKEL table as ICompanyCommodity objects and offers no
 * writing. Read wraps a fixed SELECT plus the caller's filter expressions in a recorder scope and
 * delegates to the inherited Read overload. The scope logs the number of rows read. Insert, Update
 * and Delete throw NotImplementedException.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    #region Using Declarations

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    #endregion

    /// <summary>The company company commodity data model manager.</summary>
    [DmsServiceAttribute(typeof(ICompanyCommodity), Argument = "ICompanyCommodity_DataManager")]
    public sealed class CompanyCommodityDataModelManager : BaseDataModelManager<ICompanyCommodity>
    {
        /// <summary>The read.</summary>
        /// <param name="filterExpressions">The filter expressions.</param>
        /// <returns>The <see cref="IEnumerable"/>.</returns>
        public override IEnumerable<ICompanyCommodity> Read(params Expression<Func<ICompanyCommodity, bool>>[] filterExpressions)
        {
            // The using block ends the recorder scope whether Read returns normally or throws.
            using (var trace = DmsRecorder.RecordScope(Reasons.MethodCalled, CompanyCommodityDataModelManagerModule.Read))
            {
                // Both ARTIKEL_ID and ARTIKEL_UID are read, and the list has SYSTIMESTAMP but no
                // SYSROWID. There is no WHERE clause, so every row matching the filter expressions
                // passed to the base Read is returned. A null filter array is passed on as null.
                var result = this.Read(@"SELECT [MANDANT_ID], [MANDANT_NR], [ARTIKEL_BEZ], [ARTIKEL_NR], [ARTIKEL_ID], [ARTIKEL_UID]
                            ,[SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE]
                    FROM [dbo].[N_ARTIKEL]", filterExpressions?.ToArray());
                // A null result is logged as -1 and still returned to the caller unchanged.
                trace.SetScopeReturnValue(result?.Count ?? -1);

                return result;
            }
        }

        /// <summary>The insert.</summary>
        /// <param name="companyCommodity">Das Unternehmenskommodität.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Insert(ICompanyCommodity companyCommodity)
        {
            // Throws at once, so no articles are ever inserted.
            throw new NotImplementedException();
        }

        /// <summary>The update.</summary>
        /// <param name="companyCommodity">Das Unternehmenskommodität.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Update(ICompanyCommodity companyCommodity)
        {
            // Throws at once, so no articles are ever updated.
            throw new NotImplementedException();
        }

        /// <summary>The delete.</summary>
        /// <param name="filterExpression">The filter expressions.</param>
        /// <returns>The <see cref="int"/>.</returns>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht löschen.</exception>
        public override int Delete(Expression<Func<ICompanyCommodity, bool>> filterExpression)
        {
            // Throws without evaluating the filter, so nothing is ever deleted.
            throw new NotImplementedException();
        }
    }
}
