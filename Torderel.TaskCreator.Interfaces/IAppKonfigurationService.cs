/*
 * The application configuration of the task creator. The work item keeps a field of this type but
 * calls nothing of it; the start reads the configuration itself.
 */
namespace Torderel.TaskCreator.Interfaces
{
    public interface IAppKonfigurationService
    {
    }
}
