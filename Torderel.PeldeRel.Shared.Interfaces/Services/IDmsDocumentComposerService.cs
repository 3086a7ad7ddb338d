/*
 * Composes the native files of new documents.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IDmsDocumentComposerService
    {
    }
}
