/*
 * A row of the employee picker: the employee's number and name.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseEmployee
    {
        string Number { get; }

        string Name { get; }
    }
}
