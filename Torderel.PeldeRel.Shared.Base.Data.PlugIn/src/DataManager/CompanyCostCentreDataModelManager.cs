/*
 * Reads cost centre records from the N_KOST1 table as ICompanyCostCentre objects and offers no
 * writing. Read sends a fixed SELECT and the caller's filter expressions to the inherited Read
 * overload inside a recorder scope that logs the row count. The column list matches the cost unit
 * manager's exactly; only the table differs. Insert, Update and Delete throw
 * NotImplementedException.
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

    /// <summary>Der Datenmodel-Manager für Unternehmenskostenstellen.</summary>
    [DmsServiceAttribute(typeof(ICompanyCostCentre), Argument = "ICompanyCostCentre_DataManager")]
    public sealed class CompanyCostCentreDataModelManager : BaseDataModelManager<ICompanyCostCentre>
    {
        /// <summary>Sucht die Unternehmenskostenstellen-Instanzen.</summary>
        /// <param name="filterExpressions">Die Filter-Ausdrücke.</param>
        /// <returns>The <see cref="IEnumerable"/>.</returns>
        public override IEnumerable<ICompanyCostCentre> Read(params Expression<Func<ICompanyCostCentre, bool>>[] filterExpressions)
        {
            // The using block closes the recorder scope whether the base Read returns or throws.
            using (var trace = DmsRecorder.RecordScope(Reasons.MethodCalled, CompanyCostCentreDataModelManagerModule.Read))
            {
                // Same columns as the N_KOST2 reader, so a change to the column list here is not
                // applied there automatically. Without a WHERE clause, narrowing depends only on
                // the filter expressions given to the base Read, and a null filter array is passed
                // on as null.
                var result = this.Read(@"
                    SELECT [KOST_LANGBEZ], [KOST_KURZBEZ], [KOST_ID], [KOST_MANDANTNR], [KOST_NR], [KOST_WJ], [KOST_TYP]
                            ,[SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE]
                    FROM [dbo].[N_KOST1]", filterExpressions?.ToArray());
                // Logs -1 for a null result and the row count otherwise; the result is returned
                // unchanged.
                trace.SetScopeReturnValue(result?.Count ?? -1);

                return result;
            }
        }

        /// <summary>Fügt einen Unternehmenskostenstelle in den Datenmodel-Manager ein.</summary>
        /// <param name="companyCostCentre">Die Unternehmenkostenstelle.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Insert(ICompanyCostCentre companyCostCentre)
        {
            // Throws before any database access, so no cost centre is ever inserted.
            throw new NotImplementedException();
        }

        /// <summary>Updates an Unternehmenskostenstelle im Datenmodel-Manager.</summary>
        /// <param name="companyCostCentre">Die Unternehmenskostenstelle.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Update(ICompanyCostCentre companyCostCentre)
        {
            // Throws before any database access, so no cost centre is ever changed.
            throw new NotImplementedException();
        }

        /// <summary>Löscht einen Unternehmenskostenstelle aus dem Datenmodel-Manager.</summary>
        /// <param name="filterExpression">Die Filter-Ausdrücke.</param>
        /// <returns>Die Anzahl of gelöschten Kosten-Stellen.</returns>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht löschen.</exception>
        public override int Delete(Expression<Func<ICompanyCostCentre, bool>> filterExpression)
        {
            // Throws without evaluating the filter, so no rows are deleted and no count is
            // returned.
            throw new NotImplementedException();
        }
    }
}
