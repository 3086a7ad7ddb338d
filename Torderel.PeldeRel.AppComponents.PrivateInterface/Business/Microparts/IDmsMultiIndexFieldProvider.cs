/*
 * Gives the multi-index dialog the fields it offers for the archive of the current request.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IDmsMultiIndexFieldProvider
    {
        IReadOnlyCollection<MultiIndexField> GetMultiIndexFields();
    }
}
