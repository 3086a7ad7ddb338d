/*
 * The state of a tray document's e-invoice recognition.
 */
namespace PeldeRel.Dokumentekorb.Public
{
    public enum ZugferdStatus
    {
        None,
        Requested,
        RequestFinished
    }
}
