/*
 * The employees of the office that the index masks read.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Employee
{
    public interface IEmployeeDataAccess
    {
    }
}
