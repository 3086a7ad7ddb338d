/*
 * The options with which the rich client asks for a record of the master-data system to be chosen,
 * taken over and preset in the filing mask.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    public class RichClientBrowsingOptions
    {
    }
}
