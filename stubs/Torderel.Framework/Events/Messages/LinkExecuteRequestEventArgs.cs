/*
 * Stand-in for the host framework's click on a link in a shown message (Torderel.Framework.Events
 * .Messages.LinkExecuteRequestEventArgs): the message and the link's id (such as a file path).
 */
using System;
using Torderel.Framework.Messages;

namespace Torderel.Framework.Events.Messages
{
    public class LinkExecuteRequestEventArgs : EventArgs
    {
        public LinkExecuteRequestEventArgs(IMessageObject messageObject, string linkId)
        {
            MessageObject = messageObject;
            LinkId = linkId;
        }

        public IMessageObject MessageObject { get; }

        public string LinkId { get; }
    }
}
