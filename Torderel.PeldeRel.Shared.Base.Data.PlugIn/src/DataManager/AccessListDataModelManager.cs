/*
 * Read-only data manager for access lists. Read selects names and descriptions from the
 * access-list table through the base class, which appends the WHERE clause, maps the rows and
 * flags them as stored. All write operations throw NotSupportedException.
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
    [DmsService(typeof(IAccessList), Argument = "IAccessList_DataManager")]
    public sealed class AccessListDataModelManager : BaseDataModelManager<IAccessList>
    {
        /// <summary>
        /// see <see cref="BaseDataModelManager{TDto}"/>
        /// </summary>
        public override IEnumerable<IAccessList> Read(params Expression<Func<IAccessList, bool>>[] filterExpressions)
        {
            // The filters are passed on as an array, and each one becomes part of the WHERE clause
            // appended after FROM.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, AccessListDataModelManagerModule.Read))
            {
                // ReSharper disable once UseObjectOrCollectionInitializer
                IList<IAccessList> list = this.Read(
                    @"SELECT [ACLNAME], [DESCRIPTION]
                    FROM [dbo].[XSACL]",
                    filterExpressions == null ? null : filterExpressions.ToArray()
                );

                scope.SetScopeReturnValue(list.Count);
                return list;
            }
        }

        /// <summary>
        /// The inherited Save calls Insert or Update for a modified DTO, so saving an access list
        /// throws NotSupportedException as well.
        /// </summary>
        public override void Insert(IAccessList accessList)
        {
            throw new System.NotSupportedException();
        }

        public override void Update(IAccessList accessList)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Throws whatever the filter is, so no rows are ever deleted through this manager.
        /// </summary>
        public override int Delete(Expression<Func<IAccessList, bool>> filterExpression)
        {
            throw new System.NotSupportedException();
        }
    }
}
