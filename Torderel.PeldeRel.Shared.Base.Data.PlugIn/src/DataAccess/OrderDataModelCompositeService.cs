/*
 * Writes an order along with the cost centre, branch, subject group, company and client it refers
 * to, all in one transaction. Insert, Update and Save share one shape: open a recorder scope and a
 * connection handler, begin a transaction, save the referenced records through SaveChildDtos,
 * write the order through the base class, and commit. Unlike the company service, the referenced
 * records go first and the order last, and none of them is given a back-reference to the order.
 */
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
{
  [Torderel.PeldeRel.Shared.Interfaces.DmsService(typeof(Torderel.PeldeRel.Shared.Interfaces.DomainModel.IOrder), Argument="IOrder_CompositeService")]
  public sealed class OrderDataModelCompositeService : DmsDataModelCompositeService<IOrder>
  {
    /// <summary>
    /// Each data access below is fetched from DataModelAccessService on first read and then cached.
    /// A null result would be fetched again on the next read.
    /// </summary>
    private IDmsDataModelAccess<ICostCentre> _costCentreDataModelAccess;
    private IDmsDataModelAccess<ICostCentre> CostCentreDataModelAccess
    {
      get { return _costCentreDataModelAccess ?? (_costCentreDataModelAccess = DataModelAccessService.AsDataModelAccess<ICostCentre>()); }
    }

    private IDmsDataModelAccess<IBranch> _branchDataModelAccess;
    private IDmsDataModelAccess<IBranch> BranchDataModelAccess
    {
      get { return _branchDataModelAccess ?? (_branchDataModelAccess = DataModelAccessService.AsDataModelAccess<IBranch>()); }
    }

    private IDmsDataModelAccess<ISubjectGroup> _subjectGroupDataModelAccess;
    private IDmsDataModelAccess<ISubjectGroup> SubjectGroupDataModelAccess
    {
      get { return _subjectGroupDataModelAccess ?? (_subjectGroupDataModelAccess = DataModelAccessService.AsDataModelAccess<ISubjectGroup>()); }
    }

    private IDmsDataModelAccess<ICompany> _companyDataModelAccess;
    private IDmsDataModelAccess<ICompany> CompanyDataModelAccess
    {
      get { return _companyDataModelAccess ?? (_companyDataModelAccess = DataModelAccessService.AsDataModelAccess<ICompany>()); }
    }

    private IDmsDataModelAccess<IClient> _clientDataModelAccess;
    private IDmsDataModelAccess<IClient> ClientDataModelAccess
    {
      get { return _clientDataModelAccess ?? (_clientDataModelAccess = DataModelAccessService.AsDataModelAccess<IClient>()); }
    }


    public override void Insert(IOrder order)
    {
      using (DmsRecorder.RecordScope(OpCodes.OrderDataModelCompositeServiceModule.Insert))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        // Referenced records are stored before the order itself, so the order is written after
        // everything it points to. A failure in any of them means CommitTransaction is never
        // reached.
        SaveChildDtos(order);

        base.Insert(order);

        connectionHandler.CommitTransaction();
      }
    }

    public override void Update(IOrder order)
    {
      using (DmsRecorder.RecordScope(OpCodes.OrderDataModelCompositeServiceModule.Update))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        SaveChildDtos(order);

        base.Update(order);

        connectionHandler.CommitTransaction();
      }
    }

    public override void Save(IOrder order)
    {
      using (DmsRecorder.RecordScope(OpCodes.OrderDataModelCompositeServiceModule.Save))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        SaveChildDtos(order);


        base.Save(order);

        connectionHandler.CommitTransaction();
      }
    }
    /// <summary>
    /// Each reference is saved only when it is set, in the fixed order cost centre, branch, subject
    /// group, company, client. Null references are skipped without error, and the order is then
    /// written with whatever those properties hold.
    /// </summary>
    private void SaveChildDtos(IOrder order)
    {
      if (order.CostCentre != null)
      {
        CostCentreDataModelAccess.Save(order.CostCentre);
      }

      if (order.Branch != null)
      {
        BranchDataModelAccess.Save(order.Branch);
      }

      if (order.SubjectGroup != null)
      {
        SubjectGroupDataModelAccess.Save(order.SubjectGroup);
      }

      if (order.Company != null)
      {
        CompanyDataModelAccess.Save(order.Company);
      }

      if (order.Client != null)
      {
        ClientDataModelAccess.Save(order.Client);
      }


    }


  }
}
