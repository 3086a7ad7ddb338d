/*
 * Stand-in for the host framework's answer to a message (Torderel.Framework.Messages.MessageResult),
 * under the spellings the parts use.
 */
namespace Torderel.Framework.Messages
{
    public enum MessageResult
    {
        None,
        OK,
        Ok = OK,
        Cancel,
        Yes,
        YES = Yes,
        No,
        NO = No
    }
}
