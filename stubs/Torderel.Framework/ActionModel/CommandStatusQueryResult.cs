/*
 * Stand-in for the host framework's answer of an action status handler (Torderel.Framework
 * .ActionModel.CommandStatusQueryResult).
 */
namespace Torderel.Framework.ActionModel
{
    public class CommandStatusQueryResult
    {
        public CommandStatusQueryResult(string action)
        {
            Action = action;
        }

        public string Action { get; }

        public bool Executable { get; set; } = true;

        public bool Visible { get; set; } = true;
    }
}
