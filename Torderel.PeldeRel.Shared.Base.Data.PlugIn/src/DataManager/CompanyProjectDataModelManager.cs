/*
 * Read-only data manager for client projects. Read selects project, client and system columns from
 * the project table through the base class, which adds the filters as a parameterized WHERE
 * clause, maps each row to a DTO and flags it as stored. Insert, Update and Delete all throw
 * NotSupportedException.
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
    [DmsService(typeof(ICompanyProject), Argument = "ICompanyProject_DataManager")]
    public sealed class CompanyProjectDataModelManager : BaseDataModelManager<ICompanyProject>
    {
        /// <summary>
        /// see <see cref="BaseDataModelManager{TDto}"/>
        /// </summary>
        public override IEnumerable<ICompanyProject> Read(params Expression<Func<ICompanyProject, bool>>[] filterExpressions)
        {
            // The system columns are selected along with the project data, so each mapped DTO also
            // carries the timestamp, modify user, index state and row id. Filters are appended as
            // a WHERE after the FROM.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, CompanyProjectDataModelManagerModule.Read))
            {
                // ReSharper disable once UseObjectOrCollectionInitializer
                IList<ICompanyProject> list = this.Read(
                    @"SELECT [PROJEKT_GUID], [PROJEKT_NR], [PROJEKT_BEZ], [MANDANT_GUID], [MANDANT_ID], [DEBKRED_NR], [MANDANT_NR]
                                                ,[SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                                                FROM [dbo].[N_PROJEKT]"
                        ,
                    filterExpressions == null ? null : filterExpressions.ToArray()
                );

                // Records the row count on the scope before the list is returned.
                scope.SetScopeReturnValue(list == null ? -1 : list.Count);
                return list;
            }
        }

        /// <summary>
        /// The inherited Save calls Insert or Update for a modified DTO, so saving a project throws
        /// NotSupportedException as well.
        /// </summary>
        public override void Insert(ICompanyProject companyProject)
        {
            throw new System.NotSupportedException();
        }

        public override void Update(ICompanyProject companyProject)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Throws whatever the filter is, so project rows cannot be deleted through this manager.
        /// </summary>
        public override int Delete(Expression<Func<ICompanyProject, bool>> filterExpression)
        {
            throw new System.NotSupportedException();
        }
    }
}
