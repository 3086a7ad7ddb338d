/*
 * Stand-in for the kinds of command bar templates of the host framework
 * (Torderel.Framework.PresentationModel.CommandBars.CommandBarControlTemplateStyle).
 */
namespace Torderel.Framework.PresentationModel.CommandBars
{
    public enum CommandBarControlTemplateStyle
    {
        Menu,
        MenuItem,
        ContextMenu,
        ShowImageAndText,
        Button,
        VisualStudioMenu,
        Normal,
        ButtonTextAndIcon,
        ToolMenu,
        SubList,
        Script,
        PopupMenu,
        Popup,
        Form,
        ControlPopup,
        ContextMenuItem,
        Action
    }
}
