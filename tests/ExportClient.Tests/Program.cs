/*
 * Runs ExportClient as it starts (FormMain.Main) with a document store of the DDMA stand-in made
 * for the test: three documents of two clients, each with its index.txt and files. Windows it shows
 * are driven by Ui, which runs steps on a timer of the test's thread while the program waits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExportClient;

namespace ExportClient.Tests
{
    internal sealed class Program : IDisposable
    {
        public static readonly string[] Guids =
        {
            "6F1C2A10-3B4D-4E5F-8A9B-0C1D2E3F4A51", "6F1C2A10-3B4D-4E5F-8A9B-0C1D2E3F4A52", "6F1C2A10-3B4D-4E5F-8A9B-0C1D2E3F4A53"
        };

        public Program(string activeSystem = "dmsTypeDMSForDesktop")
        {
            Folder = Path.Combine(Path.GetTempPath(), "ExportClientTests_" + Path.GetRandomFileName());
            Store = Path.Combine(Folder, "store");
            Target = Path.Combine(Folder, "out");
            Directory.CreateDirectory(Target);
            Directory.CreateDirectory(Store);
            File.WriteAllText(Path.Combine(Store, "ddma.ini"), "Type=" + activeSystem + "\n");
            AddDocument(Guids[0], "Musterbau GmbH", "Rechnung Dachdeckerarbeiten", "Rechnung.txt");
            AddDocument(Guids[1], "Musterbau GmbH", "Werkvertrag Umbau", "Werkvertrag.txt", "Anlage.txt");
            AddDocument(Guids[2], "Nordhandel KG", "Schreiben Lagerumzug", "Schreiben.txt");
            Environment.SetEnvironmentVariable("DDMA_STORE", Store);
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
        }

        public string Folder { get; }
        public string Store { get; }
        public string Target { get; }

        public static void Run(params string[] args)
        {
            typeof(FormMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        public string GuidList(params string[] lines)
        {
            string file = Path.Combine(Folder, "guids.txt");
            File.WriteAllLines(file, lines);
            return file;
        }

        public string[] Archives()
        {
            return Directory.GetFileSystemEntries(Target);
        }

        public static Dictionary<string, string> Fields(string file)
        {
            return File.ReadAllLines(file).Select(line => line.Split(new[] { '=' }, 2)).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DDMA_STORE", null);
            Directory.Delete(Folder, true);
        }

        private void AddDocument(string guid, string client, string subject, params string[] files)
        {
            string folder = Path.Combine(Store, guid);
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "index.txt"), new[]
            {
                "ALTDOKUMENT_CHECK=0", "MANDANT_BEZ=" + client, "ARP_BEREICH_ID=BUC", "ARP_BEREICH_BEZ=Buchhaltung",
                "BETREFF=" + subject, "DOKU_DATUM=15.03.2024", "VOLLTEXT=" + subject
            });
            foreach (string file in files)
                File.WriteAllText(Path.Combine(folder, file), subject + ": " + file);
        }
    }

    /// <summary>
    /// Runs steps one after the other on a timer of the calling thread, so they run inside the
    /// program's message loops (main window, modal dialogs, message boxes); a step returns true
    /// when it is done. It keeps the captions of the modal dialogs it answered. A click is posted, so
    /// the dialogs it opens run outside the timer's tick.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        private readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();
        private readonly Timer timer = new Timer { Interval = 100 };

        public Ui()
        {
            timer.Tick += (sender, e) =>
            {
                if (this.steps.Count > 0 && this.steps.Peek()())
                    this.steps.Dequeue();
            };
            timer.Start();
        }

        public List<string> Answered { get; } = new List<string>();

        public void Do(params Func<bool>[] next)
        {
            foreach (var step in next)
                steps.Enqueue(step);
        }

        public static Form Dialog => Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible);

        public static FormMain Main => Application.OpenForms.OfType<FormMain>().FirstOrDefault(form => form.Visible);

        /// <summary>Answers the next modal dialog with OK, after setting the text boxes named in values.</summary>
        public Func<bool> Answer(params string[] values)
        {
            return () =>
            {
                Form dialog = Dialog;
                if (dialog == null)
                    return false;
                for (int i = 0; i + 1 < values.Length; i += 2)
                    dialog.Controls.Find(values[i], true).Single().Text = values[i + 1];
                Answered.Add(dialog.Text);
                dialog.DialogResult = DialogResult.OK;
                return true;
            };
        }

        /// <summary>Cancels the next modal dialog.</summary>
        public Func<bool> Cancel()
        {
            return () =>
            {
                Form dialog = Dialog;
                if (dialog == null)
                    return false;
                Answered.Add(dialog.Text);
                dialog.DialogResult = DialogResult.Cancel;
                return true;
            };
        }

        /// <summary>Clicks the main window's button once the window and its document list are there.</summary>
        public static Func<bool> Click(string button)
        {
            return () =>
            {
                FormMain main = Main;
                if (main == null || List(main).Rows.Count == 0)
                    return false;
                main.BeginInvoke((Action)((Button)main.Controls.Find(button, true).Single()).PerformClick);
                return true;
            };
        }

        public static Func<bool> Select(params int[] rows)
        {
            return () =>
            {
                FormMain main = Main;
                if (main == null || List(main).Rows.Count == 0)
                    return false;
                List(main).ClearSelection();
                foreach (int row in rows)
                    List(main).Rows[row].Selected = true;
                return true;
            };
        }

        public static Func<bool> Close()
        {
            return () =>
            {
                Main?.Close();
                return true;
            };
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        private static DataGridView List(FormMain main)
        {
            return (DataGridView)main.Controls.Find("_axDmsocx", true).Single();
        }
    }
}
