/*
 * Stand-in for the ActiveX document list of the DMS: a read-only grid of documents of the DDMA
 * document store (subject, client, document date, unique id). A query lists the documents whose
 * index fields contain its text (all for an empty text); the collection holds every listed document,
 * the selection the selected ones in list order. A selection change raises SelectionChanged, a
 * double click OpenDoc. The saved control state is not used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TORDEREL.DMS.Interop.DVBSTDDDMA001;

namespace AxDVBSTDDMSOCXLib
{
    public class AxDvbstdDMSOCX : DataGridView
    {
        private readonly List<DvDMSDokument> dokumente = new List<DvDMSDokument>();

        public AxDvbstdDMSOCX()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Columns.Add("BETREFF", "Betreff");
            Columns.Add("MANDANT_BEZ", "Mandant");
            Columns.Add("DOKU_DATUM", "Datum");
            Columns.Add("UNIQUE_DOK_ID", "Dokument-ID");
            base.SelectionChanged += (sender, e) => SelectionChanged?.Invoke(this, new _DDvbstdDMSOCXEvents_SelectionChangedEvent());
            CellDoubleClick += (sender, e) => OpenDoc?.Invoke(this, new _DDvbstdDMSOCXEvents_OpenDocEvent());
        }

        public new event EventHandler<_DDvbstdDMSOCXEvents_SelectionChangedEvent> SelectionChanged;

        public event EventHandler<_DDvbstdDMSOCXEvents_OpenDocEvent> OpenDoc;

        public AxHost.State OcxState { get; set; }

        public object DocumentCollection => new DvDMSDokumentColl(dokumente);

        public object GetSelection()
        {
            return new DvDMSDokumentColl(SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index).Select(row => dokumente[row.Index]));
        }

        public void ExecuteQuery(string query, object parameters, bool show)
        {
            Rows.Clear();
            dokumente.Clear();
            foreach (DvDMSDokumentClass dokument in DokumentStore.LoadAll())
            {
                if (!string.IsNullOrEmpty(query) && !dokument.Indexdaten.Values.Any(value => value.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0))
                    continue;
                dokumente.Add(dokument);
                Rows.Add(Field(dokument, "BETREFF"), Field(dokument, "MANDANT_BEZ"), Field(dokument, "DOKU_DATUM"), dokument.UniqueDokID);
            }
        }

        private static string Field(DvDMSDokumentClass dokument, string name)
        {
            string value;
            return dokument.Indexdaten.TryGetValue(name, out value) ? value : string.Empty;
        }
    }
}
