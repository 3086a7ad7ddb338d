/*
 * Stand-in implementation of the host's skinning (see ISkinningManager), a service of the root
 * work item. The host's skins are not rebuilt: controls keep the look of Windows Forms.
 */
using System.Windows.Forms;
using Torderel.Framework.PlugInModel;

namespace Torderel.Framework.PresentationModel.Skinning
{
    [Service(typeof(ISkinningManager))]
    public sealed class SkinningManager : ISkinningManager
    {
        public void ApplySkin(Control control)
        {
        }

        public void ReleaseSkin(Control control)
        {
        }
    }
}
