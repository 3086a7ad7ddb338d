/*
 * A row of the cost-unit picker of a company: number and name.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseCompanyCostUnit
    {
        string Number { get; }

        string Name { get; }
    }
}
