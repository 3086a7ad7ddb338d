/*
 * Stand-in for one variable of a Word document: its name and value.
 */
namespace Microsoft.Office.Interop.Word
{
    public sealed class VariableClass : Variable
    {
        internal VariableClass(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Value { get; set; }
    }
}
