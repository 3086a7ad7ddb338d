/*
 * Copies the input fields of an archive mask into the change-tracked state of its window, found by
 * the id or the window handle of a control.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMaskSynchronizerService
    {
        bool SynchronizeMaskState(object saperionMask, int currentControlId);

        bool SynchronizeMaskStateByWindowHandle(object saperionMask, int hwndChildControl);
    }
}
