/*
 * Stand-in for the document tray (Dokumentekorb) with its plug-in's index mask, run by the shell
 * under the key PeldeRel.Dokumentekorb.Host. The tray is not rebuilt: this work item does what it
 * does with the plug-in. Its documents are the files of the folder that State "Ordner" names (a
 * subfolder is a container: its files are filed as one document); it asks for the plug-in's mask
 * (the work item registered as IIndexMaskProvider, or the mask class that State "Maske" names by
 * its full name, since the plug-in registers each of its masks under that key), shows it beside the documents with the
 * data-quality messages below, with the behaviour "Schleppen" (carry the index data over to the
 * next document, State "Schleppen=true"), shows the index data of the document selected in the
 * list, and files it with "Ablegen" (the filed documents leave the list) or clears the fields.
 * State "Ablegen" names a document to file at once: it is selected, the fields named by the State
 * values "Feld.<control name>" are set (a choice by its value, a text, a check box by true/false),
 * it is filed and the window closes, once the window is shown. Every step is traced.
 * A document's e-invoice result and analyser data are read from the file beside it (see
 * ERechnungSidecar and AnalyserSidecar), which is no document of the tray; with State
 * "Automatik=true" the tray's automation is on, and when a field of the mask (its panel
 * "panel<name>") whose index key "IndexMask.<name>" has analyser data gets the focus, the tray
 * publishes that key as the member to highlight. A click on a message publishes it for the mask
 * (see MessageList).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace PeldeRel.Dokumentekorb.Host
{
    [WorkItem("PeldeRel.Dokumentekorb.Host")]
    public class DokumentekorbHostWorkItem : UIWorkItem
    {
        private const string Category = "PeldeRel.Dokumentekorb.Host";
        private readonly ListBox documents = new ListBox { Name = "Documents", Dock = DockStyle.Fill, DisplayMember = "Name" };
        private readonly DeckWorkspace mask = new DeckWorkspace { Name = "IndexMask", Dock = DockStyle.Fill };
        private readonly MessageList messages = new MessageList { Dock = DockStyle.Bottom, Height = 100 };
        private ISingleSelectIndexMaskProvider provider;

        public IList<ITrayDocument> Documents => documents.Items.Cast<ITrayDocument>().ToList();

        [EventPublication("topics://PeldeRel.Dokumentekorb.Workflow.HighlightingRelevantMemberSelected")]
        public event EventHandler<DataEventArgs<string>> HighlightingRelevantMemberSelected;

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            string folder = State["Ordner"] as string ?? Directory.GetCurrentDirectory();
            foreach (string file in Files(folder))
                documents.Items.Add(WithSidecar(new TrayDocument(file)));
            foreach (string subfolder in Directory.GetDirectories(folder).OrderBy(name => name, StringComparer.Ordinal))
            {
                var container = new TrayContainer(subfolder);
                foreach (string file in Files(subfolder))
                    documents.Items.Add(WithSidecar(new TrayDocument(file, container)));
            }

            string maskKey = State["Maske"] as string ?? typeof(IIndexMaskProvider).FullName;
            provider = (ISingleSelectIndexMaskProvider)Services.Get<IWorkItemManager>(true).GetWorkItem(this, maskKey);
            var window = new SplitContainer { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            var archive = new Button { Name = "Ablegen", Text = "Ablegen", AutoSize = true };
            var clear = new Button { Name = "FelderLeeren", Text = "Felder leeren", AutoSize = true };
            buttons.Controls.Add(archive);
            buttons.Controls.Add(clear);
            window.Panel1.Controls.Add(documents);
            window.Panel1.Controls.Add(buttons);
            window.Panel2.Controls.Add(mask);
            window.Panel2.Controls.Add(messages);
            Items.Add(messages);
            IShellWorkspace shell = RootWorkItem.Workspaces.FindByType<IShellWorkspace>().FirstOrDefault();
            shell?.Show(window);

            ((DocTrayAutomationManager)Services.Get<IDocTrayAutomationManager>(true)).IsAutomationEnabled = string.Equals(State["Automatik"] as string, "true", StringComparison.OrdinalIgnoreCase);
            provider.ShowIndexMask(mask, messages, new IndexMaskBehaviorData { TransferIndexData = string.Equals(State["Schleppen"] as string, "true", StringComparison.OrdinalIgnoreCase) });
            PublishHighlightingOnEnter(mask);
            documents.SelectedIndexChanged += (sender, e) => Select((ITrayDocument)documents.SelectedItem);
            archive.Click += (sender, e) => Archive();
            clear.Click += (sender, e) => provider.ClearFields();

            string toArchive = State["Ablegen"] as string;
            var form = shell as Form;
            if (toArchive != null && form != null)
                form.Shown += (sender, e) => ArchiveAtOnce(toArchive, shell);
        }

        /// <summary>The documents of a folder: its files without the files beside them (*.korb.xml).</summary>
        private static IEnumerable<string> Files(string folder)
        {
            return Directory.GetFiles(folder).Where(file => !file.EndsWith(ERechnungSidecar.Suffix, StringComparison.OrdinalIgnoreCase)).OrderBy(name => name, StringComparer.Ordinal);
        }

        /// <summary>The document with what the file beside it says of it (its e-invoice result and analyser data).</summary>
        private static TrayDocument WithSidecar(TrayDocument document)
        {
            ERechnungSidecar.Read(document);
            document.AnalyzerData = AnalyserSidecar.Read(document.Id);
            return document;
        }

        /// <summary>Selects the document, sets the fields the State names, files it and closes the window.</summary>
        private void ArchiveAtOnce(string name, IShellWorkspace shell)
        {
            ITrayDocument document = Documents.FirstOrDefault(candidate => candidate.Name == name);
            if (document == null)
                throw new InvalidOperationException("Kein Dokument " + name + " im Korb.");
            documents.SelectedItem = document;
            foreach (string key in State.Keys.Where(key => key.StartsWith("Feld.", StringComparison.Ordinal)).ToList())
                SetField(mask, key.Substring(5), State[key] as string);
            Archive();
            shell.Close();
        }

        /// <summary>Has every field panel of the mask publish its index key when it gets the focus and the selected document has analyser data of it.</summary>
        private void PublishHighlightingOnEnter(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control.Name.StartsWith("panel", StringComparison.Ordinal))
                {
                    string key = "IndexMask." + control.Name.Substring(5);
                    control.Enter += (sender, e) =>
                    {
                        var document = documents.SelectedItem as ITrayDocument;
                        if (document != null && AnalyserSidecar.HasKey(document.AnalyzerData, key))
                        {
                            Tracer.Information(Category, "Hervorheben: {0}", key);
                            HighlightingRelevantMemberSelected?.Invoke(this, new DataEventArgs<string>(key));
                        }
                    };
                }
                PublishHighlightingOnEnter(control);
            }
        }

        private void Select(ITrayDocument document)
        {
            Tracer.Information(Category, "Dokument gewählt: {0}", document?.Name);
            provider.ShowIndex(document);
        }

        private void Archive()
        {
            var selected = documents.SelectedItem as ITrayDocument;
            if (selected == null)
                return;
            IList<ITrayDocument> archived = provider.Archive(new List<ITrayDocument> { selected });
            foreach (ITrayDocument document in Documents.Where(document => archived.Any(done => done.IsSameDocumentOrContainer(document))))
            {
                Tracer.Information(Category, "Abgelegt: {0}", document.Name);
                documents.Items.Remove(document);
            }
            if (archived.Count == 0)
                Tracer.Information(Category, "Nicht abgelegt: {0}; Meldungen: {1}", selected.Name, string.Join("; ", messages.Messages.Select(message => message.Text)));
        }

        private static void SetField(Control parent, string name, string value)
        {
            Control control = parent.Controls.Find(name, true).FirstOrDefault();
            if (control == null)
                throw new InvalidOperationException("Kein Feld " + name + " in der Maske.");
            control.Focus();
            if (control is ComboBox)
            {
                var choice = (ComboBox)control;
                // The value as the choice's values write it (numbers, Guids, texts).
                object item = choice.Items.Cast<object>().FirstOrDefault(entry => string.Equals(Convert.ToString(entry?.GetType().GetProperty(choice.ValueMember)?.GetValue(entry), System.Globalization.CultureInfo.InvariantCulture), value, StringComparison.Ordinal));
                if (item != null)
                    choice.SelectedItem = item;
                else
                    choice.SelectedValue = value;
            }
            else if (control is CheckBox)
                ((CheckBox)control).Checked = string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            else
                control.Text = value;
            foreach (Binding binding in control.DataBindings)
                binding.WriteValue();
            Tracer.Information(Category, "Feld {0} = {1}", name, value);
        }
    }
}
