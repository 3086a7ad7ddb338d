/*
 * Settings page for file export, registered as a smart part under a fixed string id. It only shows
 * a descriptive label in a table layout and contains no logic.
 */
namespace PeldeRel.Configuration.Presentation.RichClient
{
  using System.Windows.Forms;

  using Torderel.Framework.PresentationModel.SmartParts;
  using Torderel.Framework.Windows.Forms;

  /// <summary>
  /// Ansicht für die Einstellungen zum Export von Dateien
  /// </summary>
  [SmartPart("PeldeRel.Configuration.Presentation.DmsExportView")]
  public partial class DmsExportView : UserControl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsExportView"/> class.
    /// </summary>
    public DmsExportView()
    {
      this.InitializeComponent();
    }
  }
}
