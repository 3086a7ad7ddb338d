/*
 * Stand-in for the document viewer's placement of a tab of its side panes (Torderel.DocumentViewer
 * .Contracts.Controls.Enums.TabPlacement).
 */
namespace Torderel.DocumentViewer.Contracts.Controls.Enums
{
    public enum TabPlacement
    {
        TabControlHidden,
        TabControlTop,
        TabControlRight,
        TabControlLeft,
        TabControlBottom
    }
}
