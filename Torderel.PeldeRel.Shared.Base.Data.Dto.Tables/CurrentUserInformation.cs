/*
 * The user the program runs for. His effective user ids come from the archive session, which sets
 * them when it logs on; without a session he has none, so that the document index tables show him
 * only the documents their access lists grant to everyone (id 0).
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(ICurrentUserInformation))]
    public sealed class CurrentUserInformation : ICurrentUserInformation
    {
        public IEnumerable<int> EffectiveUserIds { get; set; } = new int[0];
    }
}
