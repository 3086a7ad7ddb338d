/*
 * A field handler of the multi-index dialog that checks an entered value.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public interface IMultiIndexFieldValueValidator
    {
        bool ValidateValueForField(MultiIndexField field, string fieldValue);
    }
}
