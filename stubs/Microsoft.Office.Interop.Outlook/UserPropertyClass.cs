/*
 * Stand-in for one user property of an Outlook mail: its name and value.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public sealed class UserPropertyClass : UserProperty
    {
        internal UserPropertyClass(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public dynamic Value { get; set; }
    }
}
