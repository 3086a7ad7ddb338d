/*
 * Values of the SYSINDEXSTATE column of the DMS tables: from DmsSysIndexStateJobFirst on, a row is
 * held by a job of the archive (such as a deletion) and no longer counts as a live record.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public enum DmsSysIndexState
    {
        DmsSysIndexStateJobFirst = 65000
    }
}
