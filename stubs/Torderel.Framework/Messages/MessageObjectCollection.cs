/*
 * Stand-in for the host framework's list of messages (Torderel.Framework.Messages
 * .MessageObjectCollection): a bound list whose views can be told to read it anew.
 */
using System.ComponentModel;

namespace Torderel.Framework.Messages
{
    public class MessageObjectCollection : BindingList<IMessageObject>
    {
        public void DoRaiseListReset()
        {
            ResetBindings();
        }
    }
}
