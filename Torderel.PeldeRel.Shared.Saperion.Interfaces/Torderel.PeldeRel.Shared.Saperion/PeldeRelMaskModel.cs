/*
 * The program's model of an archive mask definition: the fields it keeps (name and default preset),
 * stored as XML in the cache of the mask definitions.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public class PeldeRelMaskModel
    {
        public FieldCollection FieldCollection { get; set; } = new FieldCollection();
    }
}
