/*
 * Stand-in for the host framework's action manager (Torderel.Framework.ActionModel.IActionManager):
 * it keeps the action contexts the work items activate through the topics
 * topic://IActionManager/ActivateActionContext, DeactivateActionContext and RemoveActionContext,
 * runs an action by name on the active contexts (handing a target that takes one the parameter
 * it is run with) and queries their statuses.
 */
namespace Torderel.Framework.ActionModel
{
    public interface IActionManager
    {
        /// <summary>Asks every active context for the status of its actions.</summary>
        void QueryStatus();

        /// <summary>Asks the one context for the status of its actions.</summary>
        void QueryStatus(object actionContext);

        /// <summary>The status of the action found by the last query, or null.</summary>
        CommandStatusQueryResult GetStatus(string action);

        /// <summary>Runs the action on the active contexts; false when none has a target for it
        /// or its status forbids it.</summary>
        bool Execute(string action);

        /// <summary>Runs the action as Execute does, handing the parameter to targets that take one.</summary>
        bool Execute(string action, object parameter);
    }
}
