/*
 * A row of the cost-centre picker of a company: number and name.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseCompanyCostCentre
    {
        string Number { get; }

        string Name { get; }
    }
}
