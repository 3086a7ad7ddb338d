/*
 * Maps an input, such as the current row of a SqlDataReader, to a new DTO through the mapper
 * registered for the DTO type and the input type.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IDmsDataMappingService
    {
        TDto MapToDto<TDto, TInputType>(TInputType input) where TDto : class, IDmsBaseDto;
    }
}
