/*
 * A row of the nominal-account picker of a company: account number and name.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseCompanyNominalAccount
    {
        string Number { get; }

        string Name { get; }
    }
}
