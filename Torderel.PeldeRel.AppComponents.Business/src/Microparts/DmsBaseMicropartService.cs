/*
 * Gives derived micropart services shared framework services, each fetched from the injected
 * WorkItem's service collection on first use and then kept in a private field. Because every
 * property reads WorkItem.Services, WorkItem must be set before any of them is used. GetString
 * reads a text from one fixed resource set and turns literal backslash-n sequences into real line
 * breaks.
 */
using System;
using System.Threading;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.Collections;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Messages;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
	public abstract class DmsBaseMicropartService
	{
		/// <summary>
		/// Injected as a required dependency; every service property below depends on it, so
		/// reading one before injection fails.
		/// </summary>
		[ServiceDependency(Required = true)]
		public WorkItem WorkItem
		{
			get;
			set;
		}
		/// <summary>
		/// Resolved once and cached in _workItemManager; later reads return the cached instance.
		/// The three properties after it follow the same pattern.
		/// </summary>
		protected IWorkItemManager WorkItemManager
		{
			get
			{
				if (_workItemManager == null)
				{
					_workItemManager = LazyInitializer.EnsureInitialized(ref _workItemManager, () => this.WorkItem.Services.Get<IWorkItemManager>());
				}
				return _workItemManager;
			}
		}
		protected IConfigurationManager ConfigurationManager
		{
			get
			{
				if (_configurationManager == null)
				{
					_configurationManager = LazyInitializer.EnsureInitialized(ref _configurationManager, () => this.WorkItem.Services.Get<IConfigurationManager>());
				}
				return _configurationManager;
			}
		}
		protected IResourceDataManager ResourceDataManager
		{
			get
			{
				if (_resourceDataManager == null)
				{
					_resourceDataManager = LazyInitializer.EnsureInitialized(ref _resourceDataManager, () => this.WorkItem.Services.Get<IResourceDataManager>());
				}
				return _resourceDataManager;
			}
		}
		protected ITypeCatalog TypeCatalog
		{
			get
			{
				if (_typeCatalog == null)
				{
					_typeCatalog = LazyInitializer.EnsureInitialized(ref _typeCatalog, () => this.WorkItem.Services.Get<ITypeCatalog>());
				}
				return _typeCatalog;
			}
		}
		/// <summary>
		/// Unlike the properties above, resolved with a plain null check and no LazyInitializer;
		/// MessageManager below works the same way.
		/// </summary>
		protected IDmsDataModelAccessService DataModelAccessService
		{
			get
			{
				if (_dataAccessService == null)
				{
					_dataAccessService = WorkItem.Services.Get<IDmsDataModelAccessService>();
				}
				return _dataAccessService;
			}
		}
		protected IMessageManager MessageManager
		{
			get
			{
				if (_messageManager == null)
				{
					_messageManager = WorkItem.Services.Get<IMessageManager>();
				}
				return _messageManager;
			}
		}
		private IWorkItemManager _workItemManager;
		private IConfigurationManager _configurationManager;
		private IResourceDataManager _resourceDataManager;
		private ITypeCatalog _typeCatalog;
		private IDmsDataModelAccessService _dataAccessService;
		private IMessageManager _messageManager;
		/// <summary>
		/// Throws ArgumentNullException for a null or empty key. A null or empty lookup result is
		/// returned unchanged. Otherwise each two-character sequence backslash plus n becomes
		/// Environment.NewLine, so a stored "A\nB" with a literal backslash comes back as two
		/// lines.
		/// </summary>
		protected string GetString(string resourceKey)
		{
			if (string.IsNullOrEmpty(resourceKey))
			{
				throw new ArgumentNullException("resourceKey", "NO resource-key given!");
			}
			string text = ResourceDataManager.Get<string>(resourceKey, "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
			if (!string.IsNullOrEmpty(text))
			{
				text = text.Replace("\\n", Environment.NewLine);
			}
			return text;
		}
	}
}
