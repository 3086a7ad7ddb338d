/*
 * Shows two grids, one bound to the controller's office data and one to its user data, filled and
 * formatted when the control loads. The controller arrives through the Controller property and has
 * to be set before OnLoad, because LoadSettings and the double-click handlers use it without a
 * null check. Grid formatting and message sending both use services taken from the controller's
 * work item. Smart part info requests go to the provider built in InitializeComponent, and each
 * member runs inside a tracer scope.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.Windows.Controls;
using PeldeRel.Notification.Interface;

namespace PeldeRel.Notification.Presentation
{
	[SmartPart("PeldeRel.Notification.Smartpart.MetaInfoSmartpart")]
	public partial class MetaInfoView : System.Windows.Forms.UserControl, ISmartPartInfoProvider
	{
		
		/// <summary>
		/// Backing field of the Controller property; null until a value is injected.
		/// </summary>
		MetaInfoController controller;

		#region constructor
		public MetaInfoView()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.ctor", this, null))
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
			}
		}

		#endregion constructor

		#region methods
		/// <summary>
		/// OnLoad Methode
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.OnLoad", this, e))
			{
				// The base call raises the Load event before the grids are bound, so Load handlers
				// run with empty grids.
				base.OnLoad(e);
				LoadSettings();
			}
		}

		#endregion methods

		#region ctor
		/// <summary>
		/// Kontroller
		/// </summary>
		[CreateNew]
		public MetaInfoController Controller
		{
			get
			{
				using (IMethodTrace tracer = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.get_Controller", this, null))
				{
					Tracer.SetMethodReturnValue(tracer, this.controller);
					return this.controller;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.set_Controller", this, value))
				{
					// Only a non-null value gets a PropertyChanged subscription, and each such
					// assignment adds one.
					this.controller = value;
					if (this.controller != null)
					{
						this.controller.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ControllerPropertyChanged);
					}
				}
			}
		}

		/// <summary>
		/// Opens a trace scope and takes no other action, so controller property changes do not
		/// update the view.
		/// </summary>
		private void ControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.ControllerPropertyChanged", this, sender, e))
			{
			}
		}
		#endregion ctor

		#region Protected Methods
		private void LoadSettings()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.LoadSettings", this, null))
			{
				// Formatting runs after both DataSource assignments, so it applies to the bound
				// columns.
				lstOffice.DataSource = this.Controller.GetOfficeData();
				lstUser.DataSource = this.Controller.GetUserData();

				this.FormatGrid();
			}
		}

		private void FormatGrid()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.FormatGrid", this, null))
			{
				// The service is fetched fresh on each call, and both grids get the same two calls
				// in the same order.
				IGridPresentation ip = this.Controller.WorkItem.Services.Get<IGridPresentation>();
				ip.FormatGrid(lstOffice, typeof(FileData), 0);
				ip.FormatGrid(lstOffice, typeof(Filter), 1);

				ip.FormatGrid(lstUser, typeof(FileData), 0);
				ip.FormatGrid(lstUser, typeof(Filter), 1);
			}
		}
		#endregion Protected Methods

		#region IProgresInfoProvider Member

		public ISmartPartInfo GetSmartPartInfo(System.Type smartPartInfoType)
		{
			using (IMethodTrace tracer = Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.GetSmartPartInfo", this, smartPartInfoType))
			{
				// Returns what infoProvider holds, the windowSmartPartInfo with a fixed 660 by 380
				// size centered on the parent.
				ISmartPartInfo iSmartpar = this.infoProvider.GetSmartPartInfo(smartPartInfoType);
				Tracer.SetMethodReturnValue(tracer, iSmartpar);
				return iSmartpar;
			}
		}

		public event EventHandler RefreshSmartPartInfo;

		private void FireRefreshSmartPartInfo()
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.FireRefreshSmartPartInfo", this, null))
			{
				// The local copy means a handler removed between the null check and the call
				// cannot cause a null invocation.
				EventHandler pc = this.RefreshSmartPartInfo;
				if (pc != null)
					pc(this, EventArgs.Empty);
			}
		}
		#endregion IProgresInfoProvider Member

		private void lstOffice_DoubleClickSelectedRow(object sender, Torderel.Framework.Windows.Controls.DoubleClickEventArgs e)
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.lstOffice_DoubleClickSelectedRow", this, sender, e))
			{				
				// Clicks on empty rows or rows without a bound object are ignored.
				if (e.CurrentRow != null && e.CurrentRow.BindedObject != null)
				{
					// The as cast yields null for any bound object that is not FileData, and then
					// no message is sent.
					FileData data = e.CurrentRow.BindedObject as FileData;					
					// The service is fetched before the FileData check, so the lookup runs even
					// when nothing is sent.
					ISendMessageService sm = this.Controller.WorkItem.Services.Get<ISendMessageService>();
					// Passes the row's FilterGuid and Name with a lifetime of 3600.
					if (data != null)
						sm.SendMessage(data.FilterGuid, data.Name, 3600, true);
				}		
			}
		}

		/// <summary>
		/// Same logic as the office handler, so a change to one handler needs the same change in
		/// the other.
		/// </summary>
		private void lstUser_DoubleClickSelectedRow(object sender, Torderel.Framework.Windows.Controls.DoubleClickEventArgs e)
		{
			using (Tracer.TraceMethod(Torderel.Framework.Diagnostics.Level.Trace, "PeldeRel.Notification.Presentation.MetaInfoView.lstUser_DoubleClickSelectedRow", this, sender, e))
			{
				if (e.CurrentRow != null && e.CurrentRow.BindedObject != null)
				{
					FileData data = e.CurrentRow.BindedObject as FileData;
					ISendMessageService sm = this.Controller.WorkItem.Services.Get<ISendMessageService>();
					if (data != null)
						sm.SendMessage(data.FilterGuid, data.Name, 3600, true);
				}
			}
		}

	}
}
