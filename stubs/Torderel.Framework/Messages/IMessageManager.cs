/*
 * Stand-in for the host framework's message manager (Torderel.Framework.Messages.IMessageManager):
 * it shows the message stored under a key (DMS...) with its arguments and returns the answer, hands
 * out a message to fill in and show later, and shows several messages at once.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Messages
{
    public interface IMessageManager
    {
        void Show(string key, params object[] args);

        void Show(WorkItem owner, string key, params object[] args);

        TResult Show<TResult>(string key, params object[] args);

        TResult Show<TResult>(WorkItem owner, string key, params object[] args);

        void Show(IMessageObject message);

        void Show(WorkItem owner, IMessageObject message);

        void Show(WorkItem owner, IMessageCollection messages);

        /// <summary>The message stored under the key.</summary>
        IMessageObject GetMessageObject(string key);

        IMessageCollection CreateMessageCollection();
    }
}
