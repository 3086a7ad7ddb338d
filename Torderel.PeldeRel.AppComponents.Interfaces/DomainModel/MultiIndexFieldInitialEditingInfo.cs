/*
 * The editing info a field handler fills first for a field of the multi-index dialog (see
 * MultiIndexFieldEditingInfo), made from the field.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexFieldInitialEditingInfo : MultiIndexFieldEditingInfo
    {
        public MultiIndexFieldInitialEditingInfo(MultiIndexField field)
            : base(field)
        {
        }

        public static MultiIndexFieldInitialEditingInfo FromField(MultiIndexField field)
        {
            return new MultiIndexFieldInitialEditingInfo(field);
        }
    }
}
