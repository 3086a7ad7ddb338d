/*
 * Stand-in for one recipient of an Outlook mail: the name.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public sealed class RecipientClass : Recipient
    {
        internal RecipientClass(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
