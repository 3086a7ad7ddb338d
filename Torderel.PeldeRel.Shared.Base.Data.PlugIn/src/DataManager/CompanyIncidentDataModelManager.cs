/*
 * Reads case records from the N_VORGANG table as ICompanyIncident objects and offers no writing.
 * DmsServiceAttribute pairs the class with ICompanyIncident under the argument
 * "ICompanyIncident_DataManager". Read hands a fixed SELECT and the caller's filter expressions to
 * the inherited Read overload inside a recorder scope. Insert, Update and Delete all throw.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    #region Using Declarations

    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Linq.Expressions;

    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;

    #endregion

    /// <summary>The company incident data model manager.</summary>
    [DmsServiceAttribute(typeof(ICompanyIncident), Argument = "ICompanyIncident_DataManager")]
    public sealed class CompanyIncidentDataModelManager : BaseDataModelManager<ICompanyIncident>
    {
        /// <summary>The read.</summary>
        /// <param name="filterExpressions">The filter expressions.</param>
        /// <returns>The <see cref="IEnumerable"/>.</returns>
        public override IEnumerable<ICompanyIncident> Read(params Expression<Func<ICompanyIncident, bool>>[] filterExpressions)
        {
            // The using block disposes the recorder scope on every exit path, including an
            // exception thrown by the base Read.
            using (var trace = DmsRecorder.RecordScope(Reasons.MethodCalled, CompanyIncidentDataModelManagerModule.Read))
            {
                // The statement has no WHERE clause, so any narrowing comes from the filter
                // expressions passed along with it. ToArray hands over a copy of the params array,
                // and an explicit null argument stays null. The columns include SYSROWID and
                // SYSMODIFYUSER but not SYSTIMESTAMP.
                var result = this.Read(@"SELECT [MANDANT_ID], [MANDANT_NR], [VORGANG_BEZ], [VORGANG_NR], 
                                                [SYSROWID], [SYSMODIFYUSER], [SYSINDEXSTATE]
                                                FROM [dbo].[N_VORGANG]", filterExpressions?.ToArray());
                // Records -1 when the base Read returned null and the row count otherwise; a null
                // result is still returned unchanged.
                trace.SetScopeReturnValue(result?.Count ?? -1);

                return result;
            }
        }

        /// <summary>The insert.</summary>
        /// <param name="companyIncident">The company Incident.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Insert(ICompanyIncident companyIncident)
        {
            // Throws before touching the database, so nothing is ever inserted.
            throw new NotImplementedException();
        }

        /// <summary>The update.</summary>
        /// <param name="companyIncident">The company Incident.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Update(ICompanyIncident companyIncident)
        {
            // Throws without reading the argument, so no changes are ever written through this
            // manager.
            throw new NotImplementedException();
        }

        /// <summary>The delete.</summary>
        /// <param name="filterExpression">The filter expressions.</param>
        /// <returns>The <see cref="int"/>.</returns>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht löschen.</exception>
        public override int Delete(Expression<Func<ICompanyIncident, bool>> filterExpression)
        {
            // Throws before the filter is examined, so no rows are deleted and no count is
            // produced.
            throw new NotImplementedException();
        }
    }
}
