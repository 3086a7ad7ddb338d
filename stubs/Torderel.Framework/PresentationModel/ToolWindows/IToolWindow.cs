/*
 * Stand-in for a tool window of the host (Torderel.Framework.PresentationModel.ToolWindows
 * .IToolWindow), such as the data-quality window: it is shown or hidden.
 */
namespace Torderel.Framework.PresentationModel.ToolWindows
{
    public interface IToolWindow
    {
        bool Visible { get; set; }
    }
}
