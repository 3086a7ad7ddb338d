/*
 * Writes a client together with the company, branch and subject group it refers to, all within one
 * transaction. Insert, Update and Save each open a recorder scope and a connection handler, begin
 * a transaction, store the referenced records through SaveChildDtos, then write the client through
 * the base class and commit.
 */
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
{
  [Torderel.PeldeRel.Shared.Interfaces.DmsService(typeof(Torderel.PeldeRel.Shared.Interfaces.DomainModel.IClient), Argument="IClient_CompositeService")]
  public sealed class ClientDataModelCompositeService : DmsDataModelCompositeService<IClient>
  {
    /// <summary>
    /// Fetched from DataModelAccessService on first read and cached. The subject group and company
    /// accessors below work the same way.
    /// </summary>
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


    public override void Insert(IClient client)
    {
      using (DmsRecorder.RecordScope(OpCodes.ClientDataModelCompositeServiceModule.Insert))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        // The referenced records are stored before the client, as in the order service. If any
        // save throws, the commit is skipped.
        SaveChildDtos(client);

        base.Insert(client);

        connectionHandler.CommitTransaction();
      }
    }

    public override void Update(IClient client)
    {
      using (DmsRecorder.RecordScope(OpCodes.ClientDataModelCompositeServiceModule.Update))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        SaveChildDtos(client);

        base.Update(client);

        connectionHandler.CommitTransaction();
      }
    }

    public override void Save(IClient client)
    {
      using (DmsRecorder.RecordScope(OpCodes.ClientDataModelCompositeServiceModule.Save))
      using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
      {
        connectionHandler.BeginTransaction();

        SaveChildDtos(client);


        base.Save(client);

        connectionHandler.CommitTransaction();
      }
    }
    /// <summary>
    /// Saves the company first, then the branch, then the subject group, each only when the
    /// client's property is not null. No back-reference to the client is set on them, unlike the
    /// children in the company service.
    /// </summary>
    private void SaveChildDtos(IClient client)
    {
      if (client.Company != null)
      {
        CompanyDataModelAccess.Save(client.Company);
      }

      if (client.Branch != null)
      {
        BranchDataModelAccess.Save(client.Branch);
      }

      if (client.SubjectGroup != null)
      {
        SubjectGroupDataModelAccess.Save(client.SubjectGroup);
      }


    }


  }
}
