/*
 * Stand-in: the custom properties of an exported document, by name in their order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TORDEREL.DMS.Exchange
{
    public class CustomProperties : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public int Count => values.Count;

        public void SetValue(string name, string value)
        {
            values[name] = value;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
