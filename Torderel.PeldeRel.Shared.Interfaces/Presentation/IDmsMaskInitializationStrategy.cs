/*
 * Runs when an archive mask opens: the mask comes as the archive client's own object, with the
 * window handle of a control of it. Implementations are told apart by the service argument
 * ("ExternalInformation", "ResponsibleEmployee", "InitializeMissingValues").
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    public interface IDmsMaskInitializationStrategy
    {
        void Execute(object saperionMask, int hwndChildControl);
    }
}
