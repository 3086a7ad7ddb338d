/*
 * Windows Forms page for the close-time handling of checked-out documents: the scope radio buttons
 * retitle the action group box and lock or unlock the user combo box.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.PeldeRel.AppComponents.Interfaces;
using Torderel.Framework.Windows.Controls;
using PeldeRel.Configuration.Interface;

namespace PeldeRel.Configuration.Presentation.Dap
{
  /// <summary>
  /// Benutzersteuerelement zur View für ausgecheckte Dokumente.
  /// </summary>
  [SmartPart("PeldeRel.Configuration.Presentation.DapAusgecheckteDokumenteView")]
  public partial class DapAusgecheckteDokumenteView : UserControl
  {
    #region Konstruktor

    /// <summary>
    /// Standardkonstruktor.
    /// </summary>
    public DapAusgecheckteDokumenteView()
    {
      InitializeComponent();
    }

    #endregion

    #region Events

    /// <summary>
    /// Wired to CheckedChanged in InitializeComponent and never reads Checked, so it also runs when
    /// this button is cleared by selecting its sibling.
    /// </summary>
    private void optKanzlei_CheckedChanged(object sender, EventArgs e)
    {
      extendedGroupBoxProgrammBeenden.Text = "Programm beenden für Kanzlei";
      // A firm-wide scope needs no user, so the combo box stays disabled.
      cmbBenutzer.Enabled = false;
    }

    private void optBenutzer_CheckedChanged(object sender, EventArgs e)
    {
      extendedGroupBoxProgrammBeenden.Text = "Programm beenden für Benutzer ...";
      cmbBenutzer.Enabled = true;
    }

    #endregion
  }
}
