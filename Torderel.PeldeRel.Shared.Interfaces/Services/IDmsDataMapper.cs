/*
 * Fills a DTO from an input, such as the current row of a SqlDataReader. Mappers are services
 * found by the argument "<DTO type>_<input type>", e.g. "IClient_SqlDataReader".
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IDmsDataMapper
    {
        void Map(IDmsBaseDto dto, object input);
    }
}
