/*
 * Stand-in for the accounting host's use of a receipt plug-in, run by the shell under the key
 * Torderel.Irw.Host. The host is not rebuilt: this work item does what it does with a plug-in, by
 * the keys under which the plug-in's work items are registered (the interface namespace, the
 * function and the plug-in's link short name: State "Link", DDMS unless named) and the interfaces
 * they serve. State "Funktion" names the function:
 * Import (the receipts of the index file "Index" for client "Mandant", then the window closes),
 * Anzeige (the receipt "Beleg" in the window when it exists) or Buchen (the receipt overview and
 * detail of client "Mandant" side by side; the booking data of each selected receipt is traced,
 * "Als gebucht markieren" marks the selected receipt as booked today). Every step is traced.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Forms;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;
using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;

namespace Torderel.Irw.Host
{
    [WorkItem("Torderel.Irw.Host")]
    public class DibuHostWorkItem : UIWorkItem
    {
        private const string Category = "Torderel.Irw.Host";
        private const string Interface = "Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface.";
        private IDocumentData selected;

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            string function = Value("Funktion") ?? "Buchen";
            string link = Value("Link") ?? "DDMS";
            string key = Interface + function + "." + link;
            WorkItem plugIn = Services.Get<IWorkItemManager>(true).GetWorkItem(this, key);
            if (plugIn == null)
                throw new InvalidOperationException("Kein Belegprogramm unter " + key + ".");
            var context = new ContextData { ZmsdNumber = int.Parse(Value("Mandant") ?? "0", CultureInfo.InvariantCulture) };
            switch (function)
            {
                case "Import":
                    var import = (IDibuImport)plugIn;
                    plugIn.Run();
                    string settings = import.GetSettings(context);
                    import.Import(Value("Index"), settings);
                    Tracer.Information(Category, "Import von {0} beendet", Value("Index"));
                    First()?.Close();
                    break;
                case "Anzeige":
                    var anzeige = (IDibuAnzeige)plugIn;
                    plugIn.Run();
                    bool? exists = anzeige.DocumentExists(Value("Beleg"));
                    Tracer.Information(Category, "Beleg {0} vorhanden: {1}", Value("Beleg"), exists);
                    if (exists == true)
                    {
                        anzeige.ShowBeleg(Value("Beleg"));
                        First()?.Show(anzeige.BelegDetail);
                    }
                    else
                    {
                        First()?.Close();
                    }
                    break;
                default:
                    Book((IDibuBuchen)plugIn, plugIn, context);
                    break;
            }
        }

        private void Book(IDibuBuchen buchen, WorkItem plugIn, ContextData context)
        {
            buchen.ContextData = context;
            buchen.SelectedDocumentChanged += (sender, e) =>
            {
                selected = e.Data;
                Tracer.Information(Category, "Buchungsvorschlag: {0}", e.Data);
            };
            buchen.AlsGebuchtMarkierenClicked += (sender, e) =>
            {
                if (selected == null)
                    return;
                Tracer.Information(Category, "Als gebucht markiert: {0}", selected.DocumentId);
                buchen.SetGebuchtKennzeichen(new ReadOnlyCollection<BelegDatePair>(new[] { new BelegDatePair(selected.DocumentId, DateTime.Today) }));
            };
            buchen.MitBuchungVerbindenClicked += (sender, e) => Tracer.Information(Category, "Mit Buchung verbunden: {0}", selected?.DocumentId);
            buchen.DocumentDoubleClicked += (sender, e) => Tracer.Information(Category, "Doppelklick: {0}", selected?.DocumentId);
            plugIn.Run();
            if (plugIn.Status == WorkItemStatus.Terminated)
            {
                First()?.Close();
                return;
            }
            var split = new SplitContainer { Dock = DockStyle.Fill };
            var overview = (Control)buchen.BelegUebersicht.PlatformObject;
            var detail = (Control)buchen.BelegDetail.PlatformObject;
            overview.Dock = DockStyle.Fill;
            detail.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(overview);
            split.Panel2.Controls.Add(detail);
            First()?.Show(split);
            split.SplitterDistance = split.Width / 2;
        }

        private IShellWorkspace First()
        {
            foreach (IShellWorkspace shell in RootWorkItem.Workspaces.FindByType<IShellWorkspace>())
                return shell;
            return null;
        }

        private string Value(string name)
        {
            return State[name] as string;
        }
    }
}
