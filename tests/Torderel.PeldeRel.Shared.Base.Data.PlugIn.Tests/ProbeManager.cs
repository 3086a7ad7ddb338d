/*
 * A data manager of the test that hands out what every data manager builds before it runs a
 * statement: the WHERE clause and parameters of filter expressions, and the parameters of a DTO.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Base.Data.DataManager;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn.Tests
{
    internal sealed class ProbeManager<TDto> : BaseDataModelManager<TDto> where TDto : class, IDmsBaseDto
    {
        public string Where(out IDictionary<string, object> parameters, params Expression<Func<TDto, bool>>[] filterExpressions)
        {
            string whereClause;
            GetWhereClauseFromFilterExpressions(out whereClause, out parameters, filterExpressions);
            return whereClause;
        }

        public SqlParameterCollection Parameters(TDto dto)
        {
            var command = new SqlCommand();
            AddPropertiesAsSqlParameters(dto, command);
            return command.Parameters;
        }

        public override IEnumerable<TDto> Read(params Expression<Func<TDto, bool>>[] filterExpressions) { throw new NotSupportedException(); }

        public override void Insert(TDto dto) { throw new NotSupportedException(); }

        public override void Update(TDto dto) { throw new NotSupportedException(); }

        public override int Delete(Expression<Func<TDto, bool>> filterExpression) { throw new NotSupportedException(); }
    }
}
