/*
 * Lets the user browse for a business partner of the selected company and selects it in the
 * company mask, copying it into the document system first when the mask does not know it yet.
 * OnRunStarted loads the data-transfer plug-in, opens the browsing window and reads the chosen ID
 * back from the browsing info. AddBrowsedCompanyPartnerToDms then either reuses a partner already
 * in the mask's list or runs the transfer, reloads the partner and adds it to the mask. The
 * injected mask presentation is the state every step reads and updates, and each service is
 * fetched lazily from the work item's services.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DMSStammdatenUMarkt.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.UserMode;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Sdd.UI.ClientInterfaces;
using IWorkItemManager = Torderel.Framework.WorkItemModel.IWorkItemManager;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company
{
  public sealed class BrowseBusinessPartnerWorkItem : UIWorkItem
  {
    #region Fields
    /// <summary>
    /// Each field caches the service resolved by its property below on first use; a null result is
    /// not kept, so the lookup repeats on the next access.
    /// </summary>
    private IMessageManager messageManager;
    private IBusinessPartnerManager businessPartnerManager;
    private IWorkItemManager workItemManager;
    private ISddBrowsingManager sddBrowsingManager;
    private IWindowPresentationService windowPresentationService;
    private IPlugInManager plugInManager;
    #endregion

    #region Constructor
    public BrowseBusinessPartnerWorkItem([Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
    {
      CompanyMaskPresentation = companyMaskPresentation;
    }
    #endregion Constructor

    #region Properties

    private CompanyMaskPresentation CompanyMaskPresentation { get; set; }

    private IMessageManager MessageManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          var result = messageManager ?? (messageManager = Services.Get<IMessageManager>());
          Tracer.SetMethodReturnValue(result);
          return result;
        }
      }
    }

    private IWorkItemManager WorkItemManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          var result = workItemManager ?? (workItemManager = Services.Get<IWorkItemManager>());
          Tracer.SetMethodReturnValue(result);
          return result;
        }
      }
    }

    private IBusinessPartnerManager BusinessPartnerManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          var result = businessPartnerManager ?? (businessPartnerManager = Services.Get<IBusinessPartnerManager>());
          Tracer.SetMethodReturnValue(result);
          return result;
        }
      }
    }

    private ISddBrowsingManager SddBrowsingManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          var result = sddBrowsingManager ?? (sddBrowsingManager = Services.Get<ISddBrowsingManager>());
          Tracer.SetMethodReturnValue(result);
          return result;
        }
      }
    }

    private IWindowPresentationService WindowPresentationService
    {
      get
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          var result = windowPresentationService ?? (windowPresentationService = Services.Get<IWindowPresentationService>());
          Tracer.SetMethodReturnValue(result);
          return result;
        }
      }
    }

    private IPlugInManager PlugInManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          var result = plugInManager ?? (plugInManager = Services.Get<IPlugInManager>());
          Tracer.SetMethodReturnValue(result);
          return result;
        }
      }
    }
    #endregion Properties

    #region Event Handling
    protected override void OnRunStarted()
    {
      try
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          // Loading must come first because DoBusinessPartnerDataTransfer asks the work item
          // manager for IDataTransferWorkItem; on failure the user gets a message and no browsing
          // window opens.
          if (!LoadDataTransferPlugIn())
          {
            MessageManager.Show("DKO10047");
            return; // Das Plugin DMSStammdatenUMarkt konnte nicht gestartet werden.
          }

          var businessPartnerTypes = BusinessPartnerTypesParser.Parse(CompanyMaskPresentation.SelectedBusinessPartnerType);
          var info = SddBrowsingManager.GetBusinessPartnerBrowsingInfo(CompanyMaskPresentation.SelectedCompany, businessPartnerTypes);
          // info is read again after this call returns, so the chosen IDs come from the same
          // object; when Ids is null the method ends and the mask stays unchanged.
          WindowPresentationService.ShowBrowsing(info, this);

          if (info.Ids != null)
          {
            // Only the first ID counts, and it goes through ToString and TryParse, so an ID that
            // does not form a GUID is dropped without an error.
            var id = info.Ids.First();
            if (id != null)
            {
              Guid businessPartnerGuid;
              var parse = Guid.TryParse(id.ToString(), out businessPartnerGuid);
              if (parse)
              {
                // The company GUID comes from the browsing info's custom parameters, while the
                // company number used elsewhere stays SelectedCompany; both reach the data
                // transfer.
                var companyGuid = Guid.Parse(info.CustomParameters["Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.GeschaeftspartnerBrowsing.Firma"].ToString());
                AddBrowsedCompanyPartnerToDms(companyGuid, businessPartnerGuid, businessPartnerTypes);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure, including a loading error other than PlugInException, is traced and
        // rethrown to the caller.
        Tracer.Error(Namespace.TraceCategory, ex);
        throw;
      }
    }
    #endregion Event Handling

    /// <summary>
    /// Existing partners are matched by number, not GUID. Without a match the partner is
    /// transferred, re-read by company number and partner number, added to the mask and the list
    /// refreshed. The selection changes only when a partner object was found or created; after a
    /// failed transfer or re-read it stays as it was.
    /// </summary>
    private void AddBrowsedCompanyPartnerToDms(Guid companyGuid, Guid businessPartnerGuid, BusinessPartnerTypes businessPartnerType)
    {
      var businessPartnerNumber = SddBrowsingManager.GetBusinessPartnerNumberById(businessPartnerGuid, businessPartnerType);
      var tmpBusinessPartner = CompanyMaskPresentation.BusinessPartners.OfType<IBusinessPartner>().FirstOrDefault(x => x.Number == businessPartnerNumber);
      if (tmpBusinessPartner == null)
      {
        var tranferSuccessfull = DoBusinessPartnerDataTransfer(companyGuid, businessPartnerGuid);
        // The failed transfer has already been traced and shown to the user, so this just leaves
        // the selection alone.
        if (!tranferSuccessfull)
        {
          return;
        }

        tmpBusinessPartner = BusinessPartnerManager.GetBusinessPartner(CompanyMaskPresentation.SelectedCompany, businessPartnerNumber);
        if (tmpBusinessPartner != null)
        {
          // The dictionary is updated before the refresh; if the company number is not a key
          // there, nothing is added but the refresh still runs.
          AddBusinessPartnerForCompany(CompanyMaskPresentation.SelectedCompany, tmpBusinessPartner);
          CompanyMaskPresentation.RefreshBusinessPartners();
        }
        else
        {
          Tracer.Error(Namespace.TraceCategory, "Per Stammdatenübernahme erstellter Geschäftspartner konnte in der DB nicht gefunden werden.");
          MessageManager.Show("DKO10048");
        }
      }

      if (tmpBusinessPartner != null)
      {
        CompanyMaskPresentation.SelectedBusinessPartner = tmpBusinessPartner.ID;
      }
    }

    /// <summary>
    /// Returns false only for a PlugInException, which is traced; any other exception from loading
    /// or activation goes on to OnRunStarted.
    /// </summary>
    private bool LoadDataTransferPlugIn()
    {
      try
      {
        PlugInManager.LoadPlugIn("DMSStammdatenUMarkt.PlugIn");
        PlugInManager.ActivatePlugIns();
        return true;
      }
      catch (PlugInException ex)
      {
        Tracer.ErrorException(Namespace.TraceCategory, ex);
      }

      return false;
    }

    private bool DoBusinessPartnerDataTransfer(Guid companyGuid, Guid businessPartnerGuid)
    {
      var dtWorkItem = WorkItemManager.GetWorkItem<IDataTransferWorkItem>(this);

      // MandantNr converts the selected company string with Convert.ToInt32, so "1001" becomes
      // 1001 and a non-numeric value throws a FormatException.
      var dataTransferOptions = new DataTransferOptions
      {
        GeschaeftspartnerEnabled = true,
        GeschaeftspartnerJahr = CompanyMaskPresentation.SelectedYearOfAssessment,
        GeschaeftspartnerGuid = businessPartnerGuid.ToString(),
        MandantNr = Convert.ToInt32(CompanyMaskPresentation.SelectedCompany),
        MandantGuid = companyGuid
      };

      var dataTransferResult = dtWorkItem.RunDataTransfer(dataTransferOptions);
      // Any result code other than Ok is a failure: it is traced, the user gets a message and
      // false tells the caller to stop.
      if (dataTransferResult.ResultCode != ResultCode.Ok)
      {
        Tracer.Error(Namespace.TraceCategory, dataTransferResult.ResultCode);
        MessageManager.Show("DKO10048");
        return false;
      }

      return true;
    }

    private void AddBusinessPartnerForCompany(string companyNumber, IBusinessPartner businessPartner)
    {
      using (var traceScope = new TraceScope(Interface.OfficeComponent.WorkflowModule.CreateNewIndexData, "AddBusinessPartnerForCompany"))
      {
        // A company missing from the dictionary is skipped without a message, and Done is then not
        // called on the trace scope.
        if (!CompanyMaskPresentation.BusinessPartnerDictionary.ContainsKey(companyNumber))
        {
          return;
        }

        // Partners are grouped per company number and within it per Satzart; the new one is
        // appended to the group for its own Satzart.
        CompanyMaskPresentation.BusinessPartnerDictionary[companyNumber][businessPartner.Satzart].Add(businessPartner);
        traceScope.Done();
      }
    }
  }
}
