/*
 * Stand-in for the variables of a Word document: one by name (any case) or position (from 1), and
 * adding one, which changes the document.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public sealed class VariablesClass : ItemList<Variable>, Variables
    {
        private readonly DocumentClass document;

        internal VariablesClass(DocumentClass document)
        {
            this.document = document;
        }

        public Variable this[object Index] => Index is string name
            ? Items.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("No variable " + name + ".")
            : Items[Convert.ToInt32(Index) - 1];

        public Variable Add(string Name, object Value = null)
        {
            var variable = new VariableClass(Name) { Value = Convert.ToString(Value) ?? string.Empty };
            Items.Add(variable);
            document.Change();
            return variable;
        }
    }
}
