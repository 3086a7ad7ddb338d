/*
 * Decides after a field of an archive mask was edited which mask semantics must run, and runs
 * them. The mask comes as the archive client's own object, the control by its id or handle.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMaskControl
    {
        void Execute(object saperionMask, int currentControlId);

        void ExecuteServicesByContext(IEnumerable<KeyValuePair<IMaskSemanticBase, string>> contextStrategies, object nativeMask);

        int GetControlHwndFromId(object saperionMask, int currentControlId);

        void SetContextContainer(IContextContainer contextContainer);
    }
}
