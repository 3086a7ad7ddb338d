/*
 * Lets the user save, open or delete named sets of search conditions, with the mode chosen by the
 * action string passed to the constructor. The owning TorderelMobileView supplies the XML file
 * path and the current conditions. Every operation reads the whole List<SearchConditions> from
 * that file, changes it in memory and writes it back in full. Load builds the input control and
 * texts for the mode, and the action button dispatches to SaveConditions, OpenConditions or
 * DeleteConditions. The dialog must be shown with that view as its Owner, or nothing is read or
 * written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PeldeRel.MobileClient.Business.BusinesObjects;
using System.Xml.Serialization;
using System.IO;
namespace PeldeRel.MobileClient.Presentation
{
    public partial class dlgSearchConditions : Form
    {
        /// <summary>
        /// Holds one of three command strings matched in both Load and the button handler; any
        /// other value leaves the label and button texts empty and makes the action button do
        /// nothing.
        /// </summary>
        private string searchConditionsAction = string.Empty;
        public dlgSearchConditions(string searchConditionsAction)
        {
            this.searchConditionsAction = searchConditionsAction;
            InitializeComponent();
        }
        /// <summary>
        /// InitializeComponent creates neither the combo box nor the name text box, so this method
        /// creates exactly one of them in row 1, column 0 of the table: a combo box for delete and
        /// open, a text box for save. The other field stays null, so code for one mode must not
        /// touch the other mode's control.
        /// </summary>
        private void dlgSearchConditions_Load(object sender, EventArgs e)
        {
            // Null when the dialog was not shown with a TorderelMobileView as Owner; the name list
            // then stays empty.
            TorderelMobileView form = (Owner as TorderelMobileView);
            switch (searchConditionsAction)
            {
                case "DMSExport.SearchConditionsDelete":
                    Text = "Suchbedingungen löschen";
                    lblAction.Text = "Welche Suchbedingungen möchten Sie löschen?";
                    buttonAction.Text = "Löschen";
                    cmdSearchConditions = new System.Windows.Forms.ComboBox();
                    tableLayoutPanel1.Controls.Add(this.cmdSearchConditions, 0, 1);
                    cmdSearchConditions.FormattingEnabled = true;
                    cmdSearchConditions.Location = new System.Drawing.Point(15, 35);
                    cmdSearchConditions.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
                    cmdSearchConditions.Name = "cmdSearchConditions";
                    cmdSearchConditions.Size = new System.Drawing.Size(230, 21);
                    cmdSearchConditions.TabIndex = 1;
                    if (form != null)
                    {
                        // Without the file the combo box is created but left without items, for
                        // example after the last set was deleted.
                        if (File.Exists(form.GetConditionsFile()))
                        {
                            FileStream fileSteam = new FileStream(form.GetConditionsFile(), FileMode.Open);
                            XmlSerializer fileFormat = new XmlSerializer(typeof(List<SearchConditions>));
                            // The file holds the whole list; 'as' turns an unexpected root type
                            // into null instead of an exception.
                            List<SearchConditions> listOfSearchConditions = fileFormat.Deserialize(fileSteam) as List<SearchConditions>;
                            fileSteam.Close();
                            List<string> listOfConditionNames = new List<string>();
                            if (listOfSearchConditions != null)
                            {
                                foreach (SearchConditions action in listOfSearchConditions)
                                {
                                    listOfConditionNames.Add(action.Name);
                                }
                            }
                            // Binding a plain string list without a ValueMember makes
                            // SelectedValue the selected name itself, which OpenConditions and
                            // RemoveCondition compare against.
                            cmdSearchConditions.DataSource = listOfConditionNames;
                        }
                    }
                    break;
                // Same setup as delete mode; only the texts differ.
                case "DMSExport.SearchConditionsOpen":
                    Text = "Suchbedingungen öffnen";
                    lblAction.Text = "Welche Suchbedingungen möchten Sie öffnen?";
                    buttonAction.Text = "Öffnen";
                    cmdSearchConditions = new System.Windows.Forms.ComboBox();
                    tableLayoutPanel1.Controls.Add(this.cmdSearchConditions, 0, 1);
                    cmdSearchConditions.FormattingEnabled = true;
                    cmdSearchConditions.Location = new System.Drawing.Point(15, 35);
                    cmdSearchConditions.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
                    cmdSearchConditions.Name = "cmdSearchConditions";
                    cmdSearchConditions.Size = new System.Drawing.Size(230, 21);
                    cmdSearchConditions.TabIndex = 1;
                    if (form != null)
                    {
                        if (File.Exists(form.GetConditionsFile()))
                        {
                            FileStream fileSteam = new FileStream(form.GetConditionsFile(), FileMode.Open);
                            XmlSerializer fileFormat = new XmlSerializer(typeof(List<SearchConditions>));
                            List<SearchConditions> listOfSearchConditions = fileFormat.Deserialize(fileSteam) as List<SearchConditions>;
                            fileSteam.Close();
                            List<string> listOfConditionNames = new List<string>();
                            if (listOfSearchConditions != null)
                            {
                                foreach (SearchConditions action in listOfSearchConditions)
                                {
                                    listOfConditionNames.Add(action.Name);
                                }
                            }
                            cmdSearchConditions.DataSource = listOfConditionNames;
                        }
                    }
                    break;
                case "DMSExport.SearchConditionsSave":
                    Text = "Suchbedingungen speichern";
                    lblAction.Text = "Geben Sie eine Bezeichung ein, unter der die Suchbedingungen abgespeichert werden sollen!";
                    buttonAction.Text = "Speichern";

                    // Only save mode takes a free-text name; an existing name is detected later
                    // and offered for overwrite.
                    this.txtSearchConditionsName = new System.Windows.Forms.TextBox();
                    tableLayoutPanel1.Controls.Add(this.txtSearchConditionsName, 0, 1);
                    this.txtSearchConditionsName.Location = new System.Drawing.Point(15, 35);
                    this.txtSearchConditionsName.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
                    this.txtSearchConditionsName.Name = "txtSearchConditionsName";
                    this.txtSearchConditionsName.Size = new System.Drawing.Size(230, 20);
                    this.txtSearchConditionsName.TabIndex = 1;
                    break;
            }
        }

        /// <summary>
        /// The dialog closes here after a confirmed delete or an open; on save the close happens
        /// inside SaveConditions, and a rejected name or a declined overwrite keeps the dialog open
        /// for another try.
        /// </summary>
        private void buttonAction_Click(object sender, EventArgs e)
        {
            switch (searchConditionsAction)
            {
                case "DMSExport.SearchConditionsDelete":
                    // Answering No leaves both the file and the dialog unchanged.
                    if (MessageBox.Show("Sind Sie sicher, dass Sie die Suchbedingung \"" + cmdSearchConditions.SelectedValue + "\" löschen wollen?", "Endgültiges Löschen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        DeleteConditions();
                        this.Close();
                    }
                    break;
                case "DMSExport.SearchConditionsOpen":
                    OpenConditions();
                    this.Close();
                    break;
                case "DMSExport.SearchConditionsSave":
                    // Only space characters are removed for this test, so "   " is rejected, while
                    // " Akte " is accepted and stored with its spaces because the raw Text becomes
                    // the name.
                    if (!string.IsNullOrEmpty(txtSearchConditionsName.Text.Replace(" ", "")))
                        SaveConditions();
                    else
                        MessageBox.Show("Bitte geben Sie einen Namen für die Suchbedingung ein!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }

        }
        /// <summary>
        /// Names the owner's current conditions with the entered text and adds them to the file,
        /// creating the file if it does not exist yet. Names are compared exactly and
        /// case-sensitively, so "Akte" and "akte" are two separate sets.
        /// </summary>
        private void SaveConditions()
        {
            TorderelMobileView form = (Owner as TorderelMobileView);
            if (form != null)
            {
                if (File.Exists(form.GetConditionsFile()))
                {
                    string pathToFile = form.GetConditionsFile();
                    FileStream fileSteam = new FileStream(pathToFile, FileMode.Open);
                    XmlSerializer fileFormat = new XmlSerializer(typeof(List<SearchConditions>));
                    List<SearchConditions> listOfSearchConditions = fileFormat.Deserialize(fileSteam) as List<SearchConditions>;
                    fileSteam.Close();
                    // The set to store comes from the owner; its Name is assigned here, so any
                    // name it carried before is replaced.
                    SearchConditions searchConditions = form.GetConditions();
                    searchConditions.Name = txtSearchConditionsName.Text;
                    if (listOfSearchConditions != null)
                    {
                        bool conditionAlreadyExist = false;
                        // Scans the whole list rather than stopping at the first match; the flag
                        // only records whether any entry has the name.
                        foreach (SearchConditions conditons in listOfSearchConditions)
                        {
                            if (conditons.Name == searchConditions.Name)
                            {
                                conditionAlreadyExist = true;
                            }
                        }
                        if (conditionAlreadyExist)
                        {
                            // Declining returns before Close, so nothing is written and the dialog
                            // stays open.
                            if (MessageBox.Show("Es existiert bereits eine Suchbedinung mit diesen Namen. " + Environment.NewLine
                                + "Soll diese überschrieben werden?", "Achtung!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Overwriting removes the old entry and appends the new one, so
                                // the overwritten set moves to the end of the list and of the
                                // combo box order.
                                listOfSearchConditions = RemoveCondition(listOfSearchConditions, searchConditions.Name);
                                listOfSearchConditions.Add(searchConditions);
                            }
                            else
                                return;
                        }
                        else
                        {
                            listOfSearchConditions.Add(searchConditions);
                        }
                        XmlSerializer serializer = new XmlSerializer(typeof(List<SearchConditions>));
                        // The file is deleted before writing because OpenOrCreate on an existing
                        // file keeps its length, and a shorter new document would leave trailing
                        // bytes of the old one.
                        File.Delete(pathToFile);
                        fileSteam = new FileStream(pathToFile, FileMode.OpenOrCreate);
                        serializer.Serialize(fileSteam, listOfSearchConditions);
                        fileSteam.Close();
                    }
                }
                else
                {
                    // On the first save the file is created holding a list with this single entry.
                    SearchConditions searchConditions = form.GetConditions();
                    searchConditions.Name = txtSearchConditionsName.Text;
                    List<SearchConditions> listOfSearchConditions = new List<SearchConditions>();
                    listOfSearchConditions.Add(searchConditions);
                    XmlSerializer fileFormat = new XmlSerializer(typeof(List<SearchConditions>));
                    FileStream fileSteam = new FileStream(form.GetConditionsFile(), FileMode.Create);
                    fileFormat.Serialize(fileSteam, listOfSearchConditions);
                    fileSteam.Close();
                }
                // Called whether or not the file was rewritten.
                form.RefreshConditionsButtons();
            }

            // Closes even without an owner, so save mode always ends here unless the overwrite was
            // declined.
            this.Close();

        }
        /// <summary>
        /// Reads the file again and passes every set whose name equals the combo selection to the
        /// owner's SetConditions; since save keeps names unique, that is at most one set.
        /// </summary>
        private void OpenConditions()
        {
            TorderelMobileView form = (Owner as TorderelMobileView);
            if (form != null && File.Exists(form.GetConditionsFile()))
            {
                FileStream fileSteam = new FileStream(form.GetConditionsFile(), FileMode.Open);
                XmlSerializer fileFormat = new XmlSerializer(typeof(List<SearchConditions>));
                List<SearchConditions> listOfSearchConditions = fileFormat.Deserialize(fileSteam) as List<SearchConditions>;
                fileSteam.Close();
                if (listOfSearchConditions != null)
                {
                    foreach (SearchConditions conditions in listOfSearchConditions)
                    {
                        if (conditions.Name == cmdSearchConditions.SelectedValue.ToString())
                        {
                            form.SetConditions(conditions);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes the selected set, deletes the file and rewrites it only when entries remain, so
        /// removing the last set leaves no file at all and the next Load shows an empty list.
        /// ResetConditions runs after any removal, and RefreshConditionsButtons runs whenever an
        /// owner exists.
        /// </summary>
        private void DeleteConditions()
        {
            TorderelMobileView form = (Owner as TorderelMobileView);
            if (form != null)
            {
                if (File.Exists(form.GetConditionsFile()))
                {
                    string pathToFile = form.GetConditionsFile();
                    FileStream fileSteam = new FileStream(pathToFile, FileMode.Open);
                    XmlSerializer fileFormat = new XmlSerializer(typeof(List<SearchConditions>));
                    List<SearchConditions> listOfSearchConditions = fileFormat.Deserialize(fileSteam) as List<SearchConditions>;
                    fileSteam.Close();
                    if (listOfSearchConditions != null)
                    {
                        listOfSearchConditions = RemoveCondition(listOfSearchConditions);
                        fileFormat = new XmlSerializer(typeof(List<SearchConditions>));
                        File.Delete(pathToFile);
                        if (listOfSearchConditions.Count > 0)
                        {
                            fileSteam = new FileStream(pathToFile, FileMode.Create);
                            fileFormat.Serialize(fileSteam, listOfSearchConditions);
                            fileSteam.Close();
                        }
                        form.ResetConditions();
                    }
                }
                form.RefreshConditionsButtons();
            }
        }
        /// <summary>
        /// Removes the first entry whose name equals the combo selection and returns the same list
        /// instance, changed in place.
        /// </summary>
        private List<SearchConditions> RemoveCondition(List<SearchConditions> listOfSearchConditions)
        {
            foreach (SearchConditions conditions in listOfSearchConditions)
            {
                if (conditions.Name == cmdSearchConditions.SelectedValue.ToString())
                {
                    // Returning right after Remove ends the foreach before the enumerator advances
                    // again; continuing the loop after changing the list would throw
                    // InvalidOperationException.
                    listOfSearchConditions.Remove(conditions);
                    return listOfSearchConditions;
                }
            }
            return null;
        }
        /// <summary>
        /// Same removal with the name given explicitly, used by the save path, where the combo box
        /// does not exist.
        /// </summary>
        private List<SearchConditions> RemoveCondition(List<SearchConditions> listOfSearchConditions, string name)
        {
            foreach (SearchConditions conditions in listOfSearchConditions)
            {
                if (conditions.Name == name)
                {
                    listOfSearchConditions.Remove(conditions);
                    return listOfSearchConditions;
                }
            }
            return null;
        }
    }
}
