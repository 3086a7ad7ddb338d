/*
 * Persists the units of the law firm (N_RA_REFERAT).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IUnitPersistenceService
    {
        IUnit GetUnitByNumber(int number);

        IUnit InsertUnit(IUnit unit);

        void UpdateUnit(IUnit unit);

        void DeleteDuplicateUnitsByNumber();
    }
}
