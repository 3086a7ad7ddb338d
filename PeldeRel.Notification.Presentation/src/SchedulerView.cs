/*
 * Hosts the filter grid of the notification settings panel and keeps that grid free of any
 * selected row. Every selection change is undone at once, and focus moves to the grid's parent.
 */
#region

using System;
using System.Windows.Forms;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.Windows.Forms;

#endregion

namespace PeldeRel.Notification.Presentation
{
    /// <summary>
    /// Class SchedulerView.
    /// </summary>
    public partial class SchedulerView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerView"/> class.
        /// </summary>
        public SchedulerView()
        {
            using (Tracer.TraceMethod(Level.All))
            {
                this.InitializeComponent();
            }
        }

        #endregion

        #region Event handler
        
        /// <summary>
        /// Handles the SelectionChanged event of the grdFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void grdFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (Tracer.TraceMethod(Level.All, sender, e))
            {
                // Workaround:
                // Sobald im Grid eine Zeile selektiert ist, wird per default beim nächsten Rechtsklick
                // das CommandArgs gesetzt. Dieses setzen wir daher manuell zurück.
                this.grdFilter.SelectionChanged -= this.grdFilter_SelectionChanged;

                // The handler is detached just above so that, if clearing the selection raises
                // SelectionChanged again, this method isn't re-entered recursively.
                this.grdFilter.ClearSelection();

                this.grdFilter.Parent.Focus();
                // Reattaching it last restores handling for the next user selection. The detach
                // and the attach must stay paired, or later selections would either stay selected
                // or be handled twice.
                this.grdFilter.SelectionChanged += this.grdFilter_SelectionChanged;
            }
        }

        #endregion

        private void grdFilter_Enter(object sender, EventArgs e)
        {
        }
    }
}
