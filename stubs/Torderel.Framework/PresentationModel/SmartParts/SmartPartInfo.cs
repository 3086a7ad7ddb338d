/*
 * Stand-in for the host framework's plain smart part description (Torderel.Framework
 * .PresentationModel.SmartParts.SmartPartInfo).
 */
namespace Torderel.Framework.PresentationModel.SmartParts
{
    public class SmartPartInfo : ISmartPartInfo
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
