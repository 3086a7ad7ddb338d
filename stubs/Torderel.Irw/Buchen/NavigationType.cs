/*
 * Stand-in for the accounting host's navigation request (Torderel.Irw.BusinessComponents.Common
 * .External.Buchen.Interface.NavigationType): to the previous or next receipt of the list, or to
 * the previous or next page of the shown receipt. PreviousDocument and NextDocument are the names
 * under which the viewer asks for the previous or next receipt.
 */
namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public enum NavigationType
    {
        Backward,
        Forward,
        DocumentBackward,
        DocumentForward,
        PreviousDocument = Backward,
        NextDocument = Forward
    }
}
