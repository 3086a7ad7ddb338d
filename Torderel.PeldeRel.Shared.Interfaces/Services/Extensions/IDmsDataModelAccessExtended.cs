/*
 * The extended side of a typed data model access: QueryOperator reads the records that match a
 * filter expression, to be counted or enumerated by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Extensions
{
    public interface IDmsDataModelAccessExtended<TDto> where TDto : class, IDmsBaseDto
    {
        IEnumerable<TDto> QueryOperator(Expression<Func<TDto, bool>> filterExpression);
    }
}
