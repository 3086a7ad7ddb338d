/*
 * Stand-in for the host framework's skinning (Torderel.Framework.PresentationModel.Skinning
 * .ISkinningManager): gives controls the host's look and takes it off again.
 */
using System.Windows.Forms;

namespace Torderel.Framework.PresentationModel.Skinning
{
    public interface ISkinningManager
    {
        void ApplySkin(Control control);

        void ReleaseSkin(Control control);
    }
}
