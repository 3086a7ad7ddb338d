/*
 * The colours of the office integration's style guide that its windows draw with.
 */
using System.Drawing;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Services
{
    internal static class UiGlobals
    {
        internal static class StyleGuideColor
        {
            internal static readonly Color PrimaryFocusColor = Color.FromArgb(0, 120, 215);
        }
    }
}
