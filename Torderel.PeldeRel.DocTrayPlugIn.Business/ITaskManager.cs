/*
 * The task manager of the host: creates a follow-up task linked to a filed document.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ITaskManager
    {
        void CreateTask(ITaskInformation taskInformation);
    }
}
