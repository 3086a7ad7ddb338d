/*
 * IArchive of the app components.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// An archive with a settable name and its fields as a read-only collection.
    /// </summary>
    public interface IArchive
    {
        string ArchiveName { get; set; }
        IReadOnlyCollection<IField> FieldList { get; }
    }
}
