/*
 * Stand-in for the accounting host's context of a booking session (Torderel.Irw.BusinessComponents
 * .Common.External.Buchen.Interface.ContextData): the client's order number (ZMSD number).
 */
namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public class ContextData
    {
        public int ZmsdNumber { get; set; }
    }
}
