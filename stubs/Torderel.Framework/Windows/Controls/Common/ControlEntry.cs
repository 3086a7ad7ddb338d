/*
 * Stand-in for an entry of the host control library's option sets and lists
 * (Torderel.Framework.Windows.Controls.Common.ControlEntry): a value with its text.
 */
namespace Torderel.Framework.Windows.Controls.Common
{
    public class ControlEntry
    {
        public ControlEntry(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; }

        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
