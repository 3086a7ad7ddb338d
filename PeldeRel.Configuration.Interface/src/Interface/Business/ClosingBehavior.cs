/*
 * Options when closing: none, show a dialog, or check in automatically.
 */
namespace PeldeRel.Configuration.Interface.Business
{
    public enum ClosingBehavior
    {
        None,
        ShowDialog,
        AutoCheckIn
    }
}
