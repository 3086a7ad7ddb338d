/*
 * Typed access to the stored records of one DTO type: read with filter expressions (translated to
 * the SQL WHERE of the data layer), read one, insert, update, save (update when stored, else
 * insert), delete by filter, and a result whose query runs when its result set is read.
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

        TDto ReadSingle(params Expression<Func<TDto, bool>>[] filterExpressions);

        IDmsDataModelAccessResult<TDto> ReadMultiple();

        void Insert(TDto dto);

        void Update(TDto dto);

        void Save(TDto dto);

        /// <summary>Deletes the records the filter matches; all records when no filter is given.</summary>
        int Delete(Expression<Func<TDto, bool>> filterExpression = null);
    }
}
