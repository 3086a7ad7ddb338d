/*
 * Stand-in for the host framework's host of the action sources of a window (Torderel.Framework
 * .ActionModel.IActionSourceHost): its menus and tool bars answer actions while it is active.
 */
namespace Torderel.Framework.ActionModel
{
    public interface IActionSourceHost
    {
        bool IsActive { get; set; }
    }
}
