/*
 * A storage medium of the archive server: its figures and the actions on it.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    /// <summary>
    /// Sizes come as int megabyte figures (SizeMb, FreeMb, UsedMb), and ReadOnly is the only
    /// settable member. Every action returns a bool, and Delete, Scan and Reorganize have overloads
    /// that add a full-erase flag, a full-scan flag or a free-space limit.
    /// </summary>
    public interface IMedium
    {
        string Name { get; }
        int ObjectCount { get; }
        bool ReadOnly { get; set; }
        bool Removable { get; }
        int SizeMb { get; }
        string Type { get; }
        string Uid { get; }
        bool Buffered { get; }
        int ClusterSize { get; }
        string CreationDate { get; }
        string CreationTime { get; }
        int FreeMb { get; }
        int UsedMb { get; }
        bool Copy();
        bool Delete();
        bool Delete(bool bFullErase);
        bool Dump();
        bool Eject();
        bool Hash();
        bool Paste();
        bool Reorganize(int reorgType);
        bool Reorganize(int reorgType, int maxFreeSpace);
        bool Scan();
        bool Scan(bool bFullScan);
        bool Unmount();
    }
}
