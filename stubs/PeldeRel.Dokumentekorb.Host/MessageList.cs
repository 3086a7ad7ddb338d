/*
 * The document tray stand-in's data-quality window: the list of the messages the index mask shows
 * (see IListMessageListener), each as "caption: text". Clicking a message publishes the host's topic
 * LinkExecuteRequest with the list as sender and the message (its link id: none), once the list is
 * an item of a work item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torderel.Framework.EventModel;
using Torderel.Framework.Events.Messages;
using Torderel.Framework.Messages;

namespace PeldeRel.Dokumentekorb.Host
{
    public class MessageList : ListBox, IListMessageListener
    {
        private readonly MessageObjectCollection messages = new MessageObjectCollection();
        private readonly Dictionary<IMessageObject, string> captions = new Dictionary<IMessageObject, string>();

        public MessageList()
        {
            Name = "Messages";
            FormattingEnabled = true;
            Format += (sender, e) =>
            {
                var message = (IMessageObject)e.ListItem;
                string caption;
                e.Value = (captions.TryGetValue(message, out caption) && !string.IsNullOrEmpty(caption) ? caption + ": " : string.Empty) + message.Text;
            };
            DataSource = messages;
            MouseClick += (sender, e) =>
            {
                int index = IndexFromPoint(e.Location);
                if (index >= 0)
                    LinkExecuteRequest?.Invoke(this, new LinkExecuteRequestEventArgs(messages[index], null));
            };
        }

        [EventPublication(OnLinkExecuteRequestAttribute.EventTopic)]
        public event EventHandler<LinkExecuteRequestEventArgs> LinkExecuteRequest;

        public MessageObjectCollection Messages => messages;

        public void Show(IMessageObject message, string caption)
        {
            captions[message] = caption;
            messages.Add(message);
        }
    }
}
