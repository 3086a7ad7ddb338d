/*
 * Stand-in for the host framework's dictionary of keys and values (Torderel.Framework.Collections
 * .KeyValueDictionary).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Collections
{
    public class KeyValueDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
