/*
 * The task creator's work item: installs, updates or removes the scheduled tasks that the
 * arguments or the task configuration file describe.
 */
using Torderel.TaskCreator.Interfaces.GlobalData;

namespace Torderel.TaskCreator.Interfaces
{
    public interface ITorderelTaskCreatorWorkItem
    {
        void RunParametrized(string[] arguments, InstallationsContext installationsContext, TaskConfigContext taskConfigContext, string konfigPath);
    }
}
