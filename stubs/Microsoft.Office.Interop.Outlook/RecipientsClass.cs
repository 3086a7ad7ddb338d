/*
 * Stand-in for the recipients of an Outlook mail: the names of its To line, separated by ";".
 */
using System;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public sealed class RecipientsClass : ItemList<Recipient>, Recipients
    {
        internal RecipientsClass(string to)
        {
            Items.AddRange((to ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(name => (Recipient)new RecipientClass(name.Trim())));
        }
    }
}
