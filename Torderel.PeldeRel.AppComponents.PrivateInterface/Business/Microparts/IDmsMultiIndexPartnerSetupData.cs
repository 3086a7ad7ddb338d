/*
 * IDmsMultiIndexPartnerSetupData of the app components.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// One partner's setup as a tree: the partner, its field handlers, each handler's models, and
    /// each model's archives.
    /// </summary>
    public interface IDmsMultiIndexPartnerSetupData
    {
        IPartner Partner { get; }
        IReadOnlyCollection<IFieldHandler> FieldHandlerList { get; }
    }
}
