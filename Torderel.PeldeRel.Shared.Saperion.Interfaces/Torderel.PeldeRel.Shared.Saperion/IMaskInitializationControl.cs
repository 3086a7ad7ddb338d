/*
 * Fills an archive mask that opens with values from outside: looks up client, order, case file and
 * filing plan by what the mask holds and runs the mask semantics for them.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMaskInitializationControl
    {
        void Execute(object saperionMask);

        void SetContextContainer(IContextContainer contextContainer);
    }
}
