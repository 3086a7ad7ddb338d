/*
 * IModel of the app components.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Pairs a settable DmsModel with the archives it lists; the archive list is read-only here.
    /// </summary>
    public interface IModel
    {
        DmsModel DmsModel { get; set; }
        IReadOnlyCollection<IArchive> ArchiveList { get; }
    }
}
