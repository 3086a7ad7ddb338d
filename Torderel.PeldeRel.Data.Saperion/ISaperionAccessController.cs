/*
 * The archive access service of the shared data layer, as a service the notification's settings
 * manager looks up; it calls none of its members.
 */
namespace Torderel.PeldeRel.Data.Saperion
{
    public interface ISaperionAccessController
    {
    }
}
