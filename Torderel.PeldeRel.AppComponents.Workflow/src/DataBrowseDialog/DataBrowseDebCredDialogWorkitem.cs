/*
 * Runs a modal dialog for picking a debtor or creditor. The caller's context drives the title, the
 * count threshold and the client filter. Searches count matches first and load rows into the grid
 * only below the threshold, otherwise showing a message. The message and rows reach the view
 * through State, and the chosen row is resolved to a DTO that is stored on the caller's context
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
	[WorkItem("Torderel.PeldeRel.AppComponents.DataBrowseDialog.DebCredBrowseWorkitem")]
	public class DataBrowseDebCredDialogWorkitem : DmsBaseMicropartWorkItem, IDataBrowseWorkitem
	{
		/// <summary>
		/// Backing store for BrowseList; assigning it via the setter keeps the State grid binding
		/// current.
		/// </summary>
		private IList<object> _debCredList;
		private string _tooManyRecordsFound;

		private ISmartPart DataBrowseDialogView { get; set; }

		private IWorkspace DataBrowsedDialogWorkspace { get; set; }

		private BrowseDialogContextInfo ContextInfo { get; set; }

		/// <summary>
		/// Order matters: ContextInfo feeds the title built in GetLayoutInfo, and State must hold
		/// the message, filter and list before the view appears.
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
		/// With a client filter, e.g. number 2040, the title becomes "Debitor/Kreditor auswählen -
		/// Aktiver Filter: Mandant 2040". A matching FilterDtoType with a null FilterDto leaves the
		/// number empty.
		/// </summary>
		private string GetTitlebarByContext()
		{
			string titlebarText = "Debitor/Kreditor auswählen";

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
		/// Each assignment is pushed to State so the dialog message refreshes.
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
			get => _debCredList;
			private set
			{
				_debCredList = value;
				State["Microparts.DataBrowsing.GridDataBinding"] = _debCredList;
			}
		}

		public void RefreshData(string filter)
		{
			RefreshDebCredData(filter);
		}

		/// <summary>
		/// Leaves ResultDto unchanged when the row is null, not an IBrowseDebCred, or not
		/// resolvable by the reader. Only a resolved DTO and its runtime type are written to
		/// ContextInfo.
		/// </summary>
		public void SetSelectedDataRow(object selectedData)
		{
			using (var grp = DmsRecorder.RecordScope(Reasons.Information, DataBrowseModule.SetSelectedDataRow,
				"Setting debitor/creditor data to ContextInfo."))
			{
				try
				{
					if (selectedData == null)
					{
						grp.RecordInformation("SELECTEDDATA is <NULL> - returning.");
						return;
					}

					grp.RecordInformation("Reading debitor/creditor DTO by GridSelection.");
					var dto = GetDtoFromSelectedData(selectedData);

					if (dto == null)
					{
						grp.RecordInformation("NO debitor/creditor DTO FOUND! Returning.");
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
		/// Creates the hosting workspace before base initialization runs.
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
		/// Releases the view before its workspace. Null checks make each release a no-op once done.
		/// </summary>
		protected override void OnTerminating(CancelEventArgs args)
		{
			ReleaseSmartParts();
			ReleaseWorkspaces();

			base.OnTerminating(args);
		}

		#region Private

		/// <summary>
		/// Example with CountThreshold 300: 120 matches load rows, 301 clears the grid and shows
		/// the too-many text, 0 shows the no-results text. If the reader service is missing, an
		/// empty list is bound and no message changes.
		/// </summary>
		private void RefreshDebCredData(string filter)
		{
			using (var grp = DmsRecorder.RecordScope(Reasons.Information, DataBrowseModule.RefreshData, "Refreshing debitor/creditor data"))
			{
				try
				{
					IDataBrowseDebCredReader dataReader = Services.Get<IDataBrowseDebCredReader>();
					IList<IBrowseDebCred> debcredList = new List<IBrowseDebCred>();

					if (dataReader != null)
					{
						grp.RecordInformation("DebCredReader created - getting count");
						var count = dataReader.GetDebCredCount(filter, ContextInfo.FilterDto);

						if (count > 0 && count <= ContextInfo.CountThreshold)
						{
							grp.RecordInformation($"debitor/creditor count > 0 and < {count} - updating grid");
							UpdateDataCountMessage(count);
							// Reads with the filter DTO when one is set, matching how the count
							// was taken.
							debcredList = ContextInfo.FilterDto != null
								? dataReader.ReadBrowseDebCred(filter, ContextInfo.FilterDto)
								: dataReader.ReadBrowseDebCred(filter);
						}
						else if (count > ContextInfo.CountThreshold)
						{
							UpdateDataCountMessage(count);
							debcredList = dataReader.GetEmptyList();
							grp.RecordInformation($"debitor/creditor count greater than threshold ({ContextInfo.CountThreshold}) - updating message only");
						}
						else
						{
							UpdateDataCountMessage(-1);
							debcredList = dataReader.GetEmptyList();
						}
					}

					// A fresh List<object> is bound each time through the BrowseList setter.
					BrowseList = debcredList.Cast<object>().ToList();
				}
				catch (Exception exc)
				{
					DmsRecorder.RecordError(DataBrowseModule.RefreshData, exc);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the too-many text above the threshold and the no-results text for -1, with -1
		/// checked last. Every other count clears the message to null.
		/// </summary>
		private void UpdateDataCountMessage(int debCredCount)
		{
			string newTooMoreMessage = null;

			if (debCredCount > ContextInfo.CountThreshold)
			{
				newTooMoreMessage = @"Die Suche hat zu viele Ergebnisse geliefert. Schränken Sie Ihre Suche ein.";
			}

			if (debCredCount == -1)
			{
				newTooMoreMessage = @"Die Suche hat keine Ergebnisse geliefert.";
			}

			TooManyRecordsFoundText = newTooMoreMessage;
		}

		private object GetDtoFromSelectedData(object selectedData)
		{
			if (!(selectedData is IBrowseDebCred browseObject))
			{
				return null;
			}

			return ReadDebCredDtoFromBrowseObject(browseObject);
		}

		/// <summary>
		/// Yields null if the reader service is not registered.
		/// </summary>
		private object ReadDebCredDtoFromBrowseObject(object selectedData)
		{
			IDataBrowseDebCredReader dataReader = Services.Get<IDataBrowseDebCredReader>();

			return dataReader?.ReadDebCredByBrowseDebCred(
				selectedData as IBrowseDebCred);
		}

		/// <summary>
		/// Falls back to a 1024x768 window without minimize or maximize buttons when the view
		/// supplies no WindowSmartPartInfo. Modal and the context-based title are always set.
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
