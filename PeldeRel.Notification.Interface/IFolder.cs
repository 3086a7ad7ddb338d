/*
 * A folder of the explorer that can be deleted.
 */
namespace PeldeRel.Notification.Interface
{
    public interface IFolder
    {
        void Delete();
    }
}
