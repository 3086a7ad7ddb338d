/*
 * One field of a tray document's index data: key and value; two items are equal when both are.
 */
using System;

namespace PeldeRel.Dokumentekorb.Data
{
    [Serializable]
    public class IndexDataItem
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as IndexDataItem;
            return other != null && Key == other.Key && Value == other.Value;
        }

        public override int GetHashCode()
        {
            return (Key ?? string.Empty).GetHashCode() ^ (Value ?? string.Empty).GetHashCode();
        }
    }
}
