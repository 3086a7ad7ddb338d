/*
 * Stand-in implementation of the host's message manager (see IMessageManager). A message's text is
 * the entry of its key in a resource set named *.Messages of the loaded plug-ins, with the
 * arguments put in for {0}, {1}, ...; without one the key and its arguments are shown. It shows
 * the text in a message box, with Yes, No and Cancel when an answer is asked for (or the buttons
 * that the set's entry <key>.Buttons names, or the answers a MessageAnswerSet among the arguments
 * names). A message object whose parameter names an existing file or folder (such as a protocol)
 * shows that path as a link; clicking it publishes the host's topic LinkExecuteRequest with the
 * message manager as sender, the message and the path as the link's id. Every message is recorded
 * in Shown; when Answer is set (as tests do), no box is shown and Answer is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.EventModel;
using Torderel.Framework.Events.Messages;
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

        [EventPublication(OnLinkExecuteRequestAttribute.EventTopic)]
        public event EventHandler<LinkExecuteRequestEventArgs> LinkExecuteRequest;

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
            Ask(message.Identification, stored?.Parameters, MessageBoxButtons.OK, message);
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

        private MessageResult Ask(string key, object[] args, MessageBoxButtons buttons, IMessageObject message = null)
        {
            Shown.Add(new KeyValuePair<string, object[]>(key, args ?? new object[0]));
            if (Answer.HasValue)
                return Answer.Value;
            string text = Find(key);
            text = text != null ? string.Format(text, args ?? new object[0])
                : key + (args == null || args.Length == 0 ? string.Empty : System.Environment.NewLine + string.Join(System.Environment.NewLine, args.Select(arg => Convert.ToString(arg))));
            string link = message == null ? null : (args ?? new object[0]).OfType<string>().FirstOrDefault(arg => text.Contains(arg) && Path.IsPathRooted(arg) && (File.Exists(arg) || Directory.Exists(arg)));
            if (link != null)
            {
                ShowWithLink(message, key, text, link);
                return MessageResult.OK;
            }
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

        /// <summary>Shows the text with the path as a link, and OK.</summary>
        private void ShowWithLink(IMessageObject message, string key, string text, string link)
        {
            using (var box = new Form { Text = key, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen })
            {
                var label = new LinkLabel { Text = text, AutoSize = true, MaximumSize = new System.Drawing.Size(600, 0), Margin = new Padding(12) };
                label.Links.Clear();
                label.Links.Add(text.IndexOf(link, StringComparison.Ordinal), link.Length, link);
                label.LinkClicked += (sender, e) => LinkExecuteRequest?.Invoke(this, new LinkExecuteRequestEventArgs(message, (string)e.Link.LinkData));
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Margin = new Padding(12) };
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
                panel.Controls.Add(label);
                panel.Controls.Add(ok);
                box.Controls.Add(panel);
                box.AcceptButton = ok;
                box.ShowDialog();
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
