/*
 * A read of stored records that runs when ResultSet is read; Where adds its filter.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IDmsDataModelAccessResult<TDto> where TDto : class, IDmsBaseDto
    {
        IEnumerable<TDto> ResultSet { get; }
    }
}
