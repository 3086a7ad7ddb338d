/*
 * The data of the master-data system (SDD) that the index masks read.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd
{
    public interface ISddDataAccess
    {
    }
}
