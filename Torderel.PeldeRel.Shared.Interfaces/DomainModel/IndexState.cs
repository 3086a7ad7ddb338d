/*
 * Values of the SYSINDEXSTATE column of the archive's document index tables: Indexed marks a row
 * whose index data were written by the program (an update sets it), so that they win over the
 * document's own.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public static class IndexState
    {
        public const int Indexed = 1;
    }
}
