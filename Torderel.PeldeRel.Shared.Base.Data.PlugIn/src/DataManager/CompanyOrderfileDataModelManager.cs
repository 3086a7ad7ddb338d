/*
 * Reads order file records from the N_AUFTRAGSAKTE table as ICompanyOrderfile objects and offers
 * no writing. Read passes a fixed SELECT and the caller's filters to the inherited Read overload
 * inside a recorder scope, then logs how many rows came back. Insert, Update and Delete all throw
 * NotImplementedException.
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

    /// <summary>The company orderfile data model manager.</summary>
    [DmsServiceAttribute(typeof(ICompanyOrderfile), Argument = "ICompanyOrderfile_DataManager")]
    public sealed class CompanyOrderfileDataModelManager : BaseDataModelManager<ICompanyOrderfile>
    {
        /// <summary>The read.</summary>
        /// <param name="filterExpressions">The filter expressions.</param>
        /// <returns>The <see cref="IEnumerable"/>.</returns>
        public override IEnumerable<ICompanyOrderfile> Read(params Expression<Func<ICompanyOrderfile, bool>>[] filterExpressions)
        {
            // Disposing the scope at the end of the using block closes the trace for normal
            // returns and for exceptions alike.
            using (var trace = DmsRecorder.RecordScope(Reasons.MethodCalled, CompanyOrderfileDataModelManagerModule.Read))
            {
                // Unlike the case reader, this list has no MANDANT_ID and no SYSMODIFYUSER but
                // does include SYSTIMESTAMP. Filtering is left entirely to the expressions handed
                // to the base Read, and a null filter array passes through as null.
                var result = this.Read(@"SELECT [AUFTRAG_BEZ], [AUFTRAG_NR], [MANDANT_NR]
                    , [SYSROWID], [SYSINDEXSTATE], [SYSTIMESTAMP]
                    FROM [dbo].[N_AUFTRAGSAKTE]", filterExpressions?.ToArray());
                // Logs -1 for a null result and the row count otherwise.
                trace.SetScopeReturnValue(result?.Count ?? -1);

                return result;
            }
        }

        /// <summary>The insert.</summary>
        /// <param name="companyOrderfile">The company orderfile.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Insert(ICompanyOrderfile companyOrderfile)
        {
            // Always throws, so no record is ever inserted.
            throw new NotImplementedException();
        }

        /// <summary>The update.</summary>
        /// <param name="companyOrderfile">The company orderfile.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Update(ICompanyOrderfile companyOrderfile)
        {
            // Always throws, so no record is ever written.
            throw new NotImplementedException();
        }

        /// <summary>The delete.</summary>
        /// <param name="filterExpression">The filter expressions.</param>
        /// <returns>The <see cref="int"/>.</returns>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht löschen.</exception>
        public override int Delete(Expression<Func<ICompanyOrderfile, bool>> filterExpression)
        {
            // Always throws, so no rows are deleted.
            throw new NotImplementedException();
        }
    }
}
