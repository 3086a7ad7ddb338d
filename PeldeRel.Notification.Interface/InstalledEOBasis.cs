/*
 * The Eo bases a grid column can ask for; AllEOBases asks for none.
 */
namespace PeldeRel.Notification.Interface
{
    public enum InstalledEOBasis
    {
        AllEOBases
    }
}
