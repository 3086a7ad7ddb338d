/*
 * The levels of the filing plan: area, folder and register.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public enum DmsFilingPlanObjectType
    {
        None,
        Area,
        Folder,
        Register
    }
}
