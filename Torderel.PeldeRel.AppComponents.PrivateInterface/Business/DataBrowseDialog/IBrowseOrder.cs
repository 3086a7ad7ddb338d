/*
 * A row of the order picker: the order's year number, name and client number.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseOrder
    {
        string YearNumber { get; }

        string Name { get; }

        string ClientNumber { get; }
    }
}
