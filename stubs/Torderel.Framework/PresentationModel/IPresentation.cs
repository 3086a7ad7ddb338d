/*
 * Stand-in for the presentation of an entry (Torderel.Framework.PresentationModel.IPresentation):
 * the text, hint and image the item explorer shows for it, and whether it is shown.
 */
using System.Drawing;

namespace Torderel.Framework.PresentationModel
{
    public interface IPresentation
    {
        string Text { get; set; }

        string Hint { get; set; }

        Image Image { get; set; }

        bool Visible { get; set; }
    }
}
