/*
 * A drive of the archive server: its medium, state and address, formatting and reorganizing.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    /// <summary>
    /// Path and Address are the only members a caller can write; every other property is read-only,
    /// and every method reports its outcome as a bool.
    /// </summary>
    public interface IDrive
    {
        string Name { get; }
        string Path { get; set; }
        bool HasMedium { get; }
        int State { get; }
        string Address { get; set; }
        bool Formattable { get; }
        bool IsRemovable { get; }
        string Jukebox { get; }
        IMedium Medium { get; }
        int SizeMb { get; }
        string Type { get; }
        bool Delete();
        /// <summary>
        /// Format has three overloads: the second adds a size in megabytes, and the third also adds
        /// a safe-format flag.
        /// </summary>
        bool Format(string name);
        bool Format(string name, int sizeMb);
        bool Format(string name, int sizeMb, bool bSafeFormat);
        bool FormatMediumCopy(bool bMirror, bool bImmediate);
        bool Refresh();
        bool Reorganize(int reorgType);
        bool Reorganize(int reorgType, int freeSpace);
    }
}
