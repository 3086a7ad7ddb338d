/*
 * A row of the debtor and creditor picker: account number and name.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseDebCred
    {
        string Number { get; }

        string Name { get; }
    }
}
