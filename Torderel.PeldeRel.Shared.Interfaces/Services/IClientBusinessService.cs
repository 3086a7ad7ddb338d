/*
 * Checks clients before they are stored.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IClientBusinessService
    {
    }
}
