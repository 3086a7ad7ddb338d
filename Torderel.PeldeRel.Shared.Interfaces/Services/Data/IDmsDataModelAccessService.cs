/*
 * Hands out the typed data model access for a DTO type, optionally for a context (such as the
 * document context {"CtxtDocument", "I_ARCHIV"}).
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
