/*
 * Reads cost unit records from the N_KOST2 table as ICompanyCostUnit objects and offers no
 * writing. Read passes a fixed SELECT and the caller's filter expressions to the inherited Read
 * overload inside a recorder scope, which logs the number of rows read. The column list matches
 * the cost centre manager's exactly; only the table differs. Insert, Update and Delete throw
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

    /// <summary>Der Datenmodel-Manager für Unternehmenskostensubstellen.</summary>
    [DmsServiceAttribute(typeof(ICompanyCostUnit), Argument = "ICompanyCostUnit_DataManager")]
    public sealed class CompanyCostUnitDataModelManager : BaseDataModelManager<ICompanyCostUnit>
    {
        /// <summary>Sucht die Unternehmenskostensubstellen-Instanzen.</summary>
        /// <param name="filterExpressions">Die Filter-Ausdrücke.</param>
        /// <returns>The <see cref="IEnumerable"/>.</returns>
        public override IEnumerable<ICompanyCostUnit> Read(params Expression<Func<ICompanyCostUnit, bool>>[] filterExpressions)
        {
            // The using block disposes the recorder scope on every exit, including an exception
            // raised inside the base Read.
            using (var trace = DmsRecorder.RecordScope(Reasons.MethodCalled, CompanyCostUnitDataModelManagerModule.Read))
            {
                // Identical to the cost centre list apart from the table name, so a column added
                // to one reader is not read by the other unless added there too. There is no WHERE
                // clause: rows are narrowed only by the filter expressions, and a null filter
                // array is passed on as null.
                var result = this.Read(@"
                    SELECT [KOST_LANGBEZ], [KOST_KURZBEZ], [KOST_ID], [KOST_MANDANTNR], [KOST_NR], [KOST_WJ], [KOST_TYP]
                            ,[SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE]
                    FROM [dbo].[N_KOST2]", filterExpressions?.ToArray());
                // A null result is logged as -1 and returned unchanged; otherwise the logged value
                // is the row count.
                trace.SetScopeReturnValue(result?.Count ?? -1);

                return result;
            }
        }

        /// <summary>Fügt einen Unternehmenskostensubstelle in den Datenmodel-Manager ein.</summary>
        /// <param name="companyCostUnit">Die Unternehmenkostenstelle.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Insert(ICompanyCostUnit companyCostUnit)
        {
            // Throws before any database access, so no cost unit is ever inserted.
            throw new NotImplementedException();
        }

        /// <summary>Updates an Unternehmenskostensubstelle im Datenmodel-Manager.</summary>
        /// <param name="companyCostUnit">Die Unternehmenskostensubstelle.</param>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht updaten.</exception>
        public override void Update(ICompanyCostUnit companyCostUnit)
        {
            // Throws before any database access, so no cost unit is ever changed.
            throw new NotImplementedException();
        }

        /// <summary>Löscht einen Unternehmenskostensubstelle aus dem Datenmodel-Manager.</summary>
        /// <param name="filterExpression">Die Filter-Ausdrücke.</param>
        /// <returns>Die Anzahl of gelöschten Kosten-Stellen.</returns>
        /// <exception cref="NotImplementedException">Dieser DataModelManager kann nicht löschen.</exception>
        public override int Delete(Expression<Func<ICompanyCostUnit, bool>> filterExpression)
        {
            // Throws without evaluating the filter, so no rows are deleted and no count is
            // returned.
            throw new NotImplementedException();
        }
    }
}
