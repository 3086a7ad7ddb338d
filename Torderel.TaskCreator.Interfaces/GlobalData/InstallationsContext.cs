/*
 * What a task creator run does with the tasks: install (create or update) them or remove them.
 */
namespace Torderel.TaskCreator.Interfaces.GlobalData
{
    public enum InstallationsContext
    {
        Install,
        Remove
    }
}
