/*
 * The window of the document metadata diagnostics: the application, the document and the metadata
 * that the office integration gives, read-only, and below them the metadata a document adapter
 * delivered, by name and value; "Schließen" closes it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Diagnostics
{
    /// <summary>
    /// Closing a form shown with Show also disposes it, so once the user closes this window the
    /// visualizer sees IsDisposed and builds a new one.
    /// </summary>
    internal class OiDocumentMetadataWindow : Form
    {
        /// <summary>
        /// These read-only boxes hold the values passed to ShowGivenMetadata: the user can select
        /// and copy the text but not change it.
        /// </summary>
        private readonly TextBox textBoxApplication = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private readonly TextBox textBoxDocument = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private readonly TextBox textBoxMetadata = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        /// <summary>
        /// Holds one row per delivered pair, under the Name and Wert columns that the constructor
        /// adds.
        /// </summary>
        private readonly ListView listViewDelivered = new ListView { View = View.Details, FullRowSelect = true, GridLines = true, Dock = DockStyle.Fill };

        public OiDocumentMetadataWindow()
        {
            Text = "Dokument-Metadaten";
            ClientSize = new Size(560, 360);
            StartPosition = FormStartPosition.CenterScreen;
            // The window gets no taskbar button of its own beside the Office application.
            ShowInTaskbar = false;

            listViewDelivered.Columns.Add("Name", 200);
            listViewDelivered.Columns.Add("Wert", 330);
            var buttonClose = new Button { Text = "Schließen", Anchor = AnchorStyles.Right };
            buttonClose.Click += (sender, e) => Close();
            // CancelButton makes Escape click this button, so Escape also closes the window.
            CancelButton = buttonClose;

            // Column 0 holds the captions at a fixed 100 pixels and column 1 takes the rest; rows
            // 0 to 3 size to their content, row 4 (the list) gets all remaining height, and row 5
            // holds the button.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 6, Padding = new Padding(10) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (var row = 0; row < 4; row++)
                layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            AddRow(layout, 0, "Anwendung:", textBoxApplication);
            AddRow(layout, 1, "Dokument:", textBoxDocument);
            AddRow(layout, 2, "Metadaten:", textBoxMetadata);
            var labelDelivered = new Label { Text = "Metadaten des Dokuments:", AutoSize = true, Margin = new Padding(3, 10, 3, 3) };
            layout.Controls.Add(labelDelivered, 0, 3);
            layout.SetColumnSpan(labelDelivered, 2);
            layout.Controls.Add(listViewDelivered, 0, 4);
            layout.SetColumnSpan(listViewDelivered, 2);
            layout.Controls.Add(buttonClose, 1, 5);
            Controls.Add(layout);
            // Focus starts on the button rather than on the first text box.
            ActiveControl = buttonClose;
        }

        /// <summary>
        /// Shows the given application, document and metadata; the delivered metadata of an
        /// earlier document are cleared until the adapter delivers them anew.
        /// </summary>
        public void ShowGivenMetadata(string applicationName, string documentName, string metadata)
        {
            textBoxApplication.Text = applicationName;
            textBoxDocument.Text = documentName;
            textBoxMetadata.Text = metadata;
            listViewDelivered.Items.Clear();
        }

        public void ShowDeliveredMetadata(IDictionary<string, string> documentMetadata)
        {
            // BeginUpdate holds off repainting until EndUpdate, so a long list is drawn once;
            // clearing first makes each delivery replace the earlier rows.
            listViewDelivered.BeginUpdate();
            listViewDelivered.Items.Clear();
            foreach (var entry in documentMetadata)
                listViewDelivered.Items.Add(new ListViewItem(new[] { entry.Key, entry.Value }));
            listViewDelivered.EndUpdate();
        }

        /// <summary>
        /// Puts the caption label in column 0 and the value control in column 1 of the given row.
        /// </summary>
        private static void AddRow(TableLayoutPanel layout, int row, string caption, Control value)
        {
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            layout.Controls.Add(value, 1, row);
        }
    }
}
