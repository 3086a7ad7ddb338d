/*
 * The outcome of an action on an archive document, as a report lists it.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public enum DmsActionResult
    {
        Success,
        Error
    }
}
