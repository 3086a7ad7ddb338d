/*
 * How the filing-plan picker of the multi-index dialog presents itself: its caption and a hint
 * with its severity image.
 */
using System.Drawing;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexHierarchicalDataPresentationInfo
    {
        public string Caption { get; set; }

        public string HintText { get; set; }

        public Image HintSeverity { get; set; }
    }
}
