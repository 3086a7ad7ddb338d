/*
 * The fields of the program's model of an archive mask definition, in the order they were added.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public class FieldCollection
    {
        public List<Field> Fields { get; set; } = new List<Field>();

        public void AddField(Field field)
        {
            Fields.Add(field);
        }
    }
}
