/*
 * Stand-in for an installed component as the host framework's environment manager describes it
 * (Torderel.Framework.Environment.IComponent): whether it is installed and its active data paths.
 */
namespace Torderel.Framework.Environment
{
    public interface IComponent
    {
        bool IsSuccessfullyInstalled();

        /// <summary>The active data path of the given name, or an empty string.</summary>
        string GetActiveDataPath(string name);
    }
}
