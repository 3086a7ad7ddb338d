/*
 * Stand-in for the host framework's host of the action sources of a window (Torderel.Framework
 * .ActionModel.IActionSourceHost): the source of each action, to which controls are bound; its
 * menus and tool bars answer actions while it is active.
 */
namespace Torderel.Framework.ActionModel
{
    public interface IActionSourceHost
    {
        /// <summary>The source of the action with the key.</summary>
        ActionSource GetActionSource(string actionKey);

        bool IsActive { get; set; }
    }
}
