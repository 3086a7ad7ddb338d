/*
 * Stand-in for the host framework's message (Torderel.Framework.Messages.IMessageObject): a
 * message of the host's message store, its key (Identification) and its text with the parameters
 * set through SetTextParams filled in, plain or formatted for display; as an entry of a message
 * list its id, text, severity ("Error", "Warning", "Information"), the object it is about and the
 * context it came from (a validation result).
 */
namespace Torderel.Framework.Messages
{
    public interface IMessageObject
    {
        string Identification { get; }

        string TextWithReplacedParameters { get; }

        string FormattedTextWithReplacedParameters { get; }

        void SetTextParams(params object[] parameters);

        string MessageId { get; }

        string Text { get; set; }

        string Severity { get; set; }

        object RelatedObject { get; set; }

        object Context { get; set; }

        /// <summary>Whether a message list hides the message unless it is asked to show it.</summary>
        bool HiddenByDefault { get; set; }
    }
}
