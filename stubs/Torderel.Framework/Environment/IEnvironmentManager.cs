/*
 * Stand-in for the host framework's environment manager (Torderel.Framework.Environment
 * .IEnvironmentManager): the components installed on this machine, by component id.
 */
namespace Torderel.Framework.Environment
{
    public interface IEnvironmentManager
    {
        /// <summary>The component with the id, or null when it is not installed.</summary>
        IComponent GetComponent(string componentId);
    }
}
