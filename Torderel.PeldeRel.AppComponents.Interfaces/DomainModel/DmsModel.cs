/*
 * The DMS models a multi-index partner setup can be given for.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public enum DmsModel
    {
        Classic
    }
}
