/*
 * Stand-in for the host framework's description of how a smart part is shown (Torderel.Framework
 * .PresentationModel.SmartParts.ISmartPartInfo).
 */
namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartInfo
    {
        string Title { get; set; }

        string Description { get; set; }
    }
}
