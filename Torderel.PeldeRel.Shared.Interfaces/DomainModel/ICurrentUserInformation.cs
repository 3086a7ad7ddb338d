/*
 * The user the program runs for: the ids the archive's access lists grant documents to on his
 * behalf (his own and his groups').
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    public interface ICurrentUserInformation
    {
        IEnumerable<int> EffectiveUserIds { get; }
    }
}
