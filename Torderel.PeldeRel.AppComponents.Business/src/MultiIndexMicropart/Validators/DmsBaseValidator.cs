/*
 * Base for the validators. It stores the WorkItem given at construction and resolves
 * IMessageManager from WorkItem.Services the first time MessageManager is read, then keeps that
 * instance for all later messages.
 */
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.Validators
{
  /// <summary>
  /// Base validator class
  /// </summary>
  internal abstract class DmsBaseValidator
  {
    private IMessageManager _messageManager;

    protected DmsBaseValidator(WorkItem workItem)
    {
      WorkItem = workItem;
    }

    protected WorkItem WorkItem { get; set; }

    /// <summary>
    /// Returns the active message manager. If service is not initialized or instance needs to be set, service instance will be registered.
    /// </summary>
    protected IMessageManager MessageManager
    {
      get
      {
        if (_messageManager == null)
        {
          // WorkItem must be non-null by the time the first message is shown, or this access
          // fails.
          _messageManager = WorkItem.Services.Get<IMessageManager>();
        }
        return _messageManager;
      }
    }
  }
}
