/*
 * Stand-in for an adapter that makes a control run an action (Torderel.Framework.ActionModel
 * .IActionTargetAdapter): bound, its control runs the action; unbound, no longer.
 */
namespace Torderel.Framework.ActionModel
{
    public interface IActionTargetAdapter
    {
        object Target { get; }

        void Bind();

        void Unbind();
    }
}
