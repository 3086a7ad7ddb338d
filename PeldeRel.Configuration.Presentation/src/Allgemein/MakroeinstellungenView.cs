/*
 * A user control whose constructor only builds a fixed grid of labels and empty day-count text
 * boxes, tagged with a SmartPart identifier string.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.MakroeinstellungenView")]
    public partial class MakroeinstellungenView : UserControl{
        public MakroeinstellungenView(){
            // Creates and positions every child control; nothing here fills or reads the text
            // boxes.
            InitializeComponent();
        }        
    }
}
