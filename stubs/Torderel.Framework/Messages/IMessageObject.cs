/*
 * Stand-in for the host framework's message (Torderel.Framework.Messages.IMessageObject): a
 * message of the host's message store, its key (Identification) and its text with the parameters
 * set through SetTextParams filled in, plain or formatted for display.
 */
namespace Torderel.Framework.Messages
{
    public interface IMessageObject
    {
        string Identification { get; }

        string TextWithReplacedParameters { get; }

        string FormattedTextWithReplacedParameters { get; }

        void SetTextParams(params object[] parameters);
    }
}
