/*
 * Stand-in for the kinds of command bar templates of the host framework
 * (Torderel.Framework.PresentationModel.CommandBars.CommandBarControlTemplateStyle).
 */
namespace Torderel.Framework.PresentationModel.CommandBars
{
    public enum CommandBarControlTemplateStyle
    {
        Menu,
        MenuItem
    }
}
