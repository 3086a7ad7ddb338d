/*
 * IPartner of the app components.
 */

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IPartner
    {
        string Name { get; set; }
    }
}
