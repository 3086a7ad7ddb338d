/*
 * Stand-in for an installed component as the host framework's environment manager describes it
 * (Torderel.Framework.Environment.IComponent): whether it is installed, its active data paths and
 * its local program folder.
 */
namespace Torderel.Framework.Environment
{
    public interface IComponent
    {
        bool IsSuccessfullyInstalled();

        /// <summary>The active data path of the given name, or an empty string.</summary>
        string GetActiveDataPath(string name);

        /// <summary>The component's program folder on this machine, or an empty string.</summary>
        string ProgPathLocal { get; }

        /// <summary>The component's data folder (the active data path Data), or an empty string.</summary>
        string ActiveDataPathData { get; }

        /// <summary>The installed version of the component, or an empty string.</summary>
        string CompVersion { get; }
    }
}
