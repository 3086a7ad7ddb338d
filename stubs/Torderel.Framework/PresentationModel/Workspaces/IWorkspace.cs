/*
 * Stand-in for the host framework's workspace (Torderel.Framework.PresentationModel.Workspaces
 * .IWorkspace): a place that shows smart parts (Windows Forms controls, or ISmartPart handles of
 * them); the one shown in front is its active smart part.
 */
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Framework.PresentationModel.Workspaces
{
    public interface IWorkspace
    {
        void Show(object smartPart);

        void Show(object smartPart, ISmartPartInfo smartPartInfo);

        void Activate(object smartPart);

        void Close(object smartPart);

        object ActiveSmartPart { get; }
    }
}
