/*
 * Stand-in for the accounting host's data of a booking batch (Torderel.Irw.BusinessComponents
 * .Common.External.Buchen.Interface.StapelData); the plug-ins only keep it.
 */
namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public class StapelData
    {
    }
}
