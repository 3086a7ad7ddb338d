/*
 * Stand-in for the document viewer's place of a menu entry (Torderel.DocumentViewer.Contracts
 * .Enums.MenuType): the toolbar and the context menu.
 */
namespace Torderel.DocumentViewer.Contracts.Enums
{
    public enum MenuType
    {
        ToolbarAndContextMenuMainItem
    }
}
