/*
 * A row of the case-file picker: register number, rubrum and the numbers of its client and order.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseCasefile
    {
        string Number { get; }

        string Rubrum { get; }

        string ClientNumber { get; }

        string OrderYearNumber { get; }
    }
}
