/*
 * Stand-in implementation of the host's message manager (see IMessageManager). The message texts
 * are not part of the stand-in: it shows the key and its arguments in a message box, with Yes, No
 * and Cancel when an answer is asked for (or the answers a MessageAnswerSet among the arguments
 * names). Every message is recorded in Shown; when Answer is set
 * (as tests do), no box is shown and Answer is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Messages
{
    [Service(typeof(IMessageManager))]
    public sealed class MessageManager : IMessageManager
    {
        /// <summary>Every message shown: its key and arguments.</summary>
        public IList<KeyValuePair<string, object[]>> Shown { get; } = new List<KeyValuePair<string, object[]>>();

        /// <summary>When set, the answer given to every message without showing it.</summary>
        public MessageResult? Answer { get; set; }

        public void Show(string key, params object[] args)
        {
            Ask(key, args, MessageBoxButtons.OK);
        }

        public void Show(WorkItem owner, string key, params object[] args)
        {
            Ask(key, args, MessageBoxButtons.OK);
        }

        public TResult Show<TResult>(string key, params object[] args)
        {
            MessageAnswerSet answers = (args ?? new object[0]).OfType<MessageAnswerSet>().DefaultIfEmpty(MessageAnswerSet.YesNoCancel).First();
            object[] shown = (args ?? new object[0]).Where(arg => !(arg is MessageAnswerSet)).ToArray();
            return (TResult)(object)Ask(key, shown, answers == MessageAnswerSet.OK ? MessageBoxButtons.OK
                                                  : answers == MessageAnswerSet.OKCancel ? MessageBoxButtons.OKCancel
                                                  : answers == MessageAnswerSet.YesNo ? MessageBoxButtons.YesNo
                                                  : MessageBoxButtons.YesNoCancel);
        }

        public TResult Show<TResult>(WorkItem owner, string key, params object[] args)
        {
            return Show<TResult>(key, args);
        }

        public void Show(WorkItem owner, IMessageObject message)
        {
            var stored = message as MessageObject;
            Ask(message.Identification, stored?.Parameters, MessageBoxButtons.OK);
        }

        public void Show(WorkItem owner, IMessageCollection messages)
        {
            foreach (IMessageObject message in messages)
                Show(owner, message);
        }

        public IMessageObject GetMessageObject(string key)
        {
            return new MessageObject(key);
        }

        public IMessageCollection CreateMessageCollection()
        {
            return new MessageCollection();
        }

        private MessageResult Ask(string key, object[] args, MessageBoxButtons buttons)
        {
            Shown.Add(new KeyValuePair<string, object[]>(key, args ?? new object[0]));
            if (Answer.HasValue)
                return Answer.Value;
            string text = key + (args == null || args.Length == 0 ? string.Empty : System.Environment.NewLine + string.Join(System.Environment.NewLine, args.Select(arg => Convert.ToString(arg))));
            switch (MessageBox.Show(text, key, buttons))
            {
                case DialogResult.OK:
                    return MessageResult.OK;
                case DialogResult.Yes:
                    return MessageResult.Yes;
                case DialogResult.No:
                    return MessageResult.No;
                case DialogResult.Cancel:
                    return MessageResult.Cancel;
                default:
                    return MessageResult.None;
            }
        }
    }
}
