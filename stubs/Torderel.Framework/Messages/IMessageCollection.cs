/*
 * Stand-in for the host framework's list of messages shown together (Torderel.Framework.Messages
 * .IMessageCollection).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Messages
{
    public interface IMessageCollection : ICollection<IMessageObject>
    {
    }
}
