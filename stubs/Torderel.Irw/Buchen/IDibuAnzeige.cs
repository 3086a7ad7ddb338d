/*
 * Stand-in for the accounting host's display contract of a receipt plug-in (Torderel.Irw
 * .BusinessComponents.Common.External.Buchen.Interface.IDibuAnzeige), served by the work item
 * registered under "<namespace>.Anzeige.<link short name>".
 */
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public interface IDibuAnzeige
    {
        ISmartPart BelegDetail { get; }

        bool? DocumentExists(string docID);

        void ShowBeleg(string documentID);
    }
}
