/*
 * Reconciles the DMS companies, branches, cost centres, subject groups and clients with the master
 * data system by giving each the matching GUID, then sets a flag so the run is not repeated.
 * ExecuteAssignGuid is the only entry point that does work: it checks the flag, checks the user's
 * rights and the environment, and then runs one step per master data system variant. Each step
 * fills its own TransferResult, and these results are merged into one global result. Errors on
 * single records are written to the protocol and recorded in a result, so the run goes on.
 * Cancellation from the wait dialog is checked between steps and between companies. The flag is
 * set only when the merged result is Success.
 */
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
	/// <summary>
	/// Service registered under IGuidAssignManager. It holds no state of its own apart from cached
	/// service references, so repeated calls to ExecuteAssignGuid start from a fresh result each
	/// time.
	/// </summary>
	[Service(typeof(IGuidAssignManager))]
	public sealed class GuidAssignManager : IGuidAssignManager
	{
		#region Fields

		/// <summary>
		/// The only dependency injected through the constructor; every other service is resolved
		/// lazily from its Services collection by the properties below.
		/// </summary>
		private readonly WorkItem workItem;
		/// <summary>
		/// Each of these cache fields stays null until its matching property is first read, and
		/// from then on it holds the resolved service.
		/// </summary>
		private IMessageManager _messageManager;
		private IResourceDataManager resourceDataManager;
		private IBranchPersistenceService _branchPersistenceService;
		private IClientPersistenceService _clientPersistenceService;
		private ICompanyPersistenceService _companyPersistenceService;
		private ICostCentrePersistenceService _costCentrePersistenceService;
		private ISubjectGroupPersistenceService _subjectGroupPersistenceService;
		private ISysTorderelPersistenceService _sysTorderelPersistenceService;
		private IConfigurationService _configurationService;
		private IEnvironmentService _environmentService;
		private IIdGuidMappingDataProvider _idGuidMappingDataProvider;
		private IMasterDataTransferManager _masterDataTransferManager;
		private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

		#endregion

		#region CTR

		/// <summary>
		/// Initializes a new instance of the <see cref="GuidAssignManager"/> class.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		public GuidAssignManager([ServiceDependency] WorkItem workItem)
		{
			// No service is resolved here, so building the manager works even before the other
			// services are registered.
			this.workItem = workItem;
		}

		#endregion

		#region Properties

		private IResourceDataManager ResourceDataManager
		{
			// Resolves the service on first access and stores it in the field, so later reads
			// return the same instance without another lookup. Every property in this region uses
			// this same pattern.
			get { return resourceDataManager ?? (resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
		}

		private IEnvironmentService EnvironmentService
		{
			get { return _environmentService ?? (_environmentService = workItem.Services.Get<IEnvironmentService>(true)); }
		}

		private IConfigurationService ConfigurationService
		{
			get { return _configurationService ?? (_configurationService = workItem.Services.Get<IConfigurationService>(true)); }
		}

		private ICompanyPersistenceService CompanyPersistenceService
		{
			get { return _companyPersistenceService ?? (_companyPersistenceService = workItem.Services.Get<ICompanyPersistenceService>(true)); }
		}

		private IBranchPersistenceService BranchPersistenceService
		{
			get { return _branchPersistenceService ?? (_branchPersistenceService = workItem.Services.Get<IBranchPersistenceService>(true)); }
		}

		private ISubjectGroupPersistenceService SubjectGroupPersistenceService
		{
			get { return _subjectGroupPersistenceService ?? (_subjectGroupPersistenceService = workItem.Services.Get<ISubjectGroupPersistenceService>(true)); }
		}

		private ICostCentrePersistenceService CostCentrePersistenceService
		{
			get { return _costCentrePersistenceService ?? (_costCentrePersistenceService = workItem.Services.Get<ICostCentrePersistenceService>(true)); }
		}

		private IClientPersistenceService ClientPersistenceService
		{
			get { return _clientPersistenceService ?? (_clientPersistenceService = workItem.Services.Get<IClientPersistenceService>(true)); }
		}

		private IMessageManager MessageManager
		{
			get { return _messageManager ?? (_messageManager = workItem.Services.Get<IMessageManager>(true)); }
		}

		private ISysTorderelPersistenceService SysTorderelPersistenceService
		{
			get { return _sysTorderelPersistenceService ?? (_sysTorderelPersistenceService = workItem.Services.Get<ISysTorderelPersistenceService>(true)); }
		}

		private IIdGuidMappingDataProvider IdGuidMappingDataProvider
		{
			get { return _idGuidMappingDataProvider ?? (_idGuidMappingDataProvider = workItem.Services.Get<IIdGuidMappingDataProvider>(true)); }
		}

		private IMasterDataTransferManager MasterDataTransferManager
		{
			get { return _masterDataTransferManager ?? (_masterDataTransferManager = workItem.Services.Get<IMasterDataTransferManager>(true)); }
		}

		private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
		{
			// Used by nearly every method to write protocol headers, warnings, errors and final
			// results, and to set the matching code on the TransferResult passed to it.
			get { return _protocolMasterDataTransferManager ?? (_protocolMasterDataTransferManager = workItem.Services.Get<IProtocolMasterDataTransferManager>(true)); }
		}

		#endregion

		#region IGuidAssignManager

		/// <summary>
		/// Checks the need guid assignment.
		/// </summary>
		/// <returns></returns>
		public bool CheckNeedsGuidAssignment()
		{
			// Returns true while the GuidIdMapping flag in the configuration's SysTorderel is
			// still false, meaning no successful assignment has been recorded yet.
			// ExecuteAssignGuid uses this as its first gate.
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.CheckNeedsGuidAssignment, traceCategory: Namespace.TraceCategory, sender: this))
			{
				try
				{
					var sysTorderel = ConfigurationService.GetSysTorderel();

					// The flag is the only input, so for example GuidIdMapping = false gives true,
					// and GuidIdMapping = true gives false.
					if (!sysTorderel.GuidIdMapping)
					{
						DmsRecorder.RecordInformation(Reasons.Success, OpCodes.GuidAssignManagerModule.CheckNeedsGuidAssignment, Namespace.TraceCategory, "NeedsGuidAssignment:True");

						return true;
					}

					DmsRecorder.RecordInformation(Reasons.Success, OpCodes.GuidAssignManagerModule.CheckNeedsGuidAssignment, Namespace.TraceCategory, "NeedsGuidAssignment:False");

					return false;
				}
				catch (DmsAppComponentsBusinessException)
				{
					// Business exceptions pass through unchanged, so callers see the original
					// message and it is not wrapped twice.
					throw;
				}
				catch (Exception ex)
				{
					// Other exceptions are recorded first. System exceptions and anything
					// DmsExceptionHelper.IsOfType classes as a business exception are rethrown as
					// they are, and everything else is wrapped.
					DmsRecorder.RecordError(Reasons.Errorexit, OpCodes.GuidAssignManagerModule.CheckNeedsGuidAssignment, Namespace.TraceCategory, ex);

					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}
					if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Error while CheckNeedsGuidAssignment.", ex);
				}
			}
		}

		/// <summary>
		/// Checks the guid assignment allowed.
		/// </summary>
		/// <param name="throwException">if set to <c>true</c> [throw exception].</param>
		/// <returns></returns>
		public TransferResult CheckGuidAssignmentAllowed(bool throwException)
		{
			// Allows assignment when NukoActive is false, or when it is true and the user is a
			// Nuko admin or super admin. Otherwise it writes a warning into the protocol and the
			// result, and it throws only when throwException is set.
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed, traceCategory: Namespace.TraceCategory, sender: this))
			{
				try
				{
					// Starts without a result code. Both allowed paths set Success explicitly, and
					// the denied path leaves the code to ProtcolAndResultWarning.
					var transferResult = new TransferResult();

					if (EnvironmentService.NukoActive())
					{
						DmsRecorder.RecordInformation(Reasons.Success, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed, Namespace.TraceCategory, "NucaActive:True");

						if (this.EnvironmentService.IsNukoAdminOrSuperAdmin())
						{
							DmsRecorder.RecordInformation(Reasons.Success, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed, Namespace.TraceCategory, "IsNukoAdminOrSuperAdmin:True");

							transferResult.ResultCode = ResultCode.Success;
							return transferResult;
						}
						else
						{
							// If no message object exists for the code, the code string itself is
							// used as the text, so the warning and the exception never get a null
							// message.
							var message = this.MessageManager.GetMessageObject("DMS90002");
							var messageText = message != null ? message.TextWithReplacedParameters : "DMS90002";

							ProtocolMasterDataTransferManager
								.ProtcolAndResultWarning(OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed,
								Namespace.TraceCategory,
								transferResult,
								messageText, null, null, true);
							// The warning is protocolled before the throw, so it is logged even
							// when the caller asked for an exception.
							if (throwException)
							{
								// This is a DmsAppComponentsBusinessException, so the first catch
								// below rethrows it unchanged instead of wrapping it.
								throw TraceEvent.TraceException(new DmsAppComponentsBusinessException(messageText));
							}

							return transferResult;
						}
					}
					else
					{
						DmsRecorder.RecordInformation(Reasons.Success, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed, Namespace.TraceCategory, "NucaActive:False");

						transferResult.ResultCode = ResultCode.Success;
						return transferResult;
					}
				}
				catch (DmsAppComponentsBusinessException)
				{
					throw;
				}
				catch (Exception ex)
				{
					DmsRecorder.RecordError(Reasons.Errorexit, OpCodes.GuidAssignManagerModule.CheckGuidAssignmentAllowed, Namespace.TraceCategory, ex);
					// Unexpected errors are always wrapped here, unlike CheckNeedsGuidAssignment,
					// which lets system exceptions through unwrapped.
					throw new DmsAppComponentsBusinessException("Error while CheckGuidAssignmentAllowed.", ex);
				}
			}
		}
		/// <summary>
		/// Assigns the property guid values.
		/// </summary>
		/// <param name="waitingDialog">The waiting dialog.</param>
		/// <returns></returns>
		public TransferResult ExecuteAssignGuid(IWaitDialog waitingDialog)
		{
			// Runs the whole assignment: the need check, the permission and environment checks,
			// the company and structure step (EoComfort), branch consistency (EoClassic), the
			// client step (both), a cancellation check, and then either the success flag or an
			// error protocol.
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.ExecuteAssignGuid, traceCategory: Namespace.TraceCategory, sender: this))
			{
				// Starts as Success so that an early return at the need check reports success.
				// Each step's result is merged in through AddSubResult.
				var globalResult = new TransferResult(ResultCode.Success);

				try
				{
					// Once assignment has succeeded, later calls return at once without checking
					// permissions or writing a protocol.
					if (!CheckNeedsGuidAssignment())
					{
						return globalResult;
					}

					// Both checks are called with throwException true, so a refusal surfaces as an
					// exception. The catch blocks below turn it into an error in globalResult
					// instead of letting it reach the caller.
					CheckGuidAssignmentAllowed(true);
					MasterDataTransferManager.CheckValidEnvironmentForMasterDataTransfer(true);

					if (ConfigurationService.IsMasterDataSystemEoComfort())
					{
						var assignCompaniesesAndStructureResult = AssignCompaniesAndStructures(waitingDialog);
						globalResult.AddSubResult(assignCompaniesesAndStructureResult);

						// This reads the merged code, so a cancellation recorded by
						// AssignCompaniesAndStructures is expected to show here, and the client
						// step is then skipped.
						if (globalResult.ResultCode == ResultCode.CanceledByUser)
						{
							return globalResult;
						}
					}
					// The consistency step's result starts as Success and can only gain a warning,
					// so on its own it never stops the run.
					if (ConfigurationService.IsMasterDataSystemEoClassic())
					{
						var branchDataConsistencyResult = new TransferResult(ResultCode.Success);
						BranchDataConsistency(branchDataConsistencyResult);
						globalResult.AddSubResult(branchDataConsistencyResult);
					}
					// When neither system variant is configured, no step runs. globalResult stays
					// Success, and the flag below is still set.
					if (ConfigurationService.IsMasterDataSystemEoClassic() || ConfigurationService.IsMasterDataSystemEoComfort())
					{
						var assignGuidClientResult = AssignGuidForClients(waitingDialog);
						globalResult.AddSubResult(assignGuidClientResult);
					}

					// This check comes after the client step, so a cancel pressed during it keeps
					// the flag unset and skips the final protocol entry.
					if (CheckWaitingCanceled(waitingDialog, globalResult))
					{
						return globalResult;
					}

					// Only a clean Success marks the assignment as done, so any warning or error
					// makes the next call run the whole process again.
					if (globalResult.ResultCode == ResultCode.Success)
					{
						UpdateGuidAssignmentSuccess();
						ProtocolMasterDataTransferManager.Result(OpCodes.GuidAssignManagerModule.ExecuteAssignGuid, Namespace.TraceCategory, globalResult);
					}
					else if (globalResult.ResultCode == ResultCode.Warning || globalResult.ResultCode == ResultCode.Error)
					{
						ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.ExecuteAssignGuid, Namespace.TraceCategory, globalResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Error");
					}

					return globalResult;
				}
				catch (DmsAppComponentsBusinessException dmsAppComponentsBusinessException)
				{
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.ExecuteAssignGuid, Namespace.TraceCategory, globalResult, dmsAppComponentsBusinessException, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Error");
				}
				catch (Exception ex)
				{
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.ExecuteAssignGuid, Namespace.TraceCategory, globalResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Error");
					// After protocolling, system exceptions are still rethrown, so the caller sees
					// them even though the protocol already holds the error.
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}
				}
				// Reached only after a non-system exception was handled, and returns globalResult
				// as the protocol call left it.
				return globalResult;
			}
		}

		#endregion

		#region Branch Data Consistency

		/// <summary>
		/// Branch Data Consistency
		/// </summary>
		/// <remarks>
		/// Das Provisioning verzögert das Synchronisieren der DMS Standorte von DMS classic auf das DB_CONSOLE.DMS_BRANCH.
		/// Nachdem das DB_CONSOLE.DMS_BRANCH.DMS_CONTROLLING_COMPANY_ID gesetzt wurde, kann guidassignment ausgeführt werden. 
		/// Steht die Firma nicht im DB_CONSOLE.DMS_CONTROLLING_COMPANY, kann guidassignment unbemerkt ablaufe, da die Standorte nicht auf classic abgeglichen werden. 
		/// Diese bleiben am classic und guidassignment ist damit nicht vollständig. Das Nuko Anlegen verursacht den Fehler "Doppelte IDs..".
		/// Behelfslösung: Standorte, denen keine Firma auf DB_CONSOLE.DMS_CONTROLLING_COMPANY vorhanden ist, löschen (am classic DB_Master.N_ZST) vom Standort löschen und auf dem DB_CONSOLE.DMS_BRANCH.
		/// Es handelt sich um eine Not-Lösung, die im 6.0 nicht mehr benötigt wird. 
		/// In hinreichender Zeit ohne Provisioningverzögerung mit debitoren Standorten läuft die Konsistenzunterprüfung explizit nicht.
		/// </remarks>
		/// <param name="transferResult">The transfer result.</param>
		private void BranchDataConsistency(TransferResult transferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.BranchDataConsistency, traceCategory: Namespace.TraceCategory, sender: this))
			{
				try
				{
					// A DMS exception from this delete is turned into a warning on the given
					// result, so the run goes on. Non-DMS and system exceptions are rethrown to
					// ExecuteAssignGuid's handlers.
					BranchPersistenceService.DeleteGuidForBranchMissingCompany();
				}
				catch (Exception ex)
				{
					// System exceptions are checked first, so they are never downgraded to a
					// warning even if IsDmsException would also accept them.
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
					{
						// Es wird eigens eine Warning-Meldung angefügt, um weitere Hilfestellung zu geben. Zusätzlich dazu kommt der eigentliche Error in LOG
						ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignCompaniesAndStructuresBranchDataConsistency_Header");
						ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.GuidAssignManagerModule.BranchDataConsistency, Namespace.TraceCategory, transferResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_BranchDataConsistency_Result_Warning", ex);
					}
					else
					{
						throw;
					}
				}
			}
		}

		#endregion

		#region Waiting

		/// <summary>
		/// Checks the waiting canceled.
		/// </summary>
		/// <param name="waitingDialog">The waiting dialog.</param>
		/// <param name="transferResult">The transfer result.</param>
		/// <returns></returns>
		private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
		{
			// With no dialog the method always returns false, so headless runs can never be
			// cancelled. On cancel it sets CanceledByUser on the given result, so the caller can
			// simply return or break.
			if (waitingDialog != null)
			{
				if (waitingDialog.CancellationToken.IsCancellationRequested)
				{
					transferResult.ResultCode = ResultCode.CanceledByUser;

					return true;
				}
			}
			return false;
		}

		private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
		{
			// Null-safe like CheckWaitingCanceled, so every step can report progress without
			// checking for a dialog itself.
			if (waitDialog == null)
			{
				return;
			}
			waitDialog.SubStatusText = subText;
		}

		#endregion

		#region UpdateGuidAssignmentSuccess

		/// <summary>
		/// Updates the guid assignment success.
		/// </summary>
		private void UpdateGuidAssignmentSuccess()
		{
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.UpdateGuidAssignmentSuccess, traceCategory: Namespace.TraceCategory, sender: this))
			{
				// Read and written through SysTorderelPersistenceService, while
				// CheckNeedsGuidAssignment reads the same-named flag through ConfigurationService.
				var sysTorderel = SysTorderelPersistenceService.GetSysTorderel();

				// Writes only when the flag is still false, so calling this twice leaves a single
				// update.
				if (!sysTorderel.GuidIdMapping)
				{
					sysTorderel.GuidIdMapping = true;
					SysTorderelPersistenceService.UpdateSysTorderel(sysTorderel);
				}
			}
		}

		#endregion

		#region Companies

		/// <summary>
		/// Assigns the companies and structures.
		/// </summary>
		/// <param name="waitingDialog">The waiting dialog.</param>
		/// <returns></returns>
		private TransferResult AssignCompaniesAndStructures(IWaitDialog waitingDialog)
		{
			// Reads all companies with their branches, cost centres and subject groups from
			// IdGuidMappingDataProvider, then saves each company and, if that worked, its child
			// structures. Errors are collected in a result of its own.
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures, traceCategory: Namespace.TraceCategory, sender: this))
			{
				var transferResult = new TransferResult(ResultCode.Success);

				try
				{
					// The header comes first, and the finally block below writes the matching
					// Result on every exit path, including the early returns and a rethrown system
					// exception.
					ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignCompaniesAndStructures_Header");

					// Vorgabe
					var progress = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					SetWaitingSubText(waitingDialog, progress);

					IEnumerable<ICompany> nukoCompanies = null;

					try
					{
						// A DMS exception while reading is recorded as an error and leaves
						// nukoCompanies null. Other exceptions go to the outer catch blocks.
						nukoCompanies = IdGuidMappingDataProvider.GetCompanies();
					}
					catch (Exception ex)
					{
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
						{
							ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Read_Error");
						}
						else
						{
							throw;
						}
					}

					// Decided by transferResult after the read. Returning here still runs the
					// finally block, so the protocol gets its result entry.
					if (!transferResult.CheckContinueWorkAllowed())
					{
						return transferResult;
					}

					var companyIndex = 0;
					// Reuses the sequence if it is already an array, otherwise enumerates it once.
					// A null sequence (after a read error) becomes an empty array, so the loop
					// below runs zero times.
					var nukoCompaniesArray = nukoCompanies as ICompany[] ?? nukoCompanies?.ToArray() ?? new ICompany[0];

					var nukoCompaniesCount = nukoCompaniesArray.Count();

					// The write text is a format string that receives the 1-based index and the
					// total, so the third of ten companies is shown with 3 and 10.
					progress = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");

					foreach (var nukoCompany in nukoCompaniesArray)
					{
						// Checked before each company, so a cancel stops between companies. The
						// company being saved when cancel was pressed is finished first.
						if (CheckWaitingCanceled(waitingDialog, transferResult))
						{
							break;
						}
						companyIndex++;

						SetWaitingSubText(waitingDialog, string.Format(progress, companyIndex, nukoCompaniesCount));

						// A null result (invalid GUID or a handled DMS error) skips that company's
						// branches, cost centres and subject groups, because they could not be
						// linked.
						var dmsCompany = SaveCompany(nukoCompany, transferResult);
						if (dmsCompany != null)
						{
							// Children are given dmsCompany, the saved DMS record, so their
							// company reference carries the DMS identifier and not only the source
							// values.
							SaveBranches(dmsCompany, nukoCompany.Branches, transferResult);
							SaveCostCentres(dmsCompany, nukoCompany.CostCentres, transferResult);
							SaveSubjectGroupes(dmsCompany, nukoCompany.SubjectGroups, transferResult);
						}
					}
				}
				catch (DmsAppComponentsBusinessException dmsAppComponentsBusinessException)
				{
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures, Namespace.TraceCategory, transferResult, dmsAppComponentsBusinessException, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Error");
				}
				catch (Exception ex)
				{
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Error");
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}
				}
				finally
				{
					ProtocolMasterDataTransferManager.Result(OpCodes.GuidAssignManagerModule.AssignCompaniesAndStructures, Namespace.TraceCategory, transferResult);
				}
				return transferResult;
			}
		}

		/// <summary>
		/// Saves the company.
		/// </summary>
		/// <param name="company">The company.</param>
		/// <param name="transferResult">The transfer result.</param>
		/// <returns></returns>
		private ICompany SaveCompany(ICompany company, TransferResult transferResult)
		{
			// Matches the source company to a DMS company by GUID first, then by identifier, and
			// inserts a new one if neither matches. It returns the saved DMS record, or null when
			// nothing was saved.
			using (var scope = DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCompany, traceCategory: Namespace.TraceCategory, sender: this))
			{
				// Read before the try so the error entry in the catch can still name the company.
				var identifier = company.Identifier;
				var number = company.Number;

				try
				{
					var guidAsString = company.Guid;

					Guid guid;
					// An unparsable GUID is only traced as an error and not recorded in
					// transferResult, so the overall result can still be Success.
					if (string.IsNullOrWhiteSpace(guidAsString) || !Guid.TryParse(guidAsString, out guid))
					{
						DmsRecorder.RecordError(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCompany, Namespace.TraceCategory, "Invalid guid '{0}' for company: Number: {1}", guidAsString, number);

						scope.SetScopeReturnValue(null);
						return null;
					}

					var dmsCompany = CompanyPersistenceService.GetCompanyByGuid(guid);

					if (dmsCompany != null)
					{
						// Existing records keep their own Identifier, because ignoreIdentifier is
						// true. Only a newly inserted record copies the source identifier.
						SetRelevantCompanyData(dmsCompany, company, true);
						CompanyPersistenceService.UpdateCompany(dmsCompany);

						DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCompany, Namespace.TraceCategory, "Update company by guid: '{0}', number: {1}", guidAsString, number);
					}
					else
					{
						// The fallback lookup by identifier finds a record that exists in the DMS
						// but has no matching GUID yet, and this update gives it the source GUID.
						dmsCompany = CompanyPersistenceService.GetCompanyById(identifier);

						if (dmsCompany != null)
						{
							SetRelevantCompanyData(dmsCompany, company, true);
							CompanyPersistenceService.UpdateCompany(dmsCompany);

							DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCompany, Namespace.TraceCategory, "Update company by id: '{0}', number: {1}", identifier, number);
						}
						else
						{
							// A fresh DTO from DmsServiceProvider. SetRelevantCompanyData fills it
							// completely, including the Identifier.
							dmsCompany = DmsServiceProvider.GetDto<ICompany>();
							SetRelevantCompanyData(dmsCompany, company, false);
							CompanyPersistenceService.InsertCompany(dmsCompany);

							DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCompany, Namespace.TraceCategory, "Insert company - Number: '{0}'", number);
						}
					}

					return dmsCompany;
				}
				catch (Exception ex)
				{
					// DMS exceptions are recorded with the company's identifier and number, and
					// null is returned so the loop goes on with the next company. Other exceptions
					// propagate to AssignCompaniesAndStructures.
					if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
					{
						ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.SaveCompany, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Company_Result_Error", null, identifier, number);
						return null;
					}
					else
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Sets the relevant company data.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="source">The source.</param>
		/// <param name="ignoreIdentifier">if set to <c>true</c> [ignore identifier].</param>
		private void SetRelevantCompanyData(ICompany target, ICompany source, bool ignoreIdentifier)
		{
			using (DmsRecorder.RecordScope(Reasons.Success, OpCodes.CompanyAndStructureMasterDataTransferManagerModule.SetRelevantData, traceCategory: Namespace.TraceCategory, sender: this))
			{
				// Both arguments are guarded, unlike the branch, cost centre and subject group
				// setters, which take no such check.
				Guard.ArgumentNotNull(target, nameof(target));
				Guard.ArgumentNotNull(source, nameof(source));

				// Every write stamps the same literal modify user and resets SysIndexState to 0,
				// whether the record is updated or inserted.
				target.SysModifyUser = "trafoguidid";
				target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

				if (!ignoreIdentifier)
				{
					target.Identifier = source.Identifier;
				}

				// Fills in "0" only when MainIndicator is empty or whitespace, so an existing
				// value is left as it is on update.
				if (string.IsNullOrWhiteSpace(target.MainIndicator))
				{
					target.MainIndicator = "0";
				}

				// Guid, Number and Name are always overwritten from the source, so the DMS record
				// matches the master data after the save.
				target.Guid = source.Guid;
				target.Number = source.Number;
				target.Name = source.Name;
			}
		}

		#endregion

		#region Branches

		/// <summary>
		/// Saves the branches.
		/// </summary>
		/// <param name="dmsCompany">The dms company.</param>
		/// <param name="branches">The branches.</param>
		/// <param name="transferResult">The transfer result.</param>
		private void SaveBranches(ICompany dmsCompany, IEnumerable<IBranch> branches, TransferResult transferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveBranches, traceCategory: Namespace.TraceCategory, sender: this))
			{
				// Each branch is processed in its own try, so one failing branch is recorded and
				// the rest of the company's branches are still saved.
				foreach (var branch in branches)
				{
					var identifier = branch.Identifier;
					var guidAsString = branch.Guid;
					var number = branch.Number;

					try
					{
						Guid guid;
						// Branches with a missing or unparsable GUID are skipped with only a trace
						// entry, and nothing is added to transferResult.
						if (string.IsNullOrWhiteSpace(guidAsString) || !Guid.TryParse(guidAsString, out guid))
						{
							DmsRecorder.RecordError(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveBranches, Namespace.TraceCategory, "Invalid guid '{0}' for branch: Number: {1}", guidAsString, number);

							continue;
						}

						var dmsBranch = BranchPersistenceService.GetBranchByGuid(guid);

						// Same order as for companies: by GUID, then by identifier, then insert.
						// Matches found are saved with SaveBranch, and new records with
						// InsertBranch.
						if (dmsBranch != null)
						{
							SetRelevantBranchData(dmsCompany, dmsBranch, branch, true);
							BranchPersistenceService.SaveBranch(dmsBranch);

							DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveBranches, Namespace.TraceCategory, "Update branch by guid: '{0}', number: {1}", guidAsString, number);
						}
						else
						{
							dmsBranch = BranchPersistenceService.GetBranchById(identifier);

							if (dmsBranch != null)
							{
								SetRelevantBranchData(dmsCompany, dmsBranch, branch, true);
								BranchPersistenceService.SaveBranch(dmsBranch);

								DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveBranches, Namespace.TraceCategory, "Update branch by id: '{0}', number: {1}", identifier, number);
							}
							else
							{
								dmsBranch = DmsServiceProvider.GetDto<IBranch>();
								SetRelevantBranchData(dmsCompany, dmsBranch, branch, false);
								BranchPersistenceService.InsertBranch(dmsBranch);

								DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveBranches, Namespace.TraceCategory, "Insert branch - Number: '{0}'", number);
							}
						}
					}
					catch (Exception ex)
					{
						// The error entry names the branch by identifier and number. Non-DMS
						// exceptions leave the loop and reach AssignCompaniesAndStructures' outer
						// catch.
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
						{
							ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.SaveBranches, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_Brach_Result_Error", null, identifier, branch.Number);
						}
						else
						{
							throw;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the relevant branch data.
		/// </summary>
		/// <param name="dmsCompany">The dms company.</param>
		/// <param name="target">The target.</param>
		/// <param name="source">The source.</param>
		/// <param name="ignoreIdentifier">if set to <c>true</c> [ignore identifier].</param>
		private void SetRelevantBranchData(ICompany dmsCompany, IBranch target, IBranch source, bool ignoreIdentifier)
		{
			// Has no argument guards and writes into target.Company, so it relies on that
			// reference being non-null on both fetched records and fresh DTOs.
			target.SysModifyUser = "trafoguidid";
			target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

			// The same identifier rule as for companies: only inserts copy the source identifier.
			if (!ignoreIdentifier)
			{
				target.Identifier = source.Identifier;
			}

			target.Guid = source.Guid;
			target.Number = source.Number;
			target.Name = source.Name;

			// The company reference is taken from the saved DMS company, not from the branch's own
			// source data, so the parent the branch points to is the one just written.
			target.Company.Identifier = dmsCompany.Identifier;
			target.Company.Guid = dmsCompany.Guid;
			target.Company.Number = dmsCompany.Number;
			target.Company.Name = dmsCompany.Name;
		}

		#endregion

		#region CostCentres

		/// <summary>
		/// Saves the cost centres.
		/// </summary>
		/// <param name="dmsCompany">The dms company.</param>
		/// <param name="costCentres">The cost centres.</param>
		/// <param name="transferResult">The transfer result.</param>
		private void SaveCostCentres(ICompany dmsCompany, IEnumerable<ICostCentre> costCentres, TransferResult transferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCostCentres, traceCategory: Namespace.TraceCategory, sender: this))
			{
				// Uses the same per-item matching (GUID, identifier, insert) and the same per-item
				// error handling as SaveBranches, on the cost centre persistence service.
				foreach (var costCentre in costCentres)
				{
					var identifier = costCentre.Identifier;
					var guidAsString = costCentre.Guid;
					var number = costCentre.Number;

					try
					{
						Guid guid;
						// An invalid GUID skips this cost centre with a trace entry only.
						if (string.IsNullOrWhiteSpace(guidAsString) || !Guid.TryParse(guidAsString, out guid))
						{
							DmsRecorder.RecordError(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCostCentres, Namespace.TraceCategory, "Invalid guid '{0}' for costCentre: Number: {1}", guidAsString, number);

							continue;
						}

						var dmsCostCentre = CostCentrePersistenceService.GetCostCentreByGuid(guid);

						if (dmsCostCentre != null)
						{
							SetRelevantCostCentreData(dmsCompany, dmsCostCentre, costCentre, true);
							CostCentrePersistenceService.SaveCostCentre(dmsCostCentre);

							DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCostCentres, Namespace.TraceCategory, "Update costCentre by guid: '{0}', number: {1}", guidAsString, number);
						}
						else
						{
							dmsCostCentre = CostCentrePersistenceService.GetCostCentreById(identifier);

							if (dmsCostCentre != null)
							{
								SetRelevantCostCentreData(dmsCompany, dmsCostCentre, costCentre, true);
								CostCentrePersistenceService.SaveCostCentre(dmsCostCentre);

								DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCostCentres, Namespace.TraceCategory, "Update costCentre by id: '{0}', number: {1}", identifier, number);
							}
							else
							{
								dmsCostCentre = DmsServiceProvider.GetDto<ICostCentre>();
								SetRelevantCostCentreData(dmsCompany, dmsCostCentre, costCentre, false);
								CostCentrePersistenceService.InsertCostCentre(dmsCostCentre);

								DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveCostCentres, Namespace.TraceCategory, "Insert costCentre - Number: '{0}'", number);
							}
						}
					}
					catch (Exception ex)
					{
						// DMS errors are recorded per cost centre, and the loop goes on. Other
						// exceptions abort the remaining cost centres and subject groups of this
						// company.
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
						{
							ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.SaveCostCentres, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_CostCentre_Result_Error", null, identifier, costCentre.Number);
						}
						else
						{
							throw;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the relevant cost centre data.
		/// </summary>
		/// <param name="dmsCompany">The dms company.</param>
		/// <param name="target">The target.</param>
		/// <param name="source">The source.</param>
		/// <param name="ignoreIdentifier">if set to <c>true</c> [ignore identifier].</param>
		private void SetRelevantCostCentreData(ICompany dmsCompany, ICostCentre target, ICostCentre source, bool ignoreIdentifier)
		{
			// Also relies on target.Company being non-null, and copies the parent fields from the
			// saved DMS company.
			target.SysModifyUser = "trafoguidid";
			target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

			if (!ignoreIdentifier)
			{
				target.Identifier = source.Identifier;
			}
			target.Guid = source.Guid;
			target.Number = source.Number;
			target.Name = source.Name;

			target.Company.Identifier = dmsCompany.Identifier;
			target.Company.Guid = dmsCompany.Guid;
			target.Company.Number = dmsCompany.Number;
			target.Company.Name = dmsCompany.Name;
		}

		#endregion

		#region SubjectGroupes

		/// <summary>
		/// Saves the subject groups.
		/// </summary>
		/// <param name="dmsCompany">The dms company.</param>
		/// <param name="subjectGroups">The subject groups.</param>
		/// <param name="transferResult">The transfer result.</param>
		private void SaveSubjectGroupes(ICompany dmsCompany, IEnumerable<ISubjectGroup> subjectGroups, TransferResult transferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, traceCategory: Namespace.TraceCategory, sender: this))
			{
				// Uses the same per-item matching and error handling as SaveBranches, on the
				// subject group persistence service.
				foreach (var subjectGroup in subjectGroups)
				{
					var identifier = subjectGroup.Identifier;
					var guidAsString = subjectGroup.Guid;
					var number = subjectGroup.Number;

					try
					{
						Guid guid;
						// An invalid GUID skips this subject group with a trace entry only.
						if (string.IsNullOrWhiteSpace(guidAsString) || !Guid.TryParse(guidAsString, out guid))
						{
							DmsRecorder.RecordError(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, Namespace.TraceCategory, "Invalid guid '{0}' for subjectGroup: Number: {1}", guidAsString, number);

							continue;
						}

						var dmsSubjectGroup = SubjectGroupPersistenceService.GetSubjectGroupByGuid(guid);

						if (dmsSubjectGroup != null)
						{
							SetRelevantSubjectGroupData(dmsCompany, dmsSubjectGroup, subjectGroup, true);
							SubjectGroupPersistenceService.SaveSubjectGroup(dmsSubjectGroup);

							DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, Namespace.TraceCategory, "Update subjectGroup by guid: '{0}', number: {1}", guidAsString, number);
						}
						else
						{
							dmsSubjectGroup = SubjectGroupPersistenceService.GetSubjectGroupById(identifier);

							if (dmsSubjectGroup != null)
							{
								SetRelevantSubjectGroupData(dmsCompany, dmsSubjectGroup, subjectGroup, true);
								SubjectGroupPersistenceService.SaveSubjectGroup(dmsSubjectGroup);

								DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, Namespace.TraceCategory, "Update subjectGroup by id: '{0}', number: {1}", identifier, number);
							}
							else
							{
								dmsSubjectGroup = DmsServiceProvider.GetDto<ISubjectGroup>();
								SetRelevantSubjectGroupData(dmsCompany, dmsSubjectGroup, subjectGroup, false);
								SubjectGroupPersistenceService.InsertSubjectGroup(dmsSubjectGroup);

								DmsRecorder.RecordInformation(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, Namespace.TraceCategory, "Insert subjectGroup - Number: '{0}'", number);
							}
						}
					}
					catch (Exception ex)
					{
						// DMS errors are recorded with the subject group's identifier and number,
						// and the loop goes on with the next group.
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
						{
							ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.SaveSubjectGroupes, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_CompanyAndStructure_Write_SubjectGroup_Result_Error", null, identifier, subjectGroup.Number);
						}
						else
						{
							throw;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the relevant subject group data.
		/// </summary>
		/// <param name="dmsCompany">The dms company.</param>
		/// <param name="target">The target.</param>
		/// <param name="source">The source.</param>
		/// <param name="ignoreIdentifier">if set to <c>true</c> [ignore identifier].</param>
		private void SetRelevantSubjectGroupData(ICompany dmsCompany, ISubjectGroup target, ISubjectGroup source, bool ignoreIdentifier)
		{
			// Also relies on target.Company being non-null, and copies the parent fields from the
			// saved DMS company.
			target.SysModifyUser = "trafoguidid";
			target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

			if (!ignoreIdentifier)
			{
				target.Identifier = source.Identifier;
			}
			target.Guid = source.Guid;
			target.Number = source.Number;
			target.Name = source.Name;

			target.Company.Identifier = dmsCompany.Identifier;
			target.Company.Guid = dmsCompany.Guid;
			target.Company.Number = dmsCompany.Number;
			target.Company.Name = dmsCompany.Name;
		}
		#endregion

		#region Clients

		/// <summary>
		/// Assigns the guid for clients.
		/// </summary>
		/// <returns></returns>
		private TransferResult AssignGuidForClients(IWaitDialog waitingDialog)
		{
			// Gets the GUID-to-ID mappings for all clients from the source that fits the
			// configured system. It guards against an empty source when the DMS has several
			// clients, and then writes every mapping in one bulk update.
			using (DmsRecorder.RecordScope(Reasons.EnterMethod, OpCodes.GuidAssignManagerModule.AssignGuidForClients, traceCategory: Namespace.TraceCategory, sender: this))
			{
				var transferResult = new TransferResult(ResultCode.Success);

				try
				{
					ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_GuidIdAssignClients_Header");

					// Vorgabe
					var progress = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Prepare_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					// This status is replaced almost at once by the next one, because no work
					// happens in between.
					SetWaitingSubText(waitingDialog, progress);

					// Vorgabe
					progress = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_AssignGuidMapping_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					SetWaitingSubText(waitingDialog, progress);

					IEnumerable<IGuidIdMapping> guidIdMappings = null;

					// EoComfort is checked first, so if both variants report true, the Sdv source
					// is used. If neither does, the mappings stay null and become an empty array
					// below.
					if (ConfigurationService.IsMasterDataSystemEoComfort())
					{
						// Without a dialog the default token is passed, and it never signals
						// cancellation.
						var cancellationToken = waitingDialog?.CancellationToken ?? default(System.Threading.CancellationToken);
						guidIdMappings = IdGuidMappingDataProvider.GetGuidIdMappingsforSdvClients(cancellationToken);
					}
					else if (ConfigurationService.IsMasterDataSystemEoClassic())
					{
						var cancellationToken = waitingDialog?.CancellationToken ?? default(System.Threading.CancellationToken);

						guidIdMappings = IdGuidMappingDataProvider.GetGuidIdMappingsforZmsdClients(cancellationToken);
					}

					// Checked after the possibly long fetch and before any write, so a cancel here
					// leaves the client GUIDs untouched.
					if (CheckWaitingCanceled(waitingDialog, transferResult))
					{
						return transferResult;
					}

					// The same normalisation as for companies: reuse the array if there is one,
					// otherwise materialise the sequence, and turn null into an empty array.
					var guidIdMappingArray = guidIdMappings as IGuidIdMapping[] ?? guidIdMappings?.ToArray() ?? new IGuidIdMapping[0];

					// Vorgabe
					progress = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Clients_Write_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					SetWaitingSubText(waitingDialog, progress);

					// An empty mapping set is treated as a configuration problem only when
					// N_MANDANT holds more than one row. With a count of 0 or 1, the empty set is
					// still written.
					if (!guidIdMappingArray.Any())
					{
						var countNMandant = GetCountNMandant(transferResult);

						// For example, a count of 3 records the error and returns without writing,
						// while a count of 1 moves on to the bulk update with an empty mapping.
						if (countNMandant > 1)
						{
							const string errorText = "Keine Mandanten für den GUID-ID-Abgleich in der EODB vorhanden! Prüfen Sie den Pfad zur EODB!";

							ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignGuidForClients, Namespace.TraceCategory, transferResult, null, null, errorText);
							return transferResult;
						}
					}

					try
					{
						// All mappings are serialised to a single XML document and passed,
						// together with the modify user literal, to one bulk update, not one
						// update per client.
						var guidIdMappingsXml = IdGuidMappingDataProvider.ToXml(guidIdMappingArray);
						ClientPersistenceService.UpdateAllClientGuids(guidIdMappingsXml, "trafoguidid");
					}
					catch (Exception ex)
					{
						// A DMS failure of the bulk update is recorded under the write error key.
						// Other exceptions reach the outer catch blocks.
						if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
						{
							ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignGuidForClients, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Clients_Write_Result_Error");
						}
						else
						{
							throw;
						}
					}
				}
				catch (DmsAppComponentsBusinessException dmsAppComponentsBusinessException)
				{
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignGuidForClients, Namespace.TraceCategory, transferResult, dmsAppComponentsBusinessException, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Error");
				}
				catch (Exception ex)
				{
					// Unexpected errors are recorded under the general client error key, and only
					// system exceptions are rethrown.
					ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignGuidForClients, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_GuidAssignment_Client_Error");
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Counts the rows of N_MANDANT with direct ADO.NET on the connection and transaction from
		/// IDmsDataModelConnectionManager.
		/// </summary>
		private int GetCountNMandant(TransferResult transferResult)
		{
			var value = 0;

			// Called without the flag the other lookups pass. A missing manager raises a business
			// exception, which AssignGuidForClients' outer catch records as an error.
			var dmsDataModelConnectionManager = this.workItem.Services.Get<IDmsDataModelConnectionManager>();
			if (dmsDataModelConnectionManager == null)
			{
				throw new DmsAppComponentsBusinessException("no database connection to PELDEREL classic!");
			}
			const string selectSql = @"SELECT COUNT(*) FROM N_MANDANT;";

			using (var connectionHandler = dmsDataModelConnectionManager.GetConnectionHandler())
			{
				// Runs on the handler's connection and transaction, so the count sees the same
				// transactional state as other work on that handler.
				using (var selectSqlCommand = new SqlCommand(selectSql, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
				{
					var result = selectSqlCommand.ExecuteScalar().ToString();
					// If the scalar does not parse as an int, TryParse leaves value at 0 and an
					// error is added to transferResult. The caller then sees 0, so its
					// greater-than-one check fails and the bulk write still runs.
					if (!int.TryParse(result, out value))
					{
						const string errorText = "Anzahl Mandanten aus N_MANDANT ist kein int!";
						ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.GuidAssignManagerModule.AssignGuidForClients, Namespace.TraceCategory, transferResult, null, null, errorText);
					}
				}
			}

			return value;
		}
		#endregion
	}
}
