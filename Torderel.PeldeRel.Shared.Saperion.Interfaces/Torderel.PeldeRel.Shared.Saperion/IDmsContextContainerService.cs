/*
 * The context container that travels with the document of an archive mask: reading it and
 * removing it.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IDmsContextContainerService
    {
        IContextContainer GetContextContainerBasedOnMask(object saperionMask);

        void DeleteContextContainerBasedOnMask(object saperionMask);
    }
}
