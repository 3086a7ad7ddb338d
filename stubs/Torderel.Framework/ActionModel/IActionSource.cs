/*
 * Stand-in for the source of one action (Torderel.Framework.ActionModel.IActionSource): controls
 * whose event runs the action, controls whose property shows a status of it, adapters that run it
 * with a parameter.
 */
namespace Torderel.Framework.ActionModel
{
    public interface IActionSource
    {
        /// <summary>The control's event (by name) runs the action.</summary>
        void AddNewActionTargetBinding(object target, string eventName);

        /// <summary>Runs the action.</summary>
        void Execute();

        void AddNewActionTargetBinding(IActionTargetAdapter targetAdapter);

        /// <summary>The control's property shows the status (by name, e.g. Executable) of the action.</summary>
        void AddNewActionStatusBinding(object target, string propertyName, string statusName);

        /// <summary>Takes the control's bindings away.</summary>
        void RemoveBindings(object target);
    }
}
