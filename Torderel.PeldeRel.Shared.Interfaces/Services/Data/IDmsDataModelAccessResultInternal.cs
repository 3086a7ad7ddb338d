/*
 * The side of a data model access result that collects its filter expressions (see Where).
 */
using System;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IDmsDataModelAccessResultInternal<TDto> where TDto : class, IDmsBaseDto
    {
        void AddFilterExpression(Expression<Func<TDto, bool>> expression);
    }
}
