/*
 * Reads account records from the N_KONTO_SKIL table as ICompanyNominalAccount objects and offers
 * no writing. Read sends a fixed SELECT and the caller's filter expressions to the inherited Read
 * overload inside a recorder scope that also logs the row count. Insert, Update and Delete all
 * throw NotImplementedException.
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

    /// <summary>Der Datenmodel-Manager für Unternehmenskonten.</summary>
    [DmsServiceAttribute(typeof(ICompanyNominalAccount), Argument = "ICompanyNominalAccount_DataManager")]
    public sealed class CompanyNominalAccountDataModelManager : BaseDataModelManager<ICompanyNominalAccount>
    {
        /// <summary>Sucht die Unternehems-Kontenplan-Instanzen.</summary>
        /// <param name="filterExpressions">Die Filter-Ausdrücke.</param>
        /// <returns>The <see cref="IEnumerable"/>.</returns>
        public override IEnumerable<ICompanyNominalAccount> Read(params Expression<Func<ICompanyNominalAccount, bool>>[] filterExpressions)
        {
            // The scope is disposed at the end of the using block, including when the base Read
            // throws.
            using (var trace = DmsRecorder.RecordScope(Reasons.MethodCalled, CompanyNominalAccountDataModelManagerModule.Read))
            {
                // The client number comes from KONTO_MANDANT_NR rather than a MANDANT_NR column,
                // and there is no SYSROWID. The leading newline and indentation inside the
                // verbatim string are plain whitespace to SQL. Without a WHERE clause, narrowing
                // depends only on the filter expressions, and a null filter array is passed on as
                // null.
                var result = this.Read(@"
                    SELECT [KONTO_ID], [KONTO_BEZ], [KONTO_NR], [KONTO_ART], [KONTO_MANDANT_NR]
                            ,[SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE]
                    FROM [dbo].[N_KONTO_SKIL]", filterExpressions?.ToArray());
                // Logs -1 when the base Read returned null and the row count otherwise; the result
                // is returned as is.
                trace.SetScopeReturnValue(result?.Count ?? -1);

                return result;
            }
        }

        /// <summary>Fügt einen Unternehmenskonto in den Datenmodel-Manager ein.</summary>
        /// <param name="companyNominalAccount">Das Unternehmenskonto.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Insert(ICompanyNominalAccount companyNominalAccount)
        {
            // Throws unconditionally, so no account is ever inserted.
            throw new NotImplementedException();
        }

        /// <summary>Updates an Unternehmenskonto im Datenmodel-Manager.</summary>
        /// <param name="companyNominalAccount">Das Unternehmenskonto.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Update(ICompanyNominalAccount companyNominalAccount)
        {
            // Throws unconditionally, so no account is ever written.
            throw new NotImplementedException();
        }

        /// <summary>Löscht einen Unternehmenskonto aus dem Datenmodel-Manager.</summary>
        /// <param name="filterExpression">Die Filter-Ausdrücke.</param>
        /// <returns>Die Anzahl der gelöschten Unternehmenskonten.</returns>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht löschen.</exception>
        public override int Delete(Expression<Func<ICompanyNominalAccount, bool>> filterExpression)
        {
            // Throws before the filter is evaluated, so no accounts are deleted and no count is
            // returned.
            throw new NotImplementedException();
        }
    }
}
