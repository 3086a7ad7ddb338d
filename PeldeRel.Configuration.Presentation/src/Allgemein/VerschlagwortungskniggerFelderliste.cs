/*
 * The field list of the subject rules' format rule editor: a small window beside the edit dialog
 * that lists the DMS fields (their names in the mask and in the database). A field is dragged
 * onto the format rule box, whose drop handler appends it with "+"; a double click appends it the
 * same way.
 */
namespace PeldeRel.Configuration.Presentation.Allgemein
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using PeldeRel.Configuration.Interface.Business;
    using Torderel.Framework.WorkItemModel;

    public class VerschlagwortungskniggerFelderliste : Form
    {
        private readonly ListBox lstFelder = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public VerschlagwortungskniggerFelderliste(IList<Field> fields, WorkItem workItem, TextBox formatregel)
        {
            WorkItem = workItem;
            Text = "Felderliste";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(240, 360);
            lstFelder.Items.AddRange((fields ?? new List<Field>()).Select(field => (object)field.FeldbezeichnungDb).ToArray());
            lstFelder.MouseDown += (sender, e) =>
            {
                int index = lstFelder.IndexFromPoint(e.Location);
                if (index >= 0 && e.Clicks == 1)
                    lstFelder.DoDragDrop(lstFelder.Items[index].ToString(), DragDropEffects.Copy);
            };
            lstFelder.DoubleClick += (sender, e) =>
            {
                if (lstFelder.SelectedItem != null && formatregel != null)
                    formatregel.Text += lstFelder.SelectedItem + "+";
            };
            Controls.Add(lstFelder);
        }

        public WorkItem WorkItem { get; }

        /// <summary>The names of the listed fields.</summary>
        public IEnumerable<string> Felder => lstFelder.Items.Cast<object>().Select(item => item.ToString());
    }
}
