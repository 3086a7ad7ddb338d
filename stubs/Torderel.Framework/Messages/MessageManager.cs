/*
 * Stand-in implementation of the host's message manager (see IMessageManager). A message's text is
 * the entry of its key in a resource set named *.Messages of the loaded plug-ins, with the
 * arguments put in for {0}, {1}, ...; without one the key and its arguments are shown. It shows
 * the text in a message box, with Yes, No and Cancel when an answer is asked for (or the buttons
 * that the set's entry <key>.Buttons names, or the answers a MessageAnswerSet among the arguments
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

        public void Show(IMessageObject message)
        {
            Show(null, message);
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
            string text = Find(key);
            text = text != null ? string.Format(text, args ?? new object[0])
                : key + (args == null || args.Length == 0 ? string.Empty : System.Environment.NewLine + string.Join(System.Environment.NewLine, args.Select(arg => Convert.ToString(arg))));
            MessageBoxButtons asked;
            if (buttons != MessageBoxButtons.OK && Enum.TryParse(Find(key + ".Buttons"), out asked))
                buttons = asked;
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

        /// <summary>The entry of the key in the message sets of the loaded plug-ins, or null.</summary>
        private static string Find(string key)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(candidate => !candidate.IsDynamic))
            {
                foreach (string name in assembly.GetManifestResourceNames().Where(name => name.EndsWith(".Messages.resources", StringComparison.Ordinal)))
                {
                    string text = new System.Resources.ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly).GetString(key);
                    if (text != null)
                        return text;
                }
            }
            return null;
        }
    }
}
