/*
 * Hands out the data model access of a DTO type of the domain model (clients, orders, case files,
 * the filing structure ...), through which the DTOs are read from the DMS database.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services.Data
{
    public interface IDmsDataModelAccessService
    {
        IDmsDataModelAccess<TDto> AsDataModelAccess<TDto>(IDictionary<string, string> contextInfos = null) where TDto : class, IDmsBaseDto;
    }
}
