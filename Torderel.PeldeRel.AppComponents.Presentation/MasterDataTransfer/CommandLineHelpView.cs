/*
 * The command-line help of the master-data transfer tool: the switches of an unattended run, and a
 * Close button that ends the tool through the help work item.
 */
using System.Drawing;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;

namespace Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer
{
    [SmartPart("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.CommandLineHelpView")]
    public class CommandLineHelpView : UserControl
    {
        /// <summary>
        /// Lines are joined with \r\n because a multiline TextBox breaks lines on that pair. The
        /// switch descriptions line up in columns only because the box below uses a monospace font.
        /// </summary>
        private const string HelpText =
            "Aufruf ohne Parameter: Assistent der Stammdatenübernahme\r\n" +
            "?  diese Hilfe\r\n\r\n" +
            "Übernahme ohne Oberfläche (z. B. aus der Aufgabenplanung), einer oder mehrere Schalter:\r\n" +
            "  /MANDANTEN            Mandanten\r\n" +
            "  /PFB                  Posteingangs- und Postausgangsbuch\r\n" +
            "  /AUFTRAEGE            alle Aufträge\r\n" +
            "  /AUFTRAEGE_GEAENDERT  seit der letzten Übernahme geänderte Aufträge\r\n" +
            "  /AKTEN                alle Akten\r\n" +
            "  /AKTEN_GEAENDERT      seit der letzten Übernahme geänderte Akten\r\n\r\n" +
            "Frühere Form: /BATCH <Auswahl> [Jahr]\r\n" +
            "  Auswahl: FUB, PHANTASY, PHANTASY_GEAENDERTE, GEAENDERTE, GESAMT, ALLEAKTIVEN,\r\n" +
            "           ALLEAKTIVENMANDANTEN, ALLEAKTIVENAUFTRAEGE, ALLEAKTIVENKISORDKRITERIEN\r\n" +
            "  Jahr (vierstellig) nur mit ALLEAKTIVEN und ALLEAKTIVENAUFTRAEGE";

        /// <summary>
        /// The work item is not kept in a field. Only the Close button's click handler holds it.
        /// </summary>
        [InjectionConstructor]
        public CommandLineHelpView([ServiceDependency] ICommandLineHelpWorkItem helpWorkItem)
        {
            // ReadOnly lets the user select and copy the switches but not change them.
            Help = new TextBox { Name = "Help", Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = HelpText, Font = new Font(FontFamily.GenericMonospace, 9f) };
            Close = new Button { Name = "Close", Text = "Schließen", Dock = DockStyle.Bottom };
            // The button does not close the view itself. It hands the click to the help work item,
            // which decides what ends.
            Close.Click += (sender, e) => helpWorkItem.OnButtonCloseClicked();
            // Help must be added before Close. WinForms docks controls from the last one added to
            // the first, so Close takes the bottom strip and Help fills the rest. In the other
            // order, Help would fill the whole view and the button would sit on top of it.
            Controls.Add(Help);
            Controls.Add(Close);
        }

        public TextBox Help { get; }

        public new Button Close { get; }
    }
}
