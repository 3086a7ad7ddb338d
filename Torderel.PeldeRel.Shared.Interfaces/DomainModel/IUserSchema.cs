/*
 * A user of the archive (Saperion's user table), as the data layer reads and writes it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface IUserSchema : IDmsBaseDto
    {
        int Identifier { get; set; }

        string LoginName { get; set; }

        string LongName { get; set; }

        string FullName { get; set; }

        string EmployeeNumber { get; set; }

        int SysIndexState { get; set; }
    }
}
