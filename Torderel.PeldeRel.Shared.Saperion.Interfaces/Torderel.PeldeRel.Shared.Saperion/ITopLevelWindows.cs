/*
 * A top-level window of the archive client: caption and window handle.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface ITopLevelWindows
    {
        string Caption { get; }
        long HWnd { get; }
    }
}
