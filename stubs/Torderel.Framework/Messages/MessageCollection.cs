/*
 * The message manager stand-in's list of messages (see IMessageCollection).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Messages
{
    public sealed class MessageCollection : List<IMessageObject>, IMessageCollection
    {
    }
}
