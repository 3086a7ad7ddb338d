/*
 * A field of the program's model of an archive mask definition: its name and the default preset
 * that the definition gives it. Two fields of the same name are equal.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class Field
    {
        public string FieldName { get; set; }

        public string DefaultPreset { get; set; }

        public override bool Equals(object obj)
        {
            return obj is Field other && string.Equals(FieldName, other.FieldName);
        }

        public override int GetHashCode()
        {
            return FieldName?.GetHashCode() ?? 0;
        }
    }
}
