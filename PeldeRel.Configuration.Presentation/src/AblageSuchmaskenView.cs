using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;

namespace PeldeRel.Configuration.Presentation
{
    /// <summary>
    /// View for the settings of filing and search masks.
    /// </summary>
	[SmartPart("PeldeRel.Configuration.Presentation.AblageSuchmaskenView")]
    public partial class AblageSuchmaskenView : UserControl
    {
        /// <summary>
        /// Ctor of view. Inits all components.
        /// </summary>
        public AblageSuchmaskenView()
        {
            // Required for Windows Form Designer support.
            InitializeComponent();
        }
	}
}
