/*
 * The installed environments a grid column can ask for; AllEnvironments asks for none.
 */
namespace PeldeRel.Notification.Interface
{
    public enum InstalledEnvironments
    {
        AllEnvironments
    }
}
