/*
 * The message manager stand-in's message (see IMessageObject): the store's texts are not part of
 * the stand-in, so the text is the key followed by the parameters (until a text is set); its
 * severity is "Information" unless set.
 */
using System;
using System.Linq;

namespace Torderel.Framework.Messages
{
    public sealed class MessageObject : IMessageObject
    {
        private object[] parameters = new object[0];

        public MessageObject(string identification)
        {
            Identification = identification;
        }

        public string Identification { get; }

        public object[] Parameters => parameters;

        public string TextWithReplacedParameters =>
            parameters.Length == 0 ? Identification : Identification + ": " + string.Join(", ", parameters.Select(parameter => Convert.ToString(parameter)));

        public string FormattedTextWithReplacedParameters => TextWithReplacedParameters;

        public void SetTextParams(params object[] parameters)
        {
            this.parameters = parameters ?? new object[0];
        }

        public string MessageId => Identification;

        private string text;

        public string Text
        {
            get { return text ?? TextWithReplacedParameters; }
            set { text = value; }
        }

        public string Severity { get; set; } = "Information";

        public object RelatedObject { get; set; }

        public object Context { get; set; }

        public bool HiddenByDefault { get; set; }
    }
}
