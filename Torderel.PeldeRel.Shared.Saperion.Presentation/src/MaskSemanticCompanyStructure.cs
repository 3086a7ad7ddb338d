/*
 * Fills the company, branch, cost centre and subject group name and number fields of an index mask
 * from the Ids entered in it, or blanks all of them when no company Id is present. Execute checks
 * for a null mask and passes control to ExecuteSemanticForMask. That method reads the triggering
 * field's value as the company Id, looks the company up and then resolves the other three Ids
 * already on the mask. Each lookup goes through a persistence service that is fetched from
 * DmsServiceProvider on first use and kept in a field for the life of the instance.
 */
using System;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
  /// <summary>
  /// If the selected company Id changes the appropriate name fields wihtin the index mask will be set.
  /// Same counts for branch, cost centre and subject group.
  /// </summary>
  [DmsService(typeof(IMaskSemanticBase), Argument = "CompanyStructure_MaskSemantic")]
  public class MaskSemanticCompanyStructure : MaskBaseService, IMaskSemanticBase
  {
    /// <summary>
    /// Filled lazily by CompanyPersistenceService, so the service is not requested from the
    /// provider until the first company lookup.
    /// </summary>
    private ICompanyPersistenceService _companyPersistenceService;
    /// <summary>
    /// Gets the company persistence service.
    /// </summary>
    /// <value>
    /// The company persistence service.
    /// </value>
    private ICompanyPersistenceService CompanyPersistenceService
    {
      get { return _companyPersistenceService ?? (_companyPersistenceService = DmsServiceProvider.GetService<ICompanyPersistenceService>()); }
    }

    /// <summary>
    /// Like the company service, this is only resolved when a non-empty branch Id has to be looked
    /// up, so masks without one never request it.
    /// </summary>
    private IBranchPersistenceService _branchPersistenceService;
    /// <summary>
    /// Gets the branch persistence service.
    /// </summary>
    /// <value>
    /// The branch persistence service.
    /// </value>
    private IBranchPersistenceService BranchPersistenceService
    {
      get { return _branchPersistenceService ?? (_branchPersistenceService = DmsServiceProvider.GetService<IBranchPersistenceService>()); }
    }

    private ICostCentrePersistenceService _costCentrePersistenceService;
    /// <summary>
    /// Gets the cost centre persistence service.
    /// </summary>
    /// <value>
    /// The cost centre persistence service.
    /// </value>
    private ICostCentrePersistenceService CostCentrePersistenceService
    {
      get { return _costCentrePersistenceService ?? (_costCentrePersistenceService = DmsServiceProvider.GetService<ICostCentrePersistenceService>()); }
    }

    private ISubjectGroupPersistenceService _subjectGroupPersistenceService;
    /// <summary>
    /// Gets the subject group persistence service.
    /// </summary>
    /// <value>
    /// The subject group persistence service.
    /// </value>
    private ISubjectGroupPersistenceService SubjectGroupPersistenceService
    {
      get { return _subjectGroupPersistenceService ?? (_subjectGroupPersistenceService = DmsServiceProvider.GetService<ISubjectGroupPersistenceService>()); }
    }

    /// <summary>
    /// Executes the semantic for the given mask.
    /// </summary>
    /// <param name="sourceField">The source field.</param>
    /// <param name="nativeMask">The native mask.</param>
    public void Execute(string sourceField, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
    {
      bool result = false;

      // With a null mask nothing is read or written.
      if (nativeMask != null)
      {
        result = ExecuteSemanticForMask(sourceField, nativeMask);
      }
    }

    /// <summary>
    /// Executes the semantic functionality for given mask object.
    /// </summary>
    /// <param name="sourceField">The source field.</param>
    /// <param name="nativeMask">The native mask.</param>
    /// <returns>Status of semantic execution.</returns>
    private bool ExecuteSemanticForMask(string sourceField, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
    {
      bool result = false;

      string companyId = string.Empty;
      if (!string.IsNullOrEmpty(sourceField))
      {
        // The value of whichever field triggered the semantic is taken as the company Id. A null
        // or empty source field leaves the Id empty, which leads to the clearing branch below.
        companyId = GetSafeFieldValue(sourceField, nativeMask);
      }

      // For example, an Id of "12" goes to the lookup, while an empty Id clears every name, number
      // and Id field.
      if (!string.IsNullOrEmpty(companyId))
      {
        ICompany company = GetCompanyById(companyId);

        // If the Id does not parse, matches no company, or the company has an Identifier of 0 or
        // below, all fields stay as they were and the method returns false.
        if (company != null && company.Identifier > 0)
        {
          result = SetFieldByName(MaskConstants.FieldNames.Company.Name, nativeMask, company.Name);
          // The &= operator is the non-short-circuit boolean AND, so every later field is still
          // written after one failure. For example, true & false gives false, and the remaining
          // sets run anyway.
          result &= SetFieldByName(MaskConstants.FieldNames.Company.Number, nativeMask, company.Number);

          // get required Id fields
          string branchId = GetSafeFieldValue(MaskConstants.FieldNames.Branch.Id, nativeMask);
          // The branch, cost centre and subject group Ids are read from the mask itself, not from
          // the company, so a change of company re-resolves whatever Ids are currently entered.
          string costCentreId = GetSafeFieldValue(MaskConstants.FieldNames.CostCentre.Id, nativeMask);
          string subjectGroupId = GetSafeFieldValue(MaskConstants.FieldNames.SubjectGroup.Id, nativeMask);

          // An empty or unknown branch Id leaves the branch name and number untouched rather than
          // clearing them. The same holds for cost centre and subject group below.
          if (!string.IsNullOrEmpty(branchId))
          {
            IBranch branch = GetBranchById(branchId);
            if (branch != null)
            {
              result &= SetFieldByName(MaskConstants.FieldNames.Branch.Name, nativeMask, branch.Name);
              result &= SetFieldByName(MaskConstants.FieldNames.Branch.Number, nativeMask, branch.Number);
            }
          }

          if (!string.IsNullOrEmpty(costCentreId))
          {
            ICostCentre costCentre = GetCostCentreById(costCentreId);
            if (costCentre != null)
            {
              result &= SetFieldByName(MaskConstants.FieldNames.CostCentre.Name, nativeMask, costCentre.Name);
              result &= SetFieldByName(MaskConstants.FieldNames.CostCentre.Number, nativeMask, costCentre.Number);
            }
          }

          if (!string.IsNullOrEmpty(subjectGroupId))
          {
            ISubjectGroup subjectGroup = GetSubjectGroupById(subjectGroupId);
            if (subjectGroup != null)
            {
              result &= SetFieldByName(MaskConstants.FieldNames.SubjectGroup.Name, nativeMask, subjectGroup.Name);
              result &= SetFieldByName(MaskConstants.FieldNames.SubjectGroup.Number, nativeMask, subjectGroup.Number);
            }
          }
        }
      }
      else
      {
        // The names and numbers are blanked first and the four Id fields last, including the
        // company Id field itself.
        result = SetFieldByName(MaskConstants.FieldNames.Company.Name, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.Company.Number, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.Branch.Name, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.Branch.Number, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.CostCentre.Name, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.CostCentre.Number, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.SubjectGroup.Name, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.SubjectGroup.Number, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.Company.Id, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.Branch.Id, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.CostCentre.Id, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.SubjectGroup.Id, nativeMask, string.Empty);
      }

      return result;
    }

    /// <summary>
    /// Gets the company by identifier.
    /// </summary>
    /// <param name="companyId">The company identifier.</param>
    /// <returns>The company entitiy.</returns>
    private ICompany GetCompanyById(string companyId)
    {
      int convertedId;
      ICompany company = null;

      // Company Ids are numeric. A value such as "12a" fails TryParse, so no query is made and
      // null is returned.
      bool isValid = Int32.TryParse(companyId, out convertedId);

      if (isValid)
      {
        // Returns whatever the persistence service yields for this predicate; the caller treats
        // null as not found.
        company = CompanyPersistenceService.GetCompany(c => c.Identifier == convertedId);
      }

      return company;
    }

    /// <summary>
    /// Gets the branch by identifier.
    /// </summary>
    /// <param name="branchId">The branch identifier.</param>
    /// <returns>The branch entitiy.</returns>
    private IBranch GetBranchById(string branchId)
    {
      // Unlike the company lookup, branch Ids are compared as strings without parsing. Cost
      // centres and subject groups are matched the same way.
      return BranchPersistenceService.GetBranch(b => b.Identifier == branchId);
    }

    /// <summary>
    /// Gets the cost centre by identifier.
    /// </summary>
    /// <param name="costCentreId">The cost centre identifier.</param>
    /// <returns>The cost centre entitiy.</returns>
    private ICostCentre GetCostCentreById(string costCentreId)
    {
      return CostCentrePersistenceService.GetCostCentre(cc => cc.Identifier == costCentreId);
    }

    /// <summary>
    /// Gets the subject group by identifier.
    /// </summary>
    /// <param name="subjectGroupId">The subject group identifier.</param>
    /// <returns>The subject group entitiy.</returns>
    private ISubjectGroup GetSubjectGroupById(string subjectGroupId)
    {
      return SubjectGroupPersistenceService.GetSubjectGroup(sg => sg.Identifier == subjectGroupId);
    }
  }
}
