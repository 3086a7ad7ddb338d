/*
 * Reads the DTOs of one type from the DMS database: all of them, or those that every given filter
 * expression holds for.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IDmsDataModelAccess<TDto> where TDto : class, IDmsBaseDto
    {
        IEnumerable<TDto> Read(params Expression<Func<TDto, bool>>[] filterExpressions);
    }
}
