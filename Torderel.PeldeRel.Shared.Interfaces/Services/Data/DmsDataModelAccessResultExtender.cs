/*
 * Filters a data model access result: Where adds the filter expression to the result and returns
 * it, so that reading its result set reads the matching records.
 */
using System;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public static class DmsDataModelAccessResultExtender
    {
        public static IDmsDataModelAccessResult<TDto> Where<TDto>(this IDmsDataModelAccessResult<TDto> result, Expression<Func<TDto, bool>> filterExpression)
            where TDto : class, IDmsBaseDto
        {
            if (result == null)
                throw new ArgumentNullException(nameof(result));
            ((IDmsDataModelAccessResultInternal<TDto>)result).AddFilterExpression(filterExpression);
            return result;
        }
    }
}
