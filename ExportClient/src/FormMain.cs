/*
 * Hosts an embedded ActiveX document list and exports either the whole list or the current
 * selection through ExportMain, or runs a windowless export of document IDs read from the command
 * line. Main parses the arguments into the static _commandLine and _expMain, checks that the DDMA
 * COM interface can be created, and checks that the active document system matches the one the
 * command line requested. Only then does it either export the ID list directly or open the form.
 * The export buttons wrap each export in writes to the per-user GoBD-Export configuration entry.
 * LateBoundComHelper calls COM members by name, and Selection lets both sources be read as one
 * indexed list.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TORDEREL.DMS;
using TORDEREL.DMS.Base;
using TORDEREL.DMS.Exchange;
using TORDEREL.DMS.Exchange.Base.Logging;
using TORDEREL.DMS.Interop.DVBSTDDDMA001;
using Torderel.ConfigDB;
using Help = TORDEREL.DMS.Base.Help;

namespace ExportClient
{
    /// <summary>
    /// Summary description for FormMain.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// Shared by all instances, so log output from this form goes through one logger.
        /// </summary>
        private readonly ILogger _logger = LogManager.GetLogger();
        private Button _buttonHelp;
        private Panel _panelButtons;
        private Panel _panelDmsocx;
        /// <summary>
        /// Embedded document list whose DocumentCollection and GetSelection results feed the four
        /// export buttons.
        /// </summary>
        private AxDVBSTDDMSOCXLib.AxDvbstdDMSOCX _axDmsocx;
        private Button _buttonClose;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Started by the constructor only in query mode; its first tick stops it, so the query
        /// runs once.
        /// </summary>
        private Timer _timerQuery;
        /// <summary>
        /// Static because Main fills it before any FormMain exists, and the constructor already
        /// reads it.
        /// </summary>
        private static CommandLine _commandLine;
        private Button _buttonExportAll;
        private Button _buttonExportSel;
        private Button _buttonGoBdExportSel;
        private Button _buttonGoBdExportAll;
        /// <summary>
        /// Created once in Main and shared by the command-line path and every button handler.
        /// </summary>
        private static ExportMain _expMain;

        /// <summary>
        /// Must only be constructed after Main has set _commandLine, since it is read here.
        /// </summary>
        public FormMain()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The method body is empty, so this call and the one on selection change do nothing.
            CheckSelection();
            // The query is started from a Windows Forms timer tick rather than here, so it runs
            // only after the message loop has started and the control is live.
            if (_commandLine.Query)
                _timerQuery.Enabled = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the timer and any other components registered in the container by
                // InitializeComponent.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            _panelButtons = new Panel();
            _buttonGoBdExportSel = new Button();
            _buttonGoBdExportAll = new Button();
            _buttonExportAll = new Button();
            _buttonHelp = new Button();
            _buttonClose = new Button();
            _buttonExportSel = new Button();
            _panelDmsocx = new Panel();
            _axDmsocx = new AxDVBSTDDMSOCXLib.AxDvbstdDMSOCX();
            _timerQuery = new Timer(components);
            _panelButtons.SuspendLayout();
            _panelDmsocx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_axDmsocx)).BeginInit();
            SuspendLayout();
            // 
            // _panelButtons
            // 
            _panelButtons.Controls.Add(_buttonGoBdExportSel);
            _panelButtons.Controls.Add(_buttonGoBdExportAll);
            _panelButtons.Controls.Add(_buttonExportAll);
            _panelButtons.Controls.Add(_buttonHelp);
            _panelButtons.Controls.Add(_buttonClose);
            _panelButtons.Controls.Add(_buttonExportSel);
            resources.ApplyResources(_panelButtons, "_panelButtons");
            _panelButtons.Name = "_panelButtons";
            // 
            // _buttonGoBdExportSel
            // 
            resources.ApplyResources(_buttonGoBdExportSel, "_buttonGoBdExportSel");
            _buttonGoBdExportSel.Name = "_buttonGoBdExportSel";
            _buttonGoBdExportSel.Click += buttonGoBDExportSel_Click;
            // 
            // _buttonGoBdExportAll
            // 
            resources.ApplyResources(_buttonGoBdExportAll, "_buttonGoBdExportAll");
            _buttonGoBdExportAll.Name = "_buttonGoBdExportAll";
            _buttonGoBdExportAll.Click += buttonGoBDExportAll_Click;
            // 
            // _buttonExportAll
            // 
            resources.ApplyResources(_buttonExportAll, "_buttonExportAll");
            _buttonExportAll.Name = "_buttonExportAll";
            _buttonExportAll.Click += buttonExportAll_Click;
            // 
            // _buttonHelp
            // 
            resources.ApplyResources(_buttonHelp, "_buttonHelp");
            _buttonHelp.Name = "_buttonHelp";
            _buttonHelp.Click += buttonHelp_Click;
            // 
            // _buttonClose
            // 
            _buttonClose.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(_buttonClose, "_buttonClose");
            _buttonClose.Name = "_buttonClose";
            _buttonClose.Click += buttonClose_Click;
            // 
            // _buttonExportSel
            // 
            resources.ApplyResources(_buttonExportSel, "_buttonExportSel");
            _buttonExportSel.Name = "_buttonExportSel";
            _buttonExportSel.Click += buttonExportSel_Click;
            // 
            // _panelDmsocx
            // 
            _panelDmsocx.Controls.Add(_axDmsocx);
            resources.ApplyResources(_panelDmsocx, "_panelDmsocx");
            _panelDmsocx.Name = "_panelDmsocx";
            // 
            // _axDmsocx
            // 
            resources.ApplyResources(_axDmsocx, "_axDmsocx");
            _axDmsocx.Name = "_axDmsocx";
            _axDmsocx.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axDMSOCX.OcxState")));
            _axDmsocx.TabStop = false;
            _axDmsocx.SelectionChanged += axDMSOCX_SelectionChanged;
            _axDmsocx.OpenDoc += axDMSOCX_OpenDoc;
            //
            // _timerQuery
            //
            _timerQuery.Tick += new EventHandler(timerQuery_Tick);
            // 
            // FormMain
            //
            AcceptButton = _buttonExportAll;
            resources.ApplyResources(this, "$this");
            CancelButton = _buttonClose;
            Controls.Add(_panelDmsocx);
            Controls.Add(_panelButtons);
            Name = "FormMain";
            _panelButtons.ResumeLayout(false);
            _panelDmsocx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_axDmsocx)).EndInit();
            ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both statics are set first because everything below, and the form constructor,
            // depend on them.
            _commandLine = new CommandLine(args);
            _expMain = new ExportMain(_commandLine);

            // Checks for the COM class before any other DMS object is created, so a missing
            // interface gives a message instead of a COM exception.
            if (!CheckDdma())
            {
                // The wording of the message depends on whether the DMS client was requested.
                if (_commandLine.Dms)
                    // ExportDMS: Text Warnung, "DDMA nicht installiert" 
                    MessageBox.Show("Der Export kann nicht durchgeführt werden. An Ihrem System\n" +
                        "wurde der PELDEREL Arbeitsplatz ohne DDMA installiert\n" +
                        "und somit fehlen notwendige Voraussetzungen der DDMA-Schnittstelle.\n\n" +
                        "» Bitte wenden Sie sich an Ihren Administrator oder Systempartner.", "Dokumente exportieren",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show("Der Export kann nicht durchgeführt werden,\nweil die DDMA-Schnittstelle nicht installiert ist.", "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DvDMS dms = new DvDMSClass();
            // The type reported here is the system currently registered as active, and it is
            // compared with the requested client below.
            EnumDMSType dmsType = dms.GetTypeEnum();

            // Stays Undefined when neither client switch is given, and then no mismatch check
            // runs.
            ClientType clientType = ClientType.Undefined;
            if (_commandLine.Dms)
                clientType = ClientType.Dms;
            else if (_commandLine.Dokorg)
                clientType = ClientType.Dokorg;

            // For example, if the DMS client is requested but the active type is dmsTypeDokorg,
            // the message names "Dokumentenorganisation" and the program ends.
            if (clientType != ClientType.Undefined)
                if (clientType == ClientType.Dms && dmsType != EnumDMSType.dmsTypeDMSForDesktop ||
                    clientType == ClientType.Dokorg && dmsType != EnumDMSType.dmsTypeDokorg)
                {
                    string appName;
                    switch (dmsType)
                    {
                        case EnumDMSType.dmsTypeDMSForDesktop:
                            appName = "PELDEREL";
                            break;
                        case EnumDMSType.dmsTypeDokorg:
                            appName = "Dokumentenorganisation";
                            break;
                        default:
                            appName = "keine Anwendung";
                            break;
                    }

                    MessageBox.Show(
                        $"Der Export kann nicht durchgeführt werden, weil\n{appName} als aktive Dokumentenverwaltung registriert ist.\n\n» Verwenden Sie DMS-Check, um das aktive System umzuschalten.",
                        "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            if (_commandLine.Settings != null)
                _expMain.SettingsFile = _commandLine.Settings;

            // With an ID list the export runs without a window, so the target path and archive
            // name must come from the command line.
            if (_commandLine.GuidList != null)
            {
                if (_commandLine.Path == null)
                {
                    MessageBox.Show("Der Export kann nicht durchgeführt werden.\nEs wurde kein Pfad angegeben.", "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (_commandLine.ArchiveName == null)
                {
                    MessageBox.Show("Der Export kann nicht durchgeführt werden.\nEs wurde kein Archivname angegeben.", "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                var commandLineSettings = new ExportSettings();

                if (_commandLine.Path != null)
                    commandLineSettings.TargetPath = _commandLine.Path;

                if (_commandLine.Description != null)
                    commandLineSettings.Description = _commandLine.Description;

                // A number that does not parse is ignored, and the setting keeps its default
                // value.
                if (_commandLine.ConsultantNumber != null)
                    try
                    {
                        commandLineSettings.ConsultantNumber = int.Parse(_commandLine.ConsultantNumber);
                    }
                    catch
                    {
                        // NOP
                    }

                if (_commandLine.ClientNumber != null)
                    try
                    {
                        commandLineSettings.ClientNumber = int.Parse(_commandLine.ClientNumber);
                    }
                    catch
                    {
                        // NOP
                    }

                if (_commandLine.ClientName != null)
                    commandLineSettings.ClientName = _commandLine.ClientName;

                // These two flags are copied every time, unlike the optional text settings above.
                commandLineSettings.Compress = _commandLine.Compress;
                commandLineSettings.ShowInExplorer = _commandLine.ShowInExplorer;

                _expMain.CommandLineSettings = commandLineSettings;

                // Application.Run is never reached on this path, so the program ends when this
                // export returns.
                _expMain.ExportGuidFile(_commandLine.GuidList);
            }
            else
            {
                // Without an ID list, the interactive window is refused when
                // Dokumentenorganisation is the active system.
                if (dmsType == EnumDMSType.dmsTypeDokorg)
                {
                    MessageBox.Show("Der Export kann nicht durchgeführt werden.\n\n" +
                                    "» Bitte verwenden Sie zum Exportieren von Dokumenten die Funktion Exportieren | Dokumentensammlung aus der Dokumentenablage.",
                        "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Application.Run(new FormMain());
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CheckSelection()
        {
        }

        private void axDMSOCX_SelectionChanged(object sender, AxDVBSTDDMSOCXLib._DDvbstdDMSOCXEvents_SelectionChangedEvent e)
        {
            CheckSelection();
        }

        /// <summary>
        /// The timer is disabled first, so this query does not repeat on later ticks.
        /// </summary>
        private void timerQuery_Tick(object sender, EventArgs e)
        {
            _timerQuery.Enabled = false;
            _logger.Log(LevTypes.Log, "Executing query");
            // Runs the control's query with an empty string and no further arguments.
            _axDmsocx.ExecuteQuery(String.Empty, null, true);
        }

        /// <summary>
        /// Writes "1" or "0" to the GoBD-Export entry in the current user's local section of
        /// component K0000018 version 3.0. It returns false only when an exception occurs. When the
        /// component is missing or not successfully installed, nothing is written and it still
        /// returns true.
        /// </summary>
        private static bool SetGoBdFlag(bool gobd)
        {
            try
            {
                var app = new ConfigDBApplication();
                // The entry is changed inside the delegate that Run executes with the
                // configuration manager.
                app.Run(delegate(IConfigDBManager configDbManager)
                {
                    var configDb = configDbManager.ConfigDB;
                    var dokorgComponent = configDb.GetComponent("K0000018", "3.0");
                    if (dokorgComponent != null && dokorgComponent.IsSuccessfullyInstalled())
                    {
                        var dokorgCfgKey = dokorgComponent.GetAppSectionCurrentUser(ConfigKeySection.Local);
                        dokorgCfgKey.GetEntry("GoBD-Export").Value = gobd ? "1" : "0";
                    }
                });
                return true;
            }
            catch (System.Exception ex)
            {
                // The error goes to standard error, and callers learn of it only from the false
                // result.
                System.Console.Error.WriteLine("Fehler beim Zugriff auf die ConfigDB-User-Setting für K0000018: {0}", ex.Message);
            }

            return false;
        }

        private void buttonExportAll_Click(object sender, EventArgs e)
        {
            // Clears the flag before a plain export, in case a GoBD export left it set. A failure
            // here is ignored.
            SetGoBdFlag(false);
            // A null or non-collection result from the control becomes a null collection in
            // Selection.
            _expMain.ExportSelection(this,
                new Selection(_axDmsocx.DocumentCollection as DvDMSDokumentColl));
        }

        private void buttonExportSel_Click(object sender, EventArgs e)
        {
            SetGoBdFlag(false);
            _expMain.ExportSelection(this,
                new Selection(_axDmsocx.GetSelection() as DvDMSDokumentColl));
        }
        private void buttonGoBDExportAll_Click(object sender, EventArgs e)
        {
            // If enabling fails, the user is told, but the export still runs with whatever value
            // is stored.
            if(!SetGoBdFlag(true))
            {
                MessageBox.Show("GoBD-Option konnte nicht aktiviert werden", "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            _expMain.ExportSelection(this,
                new Selection(_axDmsocx.DocumentCollection as DvDMSDokumentColl));

            // Switches the flag back off once ExportSelection has returned, so later exports are
            // plain unless asked otherwise.
            if (!SetGoBdFlag(false))
            {
                MessageBox.Show("GoBD-Option konnte nicht deaktiviert werden", "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Same sequence as the export-all handler, but only the documents selected in the list are
        /// exported.
        /// </summary>
        private void buttonGoBDExportSel_Click(object sender, EventArgs e)
        {
            if (!SetGoBdFlag(true))
            {
                MessageBox.Show("GoBD-Option konnte nicht aktiviert werden", "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            _expMain.ExportSelection(this,
                new Selection(_axDmsocx.GetSelection() as DvDMSDokumentColl));

            if (!SetGoBdFlag(false))
            {
                MessageBox.Show("GoBD-Option konnte nicht deaktiviert werden", "Dokumente exportieren", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// Setting the handled flag to 1 stops the control from opening the document itself.
        /// </summary>
        private void axDMSOCX_OpenDoc(object sender, AxDVBSTDDMSOCXLib._DDvbstdDMSOCXEvents_OpenDocEvent e)
        {
            // prevent opening documents in DDMA with doubleclick
            e.lplHandled = 1;
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Opens the component's help file at context ID 204.
            Help.Show(Handle, ComponentHelp.Filename, 204);
        }

        /// <summary>
        /// Probes for the DDMA interface by creating a document COM object and discarding it. Any
        /// exception, such as an unregistered class, yields false.
        /// </summary>
        private static bool CheckDdma()
        {
            try
            {
                var doc = new DvDMSDokumentClass();
                return true;
            }
            catch
            {
                // NOP
            }

            return false;
        }
    }

    /// <summary>
    /// Reaches COM members by name through Type.InvokeMember, with no interop types needed, and
    /// releases the wrapped object on Dispose.
    /// </summary>
    internal class LateBoundComHelper : IDisposable
    {
        private object _obj;
        private readonly Type _type;

        /// <summary>
        /// Passing true makes GetTypeFromProgID throw when the ProgID is not registered, instead of
        /// returning null.
        /// </summary>
        public LateBoundComHelper(string progId) : this(GetTypeFromProgId(progId))
        {
        }

        /// <summary>
        /// The class registered under the ProgID; where the platform has no COM (Mono), the class
        /// marked with that ProgID in the assembly named after its first part beside this program.
        /// </summary>
        private static Type GetTypeFromProgId(string progId)
        {
            try
            {
                return Type.GetTypeFromProgID(progId, true);
            }
            catch (NotImplementedException)
            {
                string library = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(typeof(LateBoundComHelper).Assembly.Location), "*.dll")
                    .First(file => string.Equals(System.IO.Path.GetFileName(file), progId.Split('.')[0] + ".dll", StringComparison.OrdinalIgnoreCase));
                return System.Reflection.Assembly.LoadFrom(library).GetTypes().First(type => type.GetCustomAttributes(typeof(ProgIdAttribute), false)
                    .Cast<ProgIdAttribute>().Any(mark => string.Equals(mark.Value, progId, StringComparison.OrdinalIgnoreCase)));
            }
        }

        public LateBoundComHelper(object o)
        {
            // Uses the object's runtime type for all later InvokeMember calls.
            if (o == null) throw new ArgumentNullException("o");

            _type = o.GetType();
            _obj = o;
        }

        protected LateBoundComHelper(Type t)
        {
            // ReSharper disable once HeuristicUnreachableCode
            if (t == null) throw new ArgumentNullException("t");

            _type = t;
            // Creates the instance at once, so a wrapper built from a type or ProgID holds a live
            // object from the start.
            _obj = Activator.CreateInstance(t);
        }

        //
        // Assure that the COM object is valid
        //
        public void AssureValid()
        {
            // Creates a new instance of the stored type after Dispose has cleared the reference.
            if (_obj == null)
                // Create a new instance
                _obj = Activator.CreateInstance(_type);
        }

        //
        // Call method on COM object
        //
        public object Invoke(string methodName, params object[] args)
        {
            ThrowIfDisposed();
            return _type.InvokeMember(methodName,
                System.Reflection.BindingFlags.InvokeMethod,
                null, _obj, args);
        }

        /// <summary>
        /// Combining InvokeMethod and GetProperty lets a name resolve as either a method or a
        /// property.
        /// </summary>
        public object InvokeWithProperty(string methodName, params object[] args)
        {
            ThrowIfDisposed();
            return _type.InvokeMember(methodName,
                System.Reflection.BindingFlags.InvokeMethod |
                System.Reflection.BindingFlags.GetProperty,
                null, _obj, args);
        }

        // Invoke method with byRef parameters:
        public object Invoke(string methodName, object[] args, bool[] byRefFlags)
        {
            ThrowIfDisposed();
            // The modifier has one slot per flag, and slot i marks args[i] as by-reference, so
            // values the callee writes come back in the args array. For example, flags {false,
            // true} return the updated value in args[1].
            var paramModifiers = new System.Reflection.ParameterModifier(byRefFlags.GetLength(0));
            for (int i = 0; i <= byRefFlags.GetUpperBound(0); i++)
                paramModifiers[i] = byRefFlags[i];
            System.Reflection.ParameterModifier[] modifiers = { paramModifiers };
            return _type.InvokeMember(methodName,
                System.Reflection.BindingFlags.InvokeMethod,
                null, _obj, args, modifiers, null, null);
        }

        //
        // Get property with specified name on COM object:
        //
        public object this[string propertyName]
        {
            // Reads a property that takes no arguments. Use Property for properties that take
            // arguments.
            get
            {
                ThrowIfDisposed();
                return _type.InvokeMember(propertyName,
                    System.Reflection.BindingFlags.GetProperty, null, _obj, null);
            }
            set
            {
                ThrowIfDisposed();
                _type.InvokeMember(propertyName,
                    System.Reflection.BindingFlags.SetProperty, null, _obj,
                    new[] { value });
            }
        }

        //
        // Get property with args:
        //
        public object Property(string propertyName, params object[] args)
        {
            ThrowIfDisposed();
            return _type.InvokeMember(propertyName,
                System.Reflection.BindingFlags.GetProperty, null, _obj, args);
        }

        //
        // Check if CO object is alive
        //
        protected void ThrowIfDisposed()
        {
            // A null reference means Dispose has run, and the exception names the wrapper's
            // runtime type.
            if (_obj == null)
                throw new ObjectDisposedException(GetType().Name);
        }

        //
        // Release COM object:
        //
        public void Dispose()
        {
            if (_obj != null)
            {
                // Calls ReleaseComObject until the count reaches 0, so every
                // runtime-callable-wrapper reference to the object is released, not only one.
                if (_type.IsCOMObject)
                    do
                    {
                    } while (Marshal.ReleaseComObject(_obj) > 0);
                else if (_obj is IDisposable)
                    // ReSharper disable once SuspiciousTypeConversion.Global
                    ((IDisposable)_obj).Dispose();
                // Cleared so repeated Dispose calls do nothing, and so later member calls throw
                // ObjectDisposedException.
                _obj = null;
            }
        }
    }

    /// <summary>
    /// Gives one zero-based, indexed view over either a DMS document collection or a list of
    /// document IDs, and ExportMain reads it through Count and GetDocument.
    /// </summary>
    public class Selection
    {
        private readonly DvDMS _dms;
        private readonly DvDMSDokument _searchDoc;
        private readonly DvDMSDokumentColl _documentCollection;
        private readonly StringCollection _guidList;

        public Selection(DvDMSDokumentColl documentCollection)
        {
            _documentCollection = documentCollection;
        }

        /// <summary>
        /// In ID mode the DMS object and a single search document are created once and reused on
        /// every GetDocument call.
        /// </summary>
        public Selection(StringCollection guidList)
        {
            _dms = new DvDMSClass();
            _searchDoc = new DvDMSDokumentClass();
            _guidList = guidList;
        }

        /// <summary>
        /// The collection count wins when a collection is present. Otherwise the ID list is
        /// counted, so at least one of the two must be non-null.
        /// </summary>
        public int Count => _documentCollection?.Count ?? _guidList.Count;

        public DvDMSDokument GetDocument(int index)
        {
            // The COM collection is one-based, so index 0 maps to Item(1).
            if (_documentCollection != null)
                return _documentCollection.Item(index + 1);
            // Clears the shared search document so nothing from the previous lookup remains; only
            // the ID is set before the lookup.
            _searchDoc.Clear();
            _searchDoc.UniqueDokID = _guidList[index];
            // A result that is not a DvDMSDokument comes back as null because of the as cast.
            return _dms.GetDokument(_searchDoc, null, null, null, null, 0) as DvDMSDokument;
        }
    }
}
