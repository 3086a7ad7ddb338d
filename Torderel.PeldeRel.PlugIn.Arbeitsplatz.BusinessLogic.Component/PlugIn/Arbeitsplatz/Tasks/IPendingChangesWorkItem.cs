/*
 * The work item of the user's pending tasks, which the workplace starts when the application
 * closes.
 */
namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.Tasks
{
    public interface IPendingChangesWorkItem
    {
        void ActivateEntryPoint();
    }
}
