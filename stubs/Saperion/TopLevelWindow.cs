/*
 * Stand-in for the archive client: one of its top-level windows, an open form, by caption and
 * window handle.
 */
namespace Saperion
{
    public sealed class TopLevelWindow
    {
        internal TopLevelWindow(string caption, long handle)
        {
            Caption = caption;
            hWnd = handle;
        }

        public string Caption { get; }

        public long hWnd { get; }
    }
}
