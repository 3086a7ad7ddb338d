/*
 * Reads the rows of the cost-centre picker, optionally of one company (the filter record): how many match the filter text, the matching rows, an empty list, and the cost centre of a row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IDataBrowseCompanyCostCentreReader
    {
        int GetCompanyCostCentreCount(string filter, object filterDto);

        IList<IBrowseCompanyCostCentre> ReadBrowseCompanyCostCentres(string filter);

        IList<IBrowseCompanyCostCentre> ReadBrowseCompanyCostCentres(string filter, object filterDto);

        IList<IBrowseCompanyCostCentre> GetEmptyList();

        ICompanyCostCentre ReadCompanyCostCentreByBrowseCompanyCostCentre(IBrowseCompanyCostCentre browseCompanyCostCentre);
    }
}
