/*
 * Runs a modal dialog for picking a general-ledger account. ShowDataBrowseDialog stores the
 * caller's context, builds the window layout and title from it, seeds State and shows the view in
 * its workspace. The view and this workitem exchange data only through three State keys, which the
 * TooManyRecordsFoundText and BrowseList setters keep current as RefreshData runs.
 * SetSelectedDataRow turns the chosen grid row into a full DTO and writes it back onto the context
 * object.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.Workflow.Microparts;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.PresentationModel.Workspaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Torderel.PeldeRel.AppComponents.Workflow.DataBrowseDialog
{
	[WorkItem("Torderel.PeldeRel.AppComponents.DataBrowseDialog.CompanyNominalAccountWorkitem")]
	public class DataBrowseCompanyNominalAccountDialogWorkitem : DmsBaseMicropartWorkItem, IDataBrowseWorkitem
	{
		/// <summary>
		/// Backing store for BrowseList; it is replaced only through the private setter, so the
		/// grid binding in State stays in step.
		/// </summary>
		private IList<object> _companyNominalAccountList;
		private string _tooManyRecordsFound;

		private ISmartPart DataBrowseDialogView { get; set; }

		private IWorkspace DataBrowsedDialogWorkspace { get; set; }

		private BrowseDialogContextInfo ContextInfo { get; set; }

		/// <summary>
		/// ContextInfo must be assigned first because GetLayoutInfo reads it for the title. State
		/// is seeded before the view is shown. Failures are recorded and rethrown with their
		/// original stack trace.
		/// </summary>
		public void ShowDataBrowseDialog(ref BrowseDialogContextInfo contextInfo)
		{

			try
			{
				ContextInfo = contextInfo;

				ISmartPartInfo windowInfo = GetLayoutInfo();

				SetStateBContext();

				DataBrowsedDialogWorkspace.Show(ToSmartPartControl(DataBrowseDialogView), windowInfo);
			}
			catch (Exception exc)
			{
				DmsRecorder.RecordError(DataBrowseModule.ShowDataBrowseDialog, exc);
				throw;
			}
		}

		/// <summary>
		/// Appends the client number when the filter is a client, e.g. client 1001 gives "Sachkonto
		/// auswählen - Aktiver Filter: Mandant 1001". If only FilterDtoType names IClient and
		/// FilterDto is null, the number interpolates as empty.
		/// </summary>
		private string GetTitlebarByContext()
		{
			string titlebarText = "Sachkonto auswählen";

			if (ContextInfo.FilterDtoType == typeof(IClient) ||
			    ContextInfo.FilterDto is IClient)
			{
				var filterClient = ContextInfo.FilterDto as IClient;
				string clientNumber = filterClient?.Number;
				titlebarText += $" - Aktiver Filter: Mandant {clientNumber}";
			}

			return titlebarText;
		}

		private void SetStateBContext()
		{
			State["Microparts.DataBrowsing.DataCount"] = TooManyRecordsFoundText;
			State["Microparts.DataBrowsing.Filter"] = Filter;
			State["Microparts.DataBrowsing.GridDataBinding"] = BrowseList;
		}

		public string Filter { get; set; }
		public string TitleBar { get; set; }

		/// <summary>
		/// The setter mirrors the text into State, so the view's message follows every refresh.
		/// </summary>
		public string TooManyRecordsFoundText
		{
			get => _tooManyRecordsFound;
			set
			{
				_tooManyRecordsFound = value;
				State["Microparts.DataBrowsing.DataCount"] = _tooManyRecordsFound;
			}
		}

		public IList<object> BrowseList
		{
			get => _companyNominalAccountList;
			private set
			{
				_companyNominalAccountList = value;
				State["Microparts.DataBrowsing.GridDataBinding"] = _companyNominalAccountList;
			}
		}

		public void RefreshData(string filter)
		{
			RefreshNominalAccountData(filter);
		}

		/// <summary>
		/// A null row, a row that is not an account browse object, or a row the reader cannot
		/// resolve leaves ResultDto and ResultDtoType untouched. Otherwise both are set on the
		/// object held in ContextInfo, where the caller reads the choice.
		/// </summary>
		public void SetSelectedDataRow(object selectedData)
		{
			using (var grp = DmsRecorder.RecordScope(Reasons.Information, DataBrowseModule.SetSelectedDataRow,
				"Setting nominal account data to ContextInfo."))
			{
				try
				{
					if (selectedData == null)
					{
						grp.RecordInformation("SELECTEDDATA is <NULL> - returning.");
						return;
					}

					grp.RecordInformation("Reading nominal account DTO by GridSelection.");
					var dto = GetDtoFromSelectedData(selectedData);

					if (dto == null)
					{
						grp.RecordInformation("NO nominal account DTO FOUND! Returning.");
						return;
					}

					grp.RecordInformation($"Setting DTO of type {dto.GetType()} at ContextInfo-Object.");
					ContextInfo.ResultDto = dto;
					ContextInfo.ResultDtoType = dto.GetType();
				}
				catch (Exception exc)
				{
					DmsRecorder.RecordError(DataBrowseModule.SetSelectedDataRow, exc);
					throw;
				}
			}
		}

		/// <summary>
		/// The workspace is registered before base initialization, so it exists when
		/// ShowDataBrowseDialog uses it.
		/// </summary>
		protected override void InitializeWorkspaces()
		{
			DataBrowsedDialogWorkspace = WorkspaceManager.AddNewWorkspace(
				"Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace",
				"Torderel.Framework.PresentationModel.Workspaces.SdiWorkspace", this);

			base.InitializeWorkspaces();
		}

		protected override void InitializeSmartParts()
		{
			DataBrowseDialogView =
				SmartPartManager.AddNewSmartPart("Microparts.DataBrowseDialogView",
					"Microparts.DataBrowseDialogView", this);

			base.InitializeSmartParts();
		}

		/// <summary>
		/// The view is removed before the workspace that hosts it. Both release methods null their
		/// references, so repeating them does nothing.
		/// </summary>
		protected override void OnTerminating(CancelEventArgs args)
		{
			ReleaseSmartParts();
			ReleaseWorkspaces();

			base.OnTerminating(args);
		}

		#region Private

		/// <summary>
		/// Counts first and reads rows only when the count fits. With CountThreshold 500, a count
		/// of 500 loads rows, 501 shows the too-many message with an empty grid, and 0 or less
		/// shows the no-results message. Without a registered reader the grid gets an empty list.
		/// </summary>
		private void RefreshNominalAccountData(string filter)
		{
			using (var grp = DmsRecorder.RecordScope(Reasons.Information, DataBrowseModule.RefreshData, "Refreshing nominal account data"))
			{
				try
				{
					IDataBrowseCompanyNominalAccountReader dataReader = Services.Get<IDataBrowseCompanyNominalAccountReader>();
					IList<IBrowseCompanyNominalAccount> companyNominalAccountList = new List<IBrowseCompanyNominalAccount>();

					if (dataReader != null)
					{
						grp.RecordInformation("CompanyNominalAccountReader created - getting count");
						var count = dataReader.GetCompanyNominalAccountCount(filter, ContextInfo.FilterDto);

						if (count > 0 && count <= ContextInfo.CountThreshold)
						{
							grp.RecordInformation($"Comany Nominal Account count > 0 and < {count} - updating grid");
							UpdateDataCountMessage(count);
							// The filter DTO used for counting also selects the filtered read
							// overload; without one, only the text filter applies.
							companyNominalAccountList = ContextInfo.FilterDto != null
								? dataReader.ReadBrowseCompanyNominalAccount(filter, ContextInfo.FilterDto)
								: dataReader.ReadBrowseCompanyNominalAccount(filter);
						}
						else if (count > ContextInfo.CountThreshold)
						{
							UpdateDataCountMessage(count);
							companyNominalAccountList = dataReader.GetEmptyList();
							grp.RecordInformation(
								$"Comany Nominal Account count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
						}
						else
						{
							UpdateDataCountMessage(-1);
							companyNominalAccountList = dataReader.GetEmptyList();
						}
					}

					// Copies into a new List<object> and assigns it through the setter, which
					// pushes it to the grid binding.
					BrowseList = companyNominalAccountList.Cast<object>().ToList();
				}
				catch (Exception exc)
				{
					DmsRecorder.RecordError(DataBrowseModule.RefreshData, exc);
					throw;
				}
			}
		}

		/// <summary>
		/// Count -1 means no results and is checked last, so it wins even against a threshold below
		/// -1. Any other count at or below the threshold yields null.
		/// </summary>
		private void UpdateDataCountMessage(int companyNominalAccountCount)
		{
			string newTooMoreMessage = null;

			if (companyNominalAccountCount > ContextInfo.CountThreshold)
			{
				newTooMoreMessage = @"Die Suche hat zu viele Ergebnisse geliefert. Schränken Sie Ihre Suche ein.";
			}

			if (companyNominalAccountCount == -1)
			{
				newTooMoreMessage = @"Die Suche hat keine Ergebnisse geliefert.";
			}

			TooManyRecordsFoundText = newTooMoreMessage;
		}

		private object GetDtoFromSelectedData(object selectedData)
		{
			if (!(selectedData is IBrowseCompanyNominalAccount browseObject))
			{
				return null;
			}

			return ReadCompanyNominalAccountDtoFromBrowseObject(browseObject);
		}

		/// <summary>
		/// Returns null when no reader service is registered.
		/// </summary>
		private object ReadCompanyNominalAccountDtoFromBrowseObject(object selectedData)
		{
			IDataBrowseCompanyNominalAccountReader dataReader = Services.Get<IDataBrowseCompanyNominalAccountReader>();

			return dataReader?.ReadCompanyNominalAccountByBrowseCompanyNominalAccount(
				selectedData as IBrowseCompanyNominalAccount);
		}

		/// <summary>
		/// Takes the view's own window settings if it supplies them, else a 1024x768 window without
		/// minimize or maximize buttons. Modal and Title are always overwritten.
		/// </summary>
		private ISmartPartInfo GetLayoutInfo()
		{
			WindowSmartPartInfo winInfo = null;

			if (ToSmartPartControl(DataBrowseDialogView) is ISmartPartInfoProvider provider)
			{
				winInfo = provider.GetSmartPartInfo(typeof(WindowSmartPartInfo)) as WindowSmartPartInfo;
			}

			if (winInfo == null)
			{
				winInfo = new WindowSmartPartInfo();
				winInfo.MinimizeBox = false;
				winInfo.MaximizeBox = false;
				winInfo.Size = new Size(1024, 768);
			}

			winInfo.Modal = true;
			winInfo.Title = GetTitlebarByContext();

			return winInfo;
		}

		private void ReleaseSmartParts()
		{
			if (DataBrowseDialogView != null)
			{
				SmartPartManager.RemoveSmartPart(DataBrowseDialogView, this);
				DataBrowseDialogView = null;
			}
		}

		private void ReleaseWorkspaces()
		{
			if (DataBrowsedDialogWorkspace != null)
			{
				WorkspaceManager.RemoveWorkspace(DataBrowsedDialogWorkspace, this);
				DataBrowsedDialogWorkspace = null;
			}

		}

		#endregion

	}
}
