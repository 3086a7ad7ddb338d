/*
 * Stand-in for the host framework's message list (Torderel.Framework.Messages.IListMessageListener):
 * a list of messages that a tool window shows, each under a caption (the field it is about).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Messages
{
    public interface IListMessageListener
    {
        MessageObjectCollection Messages { get; }

        void Show(IMessageObject message, string caption);
    }
}
