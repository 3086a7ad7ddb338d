/*
 * Reads the rows of the cost-unit picker, optionally of one company (the filter record): how many match the filter text, the matching rows, an empty list, and the cost unit of a row.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IDataBrowseCompanyCostUnitReader
    {
        int GetCompanyCostUnitCount(string filter, object filterDto);

        IList<IBrowseCompanyCostUnit> ReadBrowseCompanyCostUnits(string filter);

        IList<IBrowseCompanyCostUnit> ReadBrowseCompanyCostUnits(string filter, object filterDto);

        IList<IBrowseCompanyCostUnit> GetEmptyList();

        ICompanyCostUnit ReadCompanyCostCentreByBrowseCompanyCostCentre(IBrowseCompanyCostUnit browseCompanyCostUnit);
    }
}
