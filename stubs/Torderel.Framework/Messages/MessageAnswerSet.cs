/*
 * Stand-in for the answers a message offers (Torderel.Framework.Messages.MessageAnswerSet), passed
 * with its arguments.
 */
namespace Torderel.Framework.Messages
{
    public enum MessageAnswerSet
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }
}
