/*
 * How a drop-down list of the masks finds the entry the user types: by its number or its name.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms
{
    public enum DmsDropDownSearchStrategy
    {
        ByNumber,
        ByDescription
    }
}
