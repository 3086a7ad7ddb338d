/*
 * The hidden first page of the master-data transfer wizard: an empty view.
 */
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer
{
    [SmartPart("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.WizardEmptyPageView")]
    public class WizardEmptyPageView : UserControl
    {
    }
}
