/*
 * Writes a company together with its cost centres, branches and subject groups inside one
 * transaction on the shared connection. Insert, Update and Save share one shape: open a recorder
 * scope and a connection handler, begin a transaction, write the company through the base class,
 * pass it to SaveChildDtos, then commit. The child data accesses are fetched on first use and
 * cached in private fields for the life of the instance.
 */
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
{
  [Torderel.PeldeRel.Shared.Interfaces.DmsService(typeof(Torderel.PeldeRel.Shared.Interfaces.DomainModel.ICompany), Argument="ICompany_CompositeService")]
  public sealed class CompanyDataModelCompositeService : DmsDataModelCompositeService<ICompany>
  {
    private IDmsDataModelAccess<IBranch> _branchDataModelAccess;
    /// <summary>
    /// Fetched from DataModelAccessService the first time it is read and kept afterwards. Because
    /// of the ?? test, a null result would be requested again on the next read. The other two
    /// accessors follow the same pattern.
    /// </summary>
    private IDmsDataModelAccess<IBranch> BranchDataModelAccess
    {
      get { return _branchDataModelAccess ?? (_branchDataModelAccess = DataModelAccessService.AsDataModelAccess<IBranch>()); }
    }

    private IDmsDataModelAccess<ISubjectGroup> _subjectGroupDataModelAccess;
    private IDmsDataModelAccess<ISubjectGroup> SubjectGroupDataModelAccess
    {
      get { return _subjectGroupDataModelAccess ?? (_subjectGroupDataModelAccess = DataModelAccessService.AsDataModelAccess<ISubjectGroup>()); }
    }

    private IDmsDataModelAccess<ICostCentre> _costCentreDataModelAccess;
    private IDmsDataModelAccess<ICostCentre> CostCentreDataModelAccess
    {
      get { return _costCentreDataModelAccess ?? (_costCentreDataModelAccess = DataModelAccessService.AsDataModelAccess<ICostCentre>()); }
    }


    public override void Insert(ICompany company)
    {
      using (DmsRecorder.RecordScope(OpCodes.CompanyDataModelCompositeServiceModule.Insert))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        // The company is written before its children, so each child is saved after the company it
        // is linked to. If this or any child save throws, CommitTransaction below is never
        // reached.
        base.Insert(company);

        SaveChildDtos(company);

        connectionHandler.CommitTransaction();
      }
    }

    public override void Update(ICompany company)
    {
      using (DmsRecorder.RecordScope(OpCodes.CompanyDataModelCompositeServiceModule.Update))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        base.Update(company);

        SaveChildDtos(company);

        connectionHandler.CommitTransaction();
      }
    }

    public override void Save(ICompany company)
    {
      using (DmsRecorder.RecordScope(OpCodes.CompanyDataModelCompositeServiceModule.Save))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        base.Save(company);

        SaveChildDtos(company);

        connectionHandler.CommitTransaction();
      }
    }
    private void SaveChildDtos(ICompany company)
    {
      // The collections are walked in the order cost centres, branches, subject groups, and null
      // entries are skipped. Every non-null child has its Company overwritten with this company
      // before it is saved.
      foreach (ICostCentre childDtoToSave in company.CostCentres)
      {

        if (childDtoToSave != null)
        {
          childDtoToSave.Company = company;
          CostCentreDataModelAccess.Save(childDtoToSave);
        }
      }


      foreach (IBranch childDtoToSave in company.Branches)
      {

        if (childDtoToSave != null)
        {
          childDtoToSave.Company = company;
          BranchDataModelAccess.Save(childDtoToSave);
        }
      }


      foreach (ISubjectGroup childDtoToSave in company.SubjectGroups)
      {

        if (childDtoToSave != null)
        {
          childDtoToSave.Company = company;
          SubjectGroupDataModelAccess.Save(childDtoToSave);
        }
      }


    }


  }
}
