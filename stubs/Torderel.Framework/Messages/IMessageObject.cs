/*
 * Stand-in for the host framework's message object (Torderel.Framework.Messages.IMessageObject): a
 * message of the host's message catalogue with its text and the text with its parameters filled.
 */
namespace Torderel.Framework.Messages
{
    public interface IMessageObject
    {
        string Text { get; }

        string FormattedTextWithReplacedParameters { get; }
    }
}
