/*
 * The states of a data transfer object (see AlterStates): SetState adds a state, or with Unchanged
 * clears them all; RemoveState removes one; HasState tells whether it is set (for Unchanged, whether
 * none is).
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public interface IStateAlterable
    {
        bool HasState(AlterStates state);

        void SetState(AlterStates state);

        void RemoveState(AlterStates state);
    }
}
