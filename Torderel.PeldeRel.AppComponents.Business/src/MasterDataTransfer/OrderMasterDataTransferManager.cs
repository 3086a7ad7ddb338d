using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;

using Torderel.Framework.Diagnostics;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using System.Threading;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
	/// <summary>
	/// Dient zum Abgleich mit den Stammdaten.
	/// </summary>
	[Service(typeof(IOrderMasterDataTransferManager))]
	public sealed class OrderMasterDataTransferManager : IOrderMasterDataTransferManager
	{
		/// <summary>
		/// The workitem
		/// </summary>
		private readonly WorkItem workItem;

		/// <summary>
		/// The resource data manager.
		/// </summary>
		private IResourceDataManager _resourceDataManager;
       
		/// <summary>
		/// The order data provider.
		/// </summary>
		private IOrderDataProvider _orderDataProvider;

		/// <summary>
		/// The service for CaseFile access.
		/// </summary>
		private ICaseFilePersistenceService _caseFilePersistenceService;

		/// <summary>
		/// The service for Client access.
		/// </summary>
		private IClientPersistenceService _clientPersistenceService;

		/// <summary>
		/// The service for Order access.
		/// </summary>
		private IOrderPersistenceService _orderPersistenceService;

		/// <summary>
		/// The service for information about Properties.
		/// </summary>
		private IPropertyPersistenceService _propertyPersistenceService;

		/// <summary>
		/// The configuration service.
		/// </summary>
		private IConfigurationService _configurationService;

		/// <summary>
		/// The service for information about protocol.
		/// </summary>
		private IProtocolMasterDataTransferManager _protocolMasterDataTransferManager;

		/// <summary>
		/// The service for information about cache.
		/// </summary>
		private IMasterDataTransferCacheManager _masterDataTransferCacheManager;

		/// <summary>
		/// Gets the resource data manager.
		/// </summary>
		private IResourceDataManager ResourceDataManager
		{
			get
			{
				// The service is resolved on first access and kept in the backing field, so later
				// calls reuse it; every service getter below follows the same pattern.
				return this._resourceDataManager ?? (this._resourceDataManager = this.workItem.Services.Get<IResourceDataManager>(true));
			}
		}

		/// <summary>
		/// Gets the client persistence service.
		/// </summary>
		private IClientPersistenceService ClientPersistenceService
		{
			get
			{
				return this._clientPersistenceService ?? (this._clientPersistenceService = this.workItem.Services.Get<IClientPersistenceService>(true));
			}
		}

		/// <summary>
		/// Gets the CaseFile persistence service.
		/// </summary>
		private ICaseFilePersistenceService CaseFilePersistenceService
		{
			get
			{
				return this._caseFilePersistenceService ?? (this._caseFilePersistenceService = this.workItem.Services.Get<ICaseFilePersistenceService>(true));
			}
		}

		/// <summary>
		/// Gets the Order persistence service.
		/// </summary>
		private IOrderPersistenceService OrderPersistenceService
		{
			get
			{
				return this._orderPersistenceService ?? (this._orderPersistenceService = this.workItem.Services.Get<IOrderPersistenceService>(true));
			}
		}

		/// <summary>
		/// Gets the Property persistence service.
		/// </summary>
		private IPropertyPersistenceService PropertyPersistenceService
		{
			get
			{
				return this._propertyPersistenceService ?? (this._propertyPersistenceService = this.workItem.Services.Get<IPropertyPersistenceService>(true));
			}
		}

		/// <summary>
		/// Gets the order data provider.
		/// </summary>
		private IOrderDataProvider OrderDataProvider
		{
			get
			{
				return this._orderDataProvider ?? (this._orderDataProvider = this.workItem.Services.Get<IOrderDataProvider>(true));
			}
		}

		/// <summary>
		/// Gets the configuration service.
		/// </summary>
		private IConfigurationService ConfigurationService
		{
			get
			{
				return this._configurationService ?? (this._configurationService = this.workItem.Services.Get<IConfigurationService>(true));
			}
		}
		
		/// <summary>
		/// Gets the protocol master data transfer manager.
		/// </summary>
		private IProtocolMasterDataTransferManager ProtocolMasterDataTransferManager
		{
			get
			{
				return this._protocolMasterDataTransferManager ?? (this._protocolMasterDataTransferManager = this.workItem.Services.Get<IProtocolMasterDataTransferManager>(true));
			}
		}

		/// <summary>
		/// Gets the master data transfer cache manager.
		/// </summary>
		private IMasterDataTransferCacheManager MasterDataTransferCacheManager
		{
			get
			{
				return this._masterDataTransferCacheManager ?? (this._masterDataTransferCacheManager = this.workItem.Services.Get<IMasterDataTransferCacheManager>(true));
			}
		}

		/// <summary>
		/// Initializes a new instance of the OrderMasterDataTransferManager class.
		/// </summary>
		public OrderMasterDataTransferManager([ServiceDependency] WorkItem workItem)
		{
			// Only the work item is stored here; services are looked up when first used, so
			// construction needs no other registered service.
			this.workItem = workItem;
		}

		/// <summary>
		/// Executes the master data transfer.
		/// </summary>
		public TransferResult ExecuteMasterDataTransfer(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, this))
			{
				// This guard sits outside the try block, so a missing options object is not caught
				// or protocolled by the catch blocks below.
				Guard.ArgumentNotNull(dataTransferOptions, "DataTransferOptions");

				var transferResult = new TransferResult();

				try
				{
					// With the order transfer switched off, an empty result is returned and
					// nothing is written to the protocol.
					if (!dataTransferOptions.Orders)
					{
						return transferResult;
					}

					// This guard sits inside the try block, so a missing filter is handled by the
					// catch blocks below like any other failure.
					Guard.ArgumentNotNull(dataTransferOptions.FilterOrders, "DataTransferOptions.FilterOrders");

					// Transfer specific order
					if (dataTransferOptions.FilterOrders.SpecificOrder)
					{
						// A specific-order request with a null or empty year number returns an
						// empty result. Because the specific branch always returns,
						// TransferMultipleOrders only ever runs with SpecificOrder false.
						if (string.IsNullOrEmpty(dataTransferOptions.FilterOrders.SearchYearNumber))
						{
							return transferResult;
						}

						var singleOrderResult = this.TransferSingleOrder(waitingDialog, dataTransferOptions, dataTransferOptions.FilterOrders.SearchYearNumber, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
						transferResult.AddResult(singleOrderResult);
						return transferResult;
					}

					return this.TransferMultipleOrders(waitingDialog, dataTransferOptions, transferResult, dataTransferResult);
				}
				catch (DmsAppComponentsBusinessException ex)
				{
					// Business exceptions are written into transferResult and the protocol and are
					// then swallowed, so the caller receives the partly filled result returned at
					// the end.
					this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OrderMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_Result_Error", null);
				}
				catch (Exception ex)
				{
					this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OrderMasterDataTransferManagerModule.ExecuteMasterDataTransfer, Namespace.TraceCategory, transferResult, ex, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_Result_Error", null);
					// Other exceptions are protocolled the same way, but only system exceptions
					// are rethrown; all remaining ones end in the returned result.
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Transfers a single order identified by its year number.
		/// </summary>
		private TransferResult TransferSingleOrder(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, string yearNumber, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferSingleOrder, Namespace.TraceCategory, this))
			{
				// The header is written only for a direct specific-order request. When this method
				// is called for each entry of a year-number list, SpecificOrder is false, so the
				// header and the single-transfer protocol in TransferOrder are skipped.
				if (dataTransferOptions.FilterOrders.SpecificOrder)
				{
					this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Specific_Single", 0);
				}
				bool workContinuationAllowed = false;
				var transferResult = new TransferResult();

				// The format type is fetched once and used for both the Client and the Manage
				// reader.
				var formatTypeResponsibleEmployeeOrPartner = this.ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();

				// Look For Client OrderType
				using (var orderDataReaderClient = this.OrderDataProvider.CreateReaderFilterSpecificOrder(OrderType.Client, formatTypeResponsibleEmployeeOrPartner, yearNumber))
				{
					// More than one match is only logged; TransferOrder transfers just the first
					// record of the reader.
					var countClients = orderDataReaderClient.Count();
					if (countClients > 0)
					{
						if (countClients > 1)
						{
							DmsRecorder.RecordInformation(Reasons.Data, OpCodes.OrderMasterDataTransferManagerModule.TransferSingleOrder, Namespace.TraceCategory, "Client:Order exists more then once: {0} - YearNumber: {1}", countClients, yearNumber);
						}

						var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
						var clientOrderResult = this.TransferOrder(waitingDialog, dataTransferOptions, waitingSubText, orderDataReaderClient, refreshReferencedDataFromDataProvider, dataTransferResult);

						transferResult.AddResult(clientOrderResult);

						// After a successful Client transfer, the Manage reader is never opened
						// for the same year number.
						if (clientOrderResult.ResultCode == ResultCode.Successful)
						{
							workContinuationAllowed = true;
						}
					}
				}

				// Returns early when the Client attempt succeeded or when the merged result no
				// longer allows work to continue. Otherwise the Manage order type is tried next.
				if (workContinuationAllowed || !transferResult.CheckContinueWorkAllowed())
				{
					return transferResult;
				}

				// Look For Manage OrderType
				using (var orderDataReaderManage = this.OrderDataProvider.CreateReaderFilterSpecificOrder(OrderType.Manage, formatTypeResponsibleEmployeeOrPartner, yearNumber))
				{
					var countManages = orderDataReaderManage.Count();
					if (countManages > 0)
					{
						if (countManages > 1)
						{
							DmsRecorder.RecordInformation(Reasons.Data, OpCodes.OrderMasterDataTransferManagerModule.TransferSingleOrder, Namespace.TraceCategory, "Manage:Order exists more then once: {0} - YearNumber: {1}", countManages, yearNumber);
						}

						var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_SingleTransfer_Progress", "Torderel.PeldeRel.AppComponents.Resources");
						var manageOrderResult = this.TransferOrder(waitingDialog, dataTransferOptions, waitingSubText, orderDataReaderManage, refreshReferencedDataFromDataProvider, dataTransferResult);

						transferResult.AddResult(manageOrderResult);

						if (manageOrderResult.ResultCode == ResultCode.Successful)
						{
							workContinuationAllowed = true;
						}						
					}
				}

				// When neither reader produced a successful transfer, the result is set to one
				// order in total and none successful, and a warning naming the year number is
				// protocolled. This also covers a year number that matches nothing in either order
				// type.
				if (!workContinuationAllowed)
				{
					transferResult.SetCounts(1, 0);
					this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.OrderMasterDataTransferManagerModule.TransferSingleOrder, Namespace.TraceCategory, transferResult, null, this.GetBez(yearNumber));
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Transfers the orders selected by the filter options.
		/// </summary>
		private TransferResult TransferMultipleOrders(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, TransferResult transferResult, DataTransferResult dataTransferResult)
		{
			// The filters are processed in a fixed order: all orders (exclusive), order year,
			// changed orders, orders having a case file, one client, a year-number list and a
			// client list. Each result is merged into the transferResult passed in by the caller.
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferMultipleOrders, Namespace.TraceCategory, this))
			{
				try
				{
					var formatTypeResponsibleEmployeeOrPartner = this.ConfigurationService.GetFormatTypeResponsibleEmployeeOrPartner();

					// NoFilter overrides every other filter flag, because all the filters live in
					// the else branch.
					if (dataTransferOptions.FilterOrders.NoFilter)
					{
						this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_All", 0);
						var allOrdersResult = this.TransferAllOrders(waitingDialog, formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
						transferResult.AddResult(allOrdersResult);
					}
					else
					{
						if (dataTransferOptions.FilterOrders.FilterOrderYear.HasValue)
						{
							this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_OrderYear", 0, dataTransferOptions.FilterOrders.FilterOrderYear.Value);
							var year = dataTransferOptions.FilterOrders.FilterOrderYear.Value;
							var orderYearResult = this.TransferAllOrderFilterOrderYear(waitingDialog, formatTypeResponsibleEmployeeOrPartner, year, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
							transferResult.AddResult(orderYearResult);
						}

						// Cancellation or a stopping result is checked only between the first
						// filters. The client, year-number list and client list steps run without
						// such a check between them.
						if (!transferResult.CheckContinueWorkAllowed())
						{
							return transferResult;
						}

						if (dataTransferOptions.FilterOrders.ChangesSinceLastTransfer)
						{
							this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Changed", 0);
							var changedOrdersResult = this.TransferChangedOrders(waitingDialog, formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
							transferResult.AddResult(changedOrdersResult);
						}

						if (!transferResult.CheckContinueWorkAllowed())
						{
							return transferResult;
						}

						if (dataTransferOptions.FilterOrders.ReferencingCaseFile)
						{
							this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_HavingCaseFile", 0);
							var havingCaseFileResult = this.TransferAllOrderFilterHavingCaseFile(waitingDialog, formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
							transferResult.AddResult(havingCaseFileResult);
						}

						if (!transferResult.CheckContinueWorkAllowed())
						{
							return transferResult;
						}

						// The single-client filter runs only when a non-empty client Guid was
						// supplied.
						if (dataTransferOptions.FilterOrders.ReferencingClient && dataTransferOptions.FilterOrders.SearchClientGuid != Guid.Empty)
						{
							this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_All", 0);
							var clientOrdersResult = this.TransferOrdersReferencingClient(waitingDialog, formatTypeResponsibleEmployeeOrPartner, dataTransferOptions.FilterOrders.SearchClientGuid, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);
							transferResult.AddResult(clientOrdersResult);
						}

						// The list filters run only when their list is non-null and holds at least
						// one entry.
						if (dataTransferOptions.FilterOrders.SpecificOrderList && dataTransferOptions.FilterOrders.SearchYearNumberList != null && dataTransferOptions.FilterOrders.SearchYearNumberList.Any())
						{
							this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Specific_Multi", 0);
							var transferResultSpecificList = this.TransferOrdersForYearNumbers(waitingDialog, dataTransferOptions, dataTransferResult);
							transferResult.AddResult(transferResultSpecificList);
						}

						if (dataTransferOptions.FilterOrders.ReferencingClientList && dataTransferOptions.FilterOrders.SearchClientGuidList != null && dataTransferOptions.FilterOrders.SearchClientGuidList.Any())
						{
							this.ProtocolMasterDataTransferManager.HeaderObject("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Order_Header_Specific_Multi", 0);
							var transferResultSpecificList = this.TransferOrdersForReferencingClients(waitingDialog, dataTransferOptions, formatTypeResponsibleEmployeeOrPartner, dataTransferResult);
							transferResult.AddResult(transferResultSpecificList);
						}
					}
					
					return transferResult;
				}
				finally
				{
					// This runs in finally, so the redundant order relations are refreshed once
					// after any successful transfer, even when a later step throws.
					if (transferResult.CountSuccessful > 0)
					{
						this.CaseFilePersistenceService.RefreshRedundantRelationOrders();
					}
				}
			}
		}

		/// <summary>
		/// Determines whether the orders are transferred as XML.
		/// </summary>
		private bool TransferOrderAsXml()
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferOrderAsXml, Namespace.TraceCategory, this))
			{
				try
				{
					// The stored value is read with 1 as its second argument, and XML package mode
					// is chosen only when the value equals exactly 1.
					var transferXml = this.PropertyPersistenceService.GetProperty("TransOrderXml", MasterDataTransferConsts.TransferOrderXmlDefault);

					var result = transferXml == 1;
					scope.SetScopeReturnValue(result);
					return result;
				}
				catch (Exception ex)
				{
					DmsRecorder.RecordError(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferOrderAsXml, Namespace.TraceCategory, ex);
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					// Non-system read failures are wrapped in a business exception, so callers see
					// one exception type for a bad property.
					throw new DmsAppComponentsBusinessException("Value 'TransOrderXml' could not be read from table 'u_dms_eigenschaften'!", ex);
				}
			}
		}

		/// <summary>
		/// Gets the package size for the XML transfer.
		/// </summary>
		private int PackageSizeXml()
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, this))
			{
				try
				{
					// The number of orders collected before each XML save, read with 10000 as its
					// second argument. A value of 0 makes every order a package of its own,
					// because the full check in TransferOrders is true after the first add.
					var packageSizeXml = this.PropertyPersistenceService.GetProperty("OrderPackSizeXml", MasterDataTransferConsts.DefaultOrderPackSizeXml);

					scope.SetScopeReturnValue(packageSizeXml);
					return packageSizeXml;
				}
				catch (Exception ex)
				{
					DmsRecorder.RecordError(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.PackageSizeXml, Namespace.TraceCategory, ex);
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Value 'OrderPackSizeXml' could not be read from table 'u_dms_eigenschaften'!", ex);
				}
			}
		}

		/// <summary>
		/// Converts the orderList into an XML string.
		/// </summary>
		/// <param name="orderList">The orderList.</param>
		public string OrderListToXml(IEnumerable<IOrder> orderList)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.OrderListToXml, Namespace.TraceCategory, this))
			{
				string xml;

				var orderXmlList = new List<OrderXml>();
				// A null list is treated as empty, which produces XML with an empty root element
				// instead of an error.
				if (orderList == null)
				{
					orderList = new List<IOrder>(0);
				}

				foreach (var order in orderList)
				{
					var orderXml = new OrderXml(order);
					orderXmlList.Add(orderXml);
				}

				try
				{
					using (var stringWriter = new StringWriter(CultureInfo.InvariantCulture))
					{
						// No XML declaration is written, so the string starts directly at the root
						// element. Character checking is off, so characters that are invalid in
						// XML are written as they are instead of stopping serialization.
						var xmlWriterSettings = new System.Xml.XmlWriterSettings();
						xmlWriterSettings.OmitXmlDeclaration = true;
						xmlWriterSettings.CheckCharacters = false;

						var xmlSerializerNamespaces = new XmlSerializerNamespaces();
						// Mapping the empty prefix to the empty namespace keeps the serializer
						// from adding its default xsi and xsd namespace attributes to the root
						// element.
						xmlSerializerNamespaces.Add("", "");

						var xmlSerializer = new XmlSerializer(typeof(List<OrderXml>));
						var xmlWriter = System.Xml.XmlWriter.Create(stringWriter, xmlWriterSettings);
						xmlSerializer.Serialize(xmlWriter, orderXmlList, xmlSerializerNamespaces);

						xml = stringWriter.ToString();
					}
				}
				catch (Exception ex)
				{
					// Non-system failures become a business exception, which SaveOrderPackageAsXml
					// catches and turns into a protocol error.
					DmsRecorder.RecordError(Reasons.Error, OpCodes.OrderMasterDataTransferManagerModule.OrderListToXml, Namespace.TraceCategory, ex);
					if (DmsExceptionHelper.IsSystemException(ex))
					{
						throw;
					}

					throw new DmsAppComponentsBusinessException("Error while generate xml for orders.", ex);
				}

				return xml;
			}
		}

		/// <summary>
		/// Returns true only when a dialog exists and cancellation was requested, and in that case
		/// it also marks the given result as interrupted. A null dialog never cancels.
		/// </summary>
		private bool CheckWaitingCanceled(IWaitDialog waitingDialog, TransferResult transferResult)
		{
			if (waitingDialog != null)
			{
				if (waitingDialog.CancellationToken.IsCancellationRequested)
				{
					transferResult.ResultCode = ResultCode.InterruptedTransfer;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Progress text is optional; with a null dialog nothing happens, which lets nested calls
		/// run without a dialog.
		/// </summary>
		private void SetWaitingSubText(IWaitDialog waitDialog, string subText)
		{
			if (waitDialog == null)
			{
				return;
			}

			waitDialog.SubStatusText = subText;
		}

		/// <summary>
		/// Transfers Client orders first and then Manage orders, each through its own reader, which
		/// is disposed before the next one is opened.
		/// </summary>
		private TransferResult TransferAllOrders(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferAllOrders, Namespace.TraceCategory, this))
			{
				var transferResult = new TransferResult();

				// Read Orders of Type: OrderType.Client
				using (var orderDataReader = this.OrderDataProvider.CreateReaderAllOrders(OrderType.Client, formatTypeResponsibleEmployeeOrPartner))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClient_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					var protokolHeaderText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header", "Torderel.PeldeRel.AppComponents.Resources");

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);
				}

				// When the Client pass leaves a result that forbids continuing, the method returns
				// before the Manage pass and before the TransAllOrdersOk property is written.
				if (!transferResult.CheckContinueWorkAllowed())
				{
					return transferResult;
				}

				// Read Orders of Type: OrderType.Manage
				using (var orderDataReader = this.OrderDataProvider.CreateReaderAllOrders(OrderType.Manage, formatTypeResponsibleEmployeeOrPartner))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManage_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					var protokolHeaderText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header", "Torderel.PeldeRel.AppComponents.Resources");

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);
				}

				// The completion timestamp is written only by this full transfer, and only when
				// the merged result of both passes is Successful.
				this.SetPropertyTransAllOrdersOk(transferResult);

				return transferResult;
			}
		}

		/// <summary>
		/// Same Client-then-Manage sequence as TransferAllOrders, limited to one order year, but it
		/// writes no completion property.
		/// </summary>
		private TransferResult TransferAllOrderFilterOrderYear(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, int year, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferAllOrderFilterOrderYear, Namespace.TraceCategory, this))
			{
				var transferResult = new TransferResult();

				// Read Orders of Type: OrderType.Client
				using (var orderDataReader = this.OrderDataProvider.CreateReaderFilterOrderYear(OrderType.Client, formatTypeResponsibleEmployeeOrPartner, year))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientOrderYear_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					// The year fills the {0} placeholder of the progress resource text.
					waitingSubText = string.Format(waitingSubText, year);

					var protokolHeaderText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header", "Torderel.PeldeRel.AppComponents.Resources");

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);
				}

				if (!transferResult.CheckContinueWorkAllowed())
				{
					return transferResult;
				}

				// Read Orders of Type: OrderType.Manage
				using (var orderDataReader = this.OrderDataProvider.CreateReaderFilterOrderYear(OrderType.Manage, formatTypeResponsibleEmployeeOrPartner, year))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageOrderYear_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					waitingSubText = string.Format(waitingSubText, year);

					var protokolHeaderText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header", "Torderel.PeldeRel.AppComponents.Resources");

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);
				}

				return transferResult;
			}
		}
		/// <summary>
		/// Only the Client order type is read here; there is no Manage pass for orders having a
		/// case file.
		/// </summary>
		private TransferResult TransferAllOrderFilterHavingCaseFile(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferAllOrderFilterHavingCaseFile, Namespace.TraceCategory, this))
			{
				var transferResult = new TransferResult();

				// Read Orders of Type: OrderType.Client
				using (var orderDataReader = this.OrderDataProvider.CreateReaderFilterAllOrderTypeClientHavingCaseFile(formatTypeResponsibleEmployeeOrPartner))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientHavingCaseFile_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					var protokolHeaderText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header", "Torderel.PeldeRel.AppComponents.Resources");

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Client-then-Manage sequence for the orders the provider reports as changed; the
		/// cancellation path in TransferOrders can mark the reader's last timestamp for deletion on
		/// close.
		/// </summary>
		private TransferResult TransferChangedOrders(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferChangedOrders, Namespace.TraceCategory, this))
			{
				var transferResult = new TransferResult();

				// Read Orders of Type: OrderType.Client
				using (var orderDataReader = this.OrderDataProvider.CreateReaderFilterChangedOrders(OrderType.Client, formatTypeResponsibleEmployeeOrPartner))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientChanged_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					var protokolHeaderText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header", "Torderel.PeldeRel.AppComponents.Resources");

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);
				}

				if (!transferResult.CheckContinueWorkAllowed())
				{
					return transferResult;
				}

				// Read Orders of Type: OrderType.Manage
				using (var orderDataReader = this.OrderDataProvider.CreateReaderFilterChangedOrders(OrderType.Manage, formatTypeResponsibleEmployeeOrPartner))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageChanged_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					var protokolHeaderText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header", "Torderel.PeldeRel.AppComponents.Resources");

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Transfers Client and then Manage orders of one client; the client's description is put
		/// into both the progress text and the protocol headers.
		/// </summary>
		private TransferResult TransferOrdersReferencingClient(IWaitDialog waitingDialog, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, Guid clientGuid, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferOrdersReferencingClient, Namespace.TraceCategory, this))
			{
				var transferResult = new TransferResult();

				// Read for selected Client
				var selectedClient = this.ClientPersistenceService.GetClientByGuid(clientGuid);
				// An unknown client Guid yields an empty result without a protocol entry.
				if (selectedClient == null)
				{
					return transferResult;
				}

				var clientBez = selectedClient.GetBez(this.ResourceDataManager);

				// Read Orders of Type: OrderType.Client
				using (var orderDataReader = this.OrderDataProvider.CreateReaderFilterClient(OrderType.Client, formatTypeResponsibleEmployeeOrPartner, clientGuid))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientReferencingClient_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					waitingSubText = string.Format(waitingSubText, clientBez);

					var protokolHeaderText = string.Format(this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header_HavingSpecificClient", "Torderel.PeldeRel.AppComponents.Resources"), clientBez);

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);					
				}

				if (!transferResult.CheckContinueWorkAllowed())
				{
					return transferResult;
				}

				// Read Orders of Type: OrderType.Manage
				using (var orderDataReader = this.OrderDataProvider.CreateReaderFilterClient(OrderType.Manage, formatTypeResponsibleEmployeeOrPartner, clientGuid))
				{
					var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllManageReferencingClient_Progress", "Torderel.PeldeRel.AppComponents.Resources");
					waitingSubText = string.Format(waitingSubText, clientBez);

					var protokolHeaderText = string.Format(this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header_HavingSpecificClient", "Torderel.PeldeRel.AppComponents.Resources"), clientBez);

					var ordersResult = this.TransferOrders(waitingDialog, protokolHeaderText, waitingSubText, orderDataReader, refreshReferencedDataFromDataProvider, dataTransferResult);
					transferResult.AddResult(ordersResult);					
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Runs TransferSingleOrder for each year number in the list and protocols the successful
		/// and total counts once at the end.
		/// </summary>
		private TransferResult TransferOrdersForYearNumbers(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferOrdersForYearNumbers, Namespace.TraceCategory, this))
			{
				var transferResult = new TransferResult();

				var searchYearNumberList = dataTransferOptions.FilterOrders.SearchYearNumberList;
				// The list is turned into an array once, so the count and the loop see the same
				// entries.
				var searchYearNumbers = searchYearNumberList.ToArray();

				int actualWork = 0;

				var countYearNumbers = searchYearNumbers.Count();
				var countSuccessful = 0;

				var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllClientSpecificYearNumbers_Progress", "Torderel.PeldeRel.AppComponents.Resources");

				foreach (var yearNumber in searchYearNumbers)
				{
					if (this.CheckWaitingCanceled(waitingDialog, transferResult))
					{
						break;
					}

					actualWork++;

					// Progress is shown as the resource text followed by position and total, for
					// example " text 3 von 10" for the third of ten year numbers.
					this.SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubText, actualWork, countYearNumbers));
					// A null dialog is passed so the nested call can neither overwrite this
					// progress text nor react to cancellation itself; cancellation is checked at
					// the top of this loop instead.
					var singleOrderResult = this.TransferSingleOrder(null, dataTransferOptions, yearNumber, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);

					if (singleOrderResult.ResultCode == ResultCode.Successful)
					{
						countSuccessful++;
					}

					transferResult.AddResult(singleOrderResult);
				}

				// Example: five year numbers, four of them successful, are protocolled as four of
				// five. After a cancellation the total still counts the whole list.
				this.ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.OrderMasterDataTransferManagerModule.TransferOrdersForYearNumbers, Namespace.TraceCategory, transferResult, countSuccessful, countYearNumbers, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOrder");
				return transferResult;
			}
		}

		/// <summary>
		/// Runs TransferOrdersReferencingClient once per client Guid and merges the results;
		/// cancellation is checked before each client.
		/// </summary>
		private TransferResult TransferOrdersForReferencingClients(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, FormatTypeResponsibleEmployeeOrPartner formatTypeResponsibleEmployeeOrPartner, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferOrdersForReferencingClients, Namespace.TraceCategory, this))
			{
				var transferResult = new TransferResult();

				var searchClientGuidList = dataTransferOptions.FilterOrders.SearchClientGuidList;
				var searchClientGuids = searchClientGuidList.ToArray();

				int actualWork = 0;

				var countClients = searchClientGuids.Count();

				var waitingSubText = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AllReferencingClientGuids_Progress", "Torderel.PeldeRel.AppComponents.Resources");

				foreach (var clientGuid in searchClientGuids)
				{
					if (this.CheckWaitingCanceled(waitingDialog, transferResult))
					{
						break;
					}

					actualWork++;

					this.SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubText, actualWork, countClients));
					// A null dialog is passed here as well, so only this loop updates progress and
					// checks cancellation.
					var clientOrdersResult = this.TransferOrdersReferencingClient(null, formatTypeResponsibleEmployeeOrPartner, clientGuid, dataTransferOptions.RefreshReferencedDataFromDataProvider, dataTransferResult);

					transferResult.AddResult(clientOrdersResult);
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Returns an empty string for a blank year number, otherwise the single-order resource
		/// text with the year number in place of {0}.
		/// </summary>
		private string GetBez(string yearNumber)
		{
			if (string.IsNullOrWhiteSpace(yearNumber))
			{
				return string.Empty;
			}

			var bezFormat = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOrder", "Torderel.PeldeRel.AppComponents.Resources");
			return string.Format(bezFormat, yearNumber);
		}

		/// <summary>
		/// Same text as the string overload, taken from the order's year number; a null order or
		/// blank year number gives an empty string.
		/// </summary>
		private string GetBez(IOrder order)
		{
			if (order == null || string.IsNullOrWhiteSpace(order.YearNumber))
			{
				return string.Empty;
			}

			var bezFormat = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOrder", "Torderel.PeldeRel.AppComponents.Resources");
			return string.Format(bezFormat, order.YearNumber);
		}

		/// <summary>
		/// Transfers the first order of the reader.
		/// </summary>
		private TransferResult TransferOrder(IWaitDialog waitingDialog, DataTransferOptions dataTransferOptions, string waitingSubText, IOrderDataReader orderDataReader, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			// The Client or Manage header is chosen from the reader's order type and is written
			// only for a direct specific-order request.
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferOrder, Namespace.TraceCategory, this))
			{
				if (dataTransferOptions.FilterOrders.SpecificOrder)
				{
					this.ProtocolMasterDataTransferManager.HeaderObject(orderDataReader.OrderType == OrderType.Client ? "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderClient_Header" : "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_OrderManage_Header", 0);
				}

				// The result starts as Successful with zero counts; empty readers return it
				// unchanged.
				var transferResult = new TransferResult(ResultCode.Successful, 0, 0);
				var orderEqualityComparer = new OrderEqualityComparer();
								
				// Only the first record is transferred; any further matches in the reader are
				// ignored.
				var order = orderDataReader.GetFirst();

				if (order == null)
				{
					return transferResult;
				}

				// Both checks must pass: a reader with a first record but a count of zero also
				// ends here without a transfer.
				var countOrders = orderDataReader.Count();
				if (countOrders == 0)
				{
					return transferResult;
				}

				// The flag stays false when the save throws a DMS exception, so the
				// single-transfer protocol below records a failure for this order.
				bool? transfered = false;

				try
				{
					this.SetWaitingSubText(waitingDialog, waitingSubText);
					this.SaveOrderToDms(order, orderEqualityComparer, refreshReferencedDataFromDataProvider, dataTransferResult);
					// Unlike the bulk path, which refreshes all relations once at the end of
					// TransferMultipleOrders, this path refreshes the redundant relations for this
					// one order immediately after saving.
					this.CaseFilePersistenceService.RefreshRedundantRelationOrderForOder(order);
					this.MasterDataTransferCacheManager.AddOrderToSddCache(order);

					transfered = true;
				}
				catch (Exception ex)
				{
					// DMS exceptions become a warning for the order and are not rethrown; any
					// other exception propagates after the finally block has run.
					if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
					{
						this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.OrderMasterDataTransferManagerModule.TransferOrder, Namespace.TraceCategory, transferResult, ex, this.GetBez(order));
					}
					else
					{
						throw;
					}
				}
				finally
				{
					// The single-transfer counts are protocolled in finally, so they are also
					// written after a protocolled failure, but only for a direct specific-order
					// request.
					if (transfered.HasValue)
					{
						if (dataTransferOptions.FilterOrders.SpecificOrder)
						{
							this.ProtocolMasterDataTransferManager.ProtokollAndSetCountsSingleTransfer(OpCodes.OrderMasterDataTransferManagerModule.TransferOrder, Namespace.TraceCategory, transferResult, transfered.Value, this.GetBez(order));
						}
					}
				}

				return transferResult;
			}
		}

		/// <summary>
		/// Transfers the Orders.
		/// </summary>
		private TransferResult TransferOrders(IWaitDialog waitingDialog, string protokolHeaderText, string waitingSubText, IOrderDataReader orderDataReader, bool refreshReferencedDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			// Writes the protocol header, reads every order from the reader and saves it either in
			// XML packages or one by one. It then protocols the successful count against the
			// reader's count.
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, this))
			{
				this.ProtocolMasterDataTransferManager.HeaderObjectText(protokolHeaderText, 0);

				var transferResult = new TransferResult(ResultCode.Successful, 0, 0);

				var waitingSubTextRead = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Read_Progress", "Torderel.PeldeRel.AppComponents.Resources");
				// The read text is shown first because reading the first record and the count can
				// take time before any per-order progress appears.
				this.SetWaitingSubText(waitingDialog, waitingSubTextRead);

				var orderEqualityComparer = new OrderEqualityComparer();

				var order = orderDataReader.GetFirst();

				// An empty reader is protocolled as zero of zero and ends with the Successful
				// result.
				if (order == null)
				{
					this.ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, transferResult, 0, 0, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOrder");
					return transferResult;
				}

				// The stored property decides the mode once for the whole reader.
				var moreToTransfer = this.TransferOrderAsXml();

				int actualWork = 0;

				var countOrders = orderDataReader.Count();
				var countSuccessful = 0;

				if (moreToTransfer)
				{
					// The list is created with the package size as capacity and is replaced, not
					// cleared, after each save.
					var packageSizeXml = this.PackageSizeXml();
					var actual = 0;

					var waitingSubTextWrite = this.ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_Write_AsXml_Progress", "Torderel.PeldeRel.AppComponents.Resources");

					var orderForXmlList = new List<IOrder>(packageSizeXml);

					while (order != null)
					{
						try
						{
							// On cancellation the reader is told to delete its last timestamp when
							// it is closed; the caller's using block disposes it after this method
							// returns. Orders already collected in the current package are still
							// saved after the loop.
							if (this.CheckWaitingCanceled(waitingDialog, transferResult))
							{
								// Nur einen Zeitstempel löschen, wenn wir importieren.
								orderDataReader.DeleteLastTimestampOnClose = true;
								break;
							}

							actualWork++;

							this.SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubText, actualWork, countOrders));
							// Referenced data is resolved before the order is added, so a failing
							// lookup protocols a warning and keeps the order out of the package.
							this.GetActualReferencedData(order, refreshReferencedDataFromDataProvider, dataTransferResult);

							orderForXmlList.Add(order);
							actual++;

							// Example with a package size of 10000 and 25000 orders: packages are
							// saved after orders 10000 and 20000, and the last 5000 are saved
							// after the loop.
							if (actual >= packageSizeXml)
							{
								countSuccessful = this.SaveOrderPackageAsXml(waitingDialog, waitingSubTextWrite, orderForXmlList, countSuccessful, transferResult);
								orderForXmlList = new List<IOrder>(packageSizeXml);
								actual = 0;
							}
						}
						catch (Exception ex)
						{
							if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
							{
								this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, transferResult, ex, this.GetBez(order));
							}
							else
							{
								throw;
							}
						}

						// The next record is read outside the try block, so an order that failed
						// with a DMS exception is skipped and the loop goes on.
						order = orderDataReader.GetNext();
					}

					// Saves the last, partly filled package; it is skipped when the order count
					// was an exact multiple of the package size.
					if (orderForXmlList.Any())
					{
						countSuccessful = this.SaveOrderPackageAsXml(waitingDialog, waitingSubTextWrite, orderForXmlList, countSuccessful, transferResult);
					}
				}
				else
				{
					while (order != null)
					{
						try
						{
							if (this.CheckWaitingCanceled(waitingDialog, transferResult))
							{
								// Nur einen Zeitstempel löschen, wenn wir importieren.
								orderDataReader.DeleteLastTimestampOnClose = true;
								break;
							}

							actualWork++;

							this.SetWaitingSubText(waitingDialog, string.Format(" {0} {1} von {2}", waitingSubText, actualWork, countOrders));
							// Only orders that were saved and cached without an exception are
							// counted as successful.
							this.SaveOrderToDms(order, orderEqualityComparer, refreshReferencedDataFromDataProvider, dataTransferResult);
							this.MasterDataTransferCacheManager.AddOrderToSddCache(order);

							countSuccessful++;
						}
						catch (Exception ex)
						{
							if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
							{
								this.ProtocolMasterDataTransferManager.ProtcolAndResultWarningObject(OpCodes.OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, transferResult, ex, this.GetBez(order));
							}
							else
							{
								throw;
							}
						}

						order = orderDataReader.GetNext();
					}
				}

				// Example: 120 orders with 3 DMS failures are protocolled as 117 of 120. After a
				// cancellation the total is still the reader's full count.
				this.ProtocolMasterDataTransferManager.ProtokollAndSetCounts(OpCodes.OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, transferResult, countSuccessful, countOrders, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_MultipleOrder");
				return transferResult;
			}
		}

		/// <summary>
		/// Saves one package and returns the running success count increased by the package size.
		/// When saving fails with a DMS exception, the count comes back unchanged and an error is
		/// protocolled.
		/// </summary>
		private int SaveOrderPackageAsXml(IWaitDialog waitingDialog, string waitingSubTextWrite, IList<IOrder> orderForXmlList, int countSuccessful, TransferResult transferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.SaveOrderPackageAsXml, Namespace.TraceCategory, this))
			{
				// Starts empty so that the dump in the catch block receives an empty string when
				// the conversion itself failed.
				var xml = string.Empty;

				try
				{
					this.SetWaitingSubText(waitingDialog, waitingSubTextWrite);

					// Auftragsliste konvertieren und speichern
					xml = OrderListToXml(orderForXmlList);
					// The whole package is written in one call; the second argument is passed
					// along to the persistence service as it is.
					this.OrderPersistenceService.SaveOrders(xml, "transferxml");

					// The count rises by the full package only after SaveOrders returns, so a
					// package counts either completely or not at all.
					countSuccessful += orderForXmlList.Count;

					foreach (var order in orderForXmlList)
					{
						this.MasterDataTransferCacheManager.AddOrderToSddCache(order);
					}
				}
				catch (Exception ex)
				{
					// The XML is dumped for every failure, before deciding whether the exception
					// is rethrown.
					MasterDataTransferHelper.DumpXml("OrderXml", xml, ex);

					if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
					{
						// A DMS exception is protocolled as an error, and the orders of this
						// package are not added to the cache.
						this.ProtocolMasterDataTransferManager.ProtcolAndResultError(OpCodes.OrderMasterDataTransferManagerModule.SaveOrderPackageAsXml, Namespace.TraceCategory, transferResult, ex, null, "Schwerer Fehler bei der Übernahme der Aufträge!");
					}
					else
					{
						throw;
					}
				}

				return countSuccessful;
			}
		}

		/// <summary>
		/// Inserts a new order or updates an existing one, matched by year number; an existing
		/// order that the comparer finds equal is left unwritten.
		/// </summary>
		private void SaveOrderToDms(IOrder order, OrderEqualityComparer orderComparer, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.SaveOrderToDms, Namespace.TraceCategory, this))
			{
				Guard.ArgumentNotNull(order, "order");
				Guard.ArgumentNotNull(orderComparer, "orderComparer");

				var yearNumber = order.YearNumber;

				// References are resolved first, so the comparison and the copied values use the
				// cached company, branch, subject group, cost centre and client.
				GetActualReferencedData(order, refreshDataFromDataProvider, dataTransferResult);

				var targetDtoByOrder = this.OrderPersistenceService.GetOrderByYearNumber(yearNumber);

				if (targetDtoByOrder != null)
				{
					// An update runs only when the comparer finds a difference, which avoids
					// writes for unchanged orders.
					if (!targetDtoByOrder.EqualsTo(order, orderComparer))
					{
						this.SetRelevantData(targetDtoByOrder, order);
						this.OrderPersistenceService.UpdateOrder(targetDtoByOrder);
					}
				}
				else
				{
					// A new DTO is created from the service provider and filled from the source
					// order before being inserted.
					targetDtoByOrder = DmsServiceProvider.GetDto<IOrder>();
					this.SetRelevantData(targetDtoByOrder, order);
					this.OrderPersistenceService.InsertOrder(targetDtoByOrder);
				}
			}
		}

		/// <summary>
		/// Replaces the order's referenced objects with cache instances looked up by Guid; only the
		/// company and client lookups receive the refresh flag. Company, Branch, SubjectGroup,
		/// CostCentre and Client must be non-null, because their Guids are read directly.
		/// </summary>
		private void GetActualReferencedData(IOrder order, bool refreshDataFromDataProvider, DataTransferResult dataTransferResult)
		{
			// Wenn sich Abhängigkeiten geändert haben, werden automatisch die Daten mit dem refreshDataFromDataProvider aktualisiert.
			order.Company = this.MasterDataTransferCacheManager.GetCompanyByGuid(order.Company.Guid, refreshDataFromDataProvider);
			order.Branch = this.MasterDataTransferCacheManager.GetBranchByGuid(order.Branch.Guid);
			order.SubjectGroup = this.MasterDataTransferCacheManager.GetSubjectGroupByGuid(order.SubjectGroup.Guid);
			order.CostCentre = this.MasterDataTransferCacheManager.GetCostCentreByGuid(order.CostCentre.Guid);

			var clientGuid = order.Client.Guid;
			// A blank client Guid leaves the order's client as it is and skips the lookup.
			if (!string.IsNullOrWhiteSpace(clientGuid))
			{
				var client = this.MasterDataTransferCacheManager.GetClientByGuid(clientGuid, refreshDataFromDataProvider, dataTransferResult);
				// A missing client, or one whose Guid does not match, stops this order with a
				// business exception, which the callers protocol as a warning.
				if (client == null || !client.Guid.GuidEquals(clientGuid))
				{
					throw new DmsAppComponentsBusinessException("No client for caseFile from DataProvider! Guid: " + clientGuid);
				}

				order.Client = client;
			}
		}

		/// <summary>
		/// Writes the TransAllOrdersOk timestamp only for a Successful result; DMS errors while
		/// writing are recorded and protocolled as a warning instead of being thrown.
		/// </summary>
		private void SetPropertyTransAllOrdersOk(TransferResult transferResult)
		{
			using (DmsRecorder.RecordScope(Reasons.Info, OpCodes.OrderMasterDataTransferManagerModule.SetPropertyTransAllOrdersOk, Namespace.TraceCategory, this))
			{
				try
				{
					// Any other result code leaves the stored timestamp untouched.
					if (transferResult.ResultCode == ResultCode.Successful)
					{
						this.PropertyPersistenceService.SetPropertyDateTimeNow("TransAllOrdersOk");
					}
				}
				catch (Exception ex)
				{
					// Non-DMS exceptions are rethrown, which also ends TransferAllOrders.
					if (DmsMasterDataTransferUnhandledExceptionHandler.IsDmsException(ex))
					{
						DmsRecorder.RecordError(Reasons.Error, OpCodes.OrderMasterDataTransferManagerModule.TransferOrders, Namespace.TraceCategory, ex);
						this.ProtocolMasterDataTransferManager.ProtcolAndResultWarning(OpCodes.OrderMasterDataTransferManagerModule.SetPropertyTransAllOrdersOk, Namespace.TraceCategory, transferResult, null, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Transfer_Order_SetPropertyTransAllOrdersOk_Error", ex, false, "TransAllOrdersOk");
					}
					else
					{
						throw;
					}
				}
			}
		}

		#region Hilfsmethoden

		/// <summary>
		/// Copies the data fields and then the references from source to target, and marks the
		/// target as modified by the transfer.
		/// </summary>
		private void SetRelevantData(IOrder target, IOrder source)
		{
			using (DmsRecorder.RecordScope(Reasons.Data, OpCodes.OrderMasterDataTransferManagerModule.SetRelevantData, Namespace.TraceCategory, this))
			{
				// Guard is not null
				Guard.ArgumentNotNull(target, "target");
				Guard.ArgumentNotNull(source, "source");

				// Every inserted or updated order gets the fixed modifier "transfer" and an index
				// state of 0.
				target.SysModifyUser = "transfer";
				target.SysIndexState = MasterDataTransferConsts.SysIndexStateDefault;

				// Eigentlichen Datenfelder
				this.TransferOrderData(target, source);

				// Abhängigkeiten
				target.Company = source.Company;
				target.Branch = source.Branch;
				target.SubjectGroup = source.SubjectGroup;
				target.CostCentre = source.CostCentre;
				target.Client = source.Client;
			}
		}

		/// <summary>
		/// Copies the plain fields one by one; a field added to IOrder is not transferred unless it
		/// is also added here.
		/// </summary>
		private void TransferOrderData(IOrder target, IOrder source)
		{
			target.YearNumber = source.YearNumber;
			target.StateOfOrder = source.StateOfOrder;
			target.StateOfSettlement = source.StateOfSettlement;
			target.AssessmentYear = source.AssessmentYear;
			target.CreationDate = source.CreationDate;
			target.FiscalYear = source.FiscalYear;
			target.Name = source.Name;
			target.Type = source.Type;
			target.TypeGroup = source.TypeGroup;
			target.TypeGroupName = source.TypeGroupName;
			target.TypeName = source.TypeName;
			target.PartnerNumber = source.PartnerNumber;
			target.PartnerName = source.PartnerName;
			target.ResponsibleEmployee = source.ResponsibleEmployee;
			// The Guid is copied as well, so an updated order takes the source's Guid even though
			// it was found by year number.
			target.Guid = source.Guid;
		}
		#endregion
	}
}
