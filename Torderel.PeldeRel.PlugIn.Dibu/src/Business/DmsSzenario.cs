/*
 * Resolves the scenario-dependent values once, in the constructor, from the active install
 * scenario ID: archive keys and types for receipts and documents, flags for Kammern and RP
 * classic, index mask names from the INI, and the user's DibuSettings. Because LoadData runs
 * during construction, creating an instance can throw, and the values do not refresh unless a new
 * instance is made. WriteSettings persists DibuSettings only when they are marked dirty.
 */
using Torderel.PeldeRel.Business;
using Torderel.PeldeRel.Business.Context;
using Torderel.PeldeRel.Data.FilterQuery;
using Torderel.PeldeRel.Data.MetaData;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.WorkItemModel;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Torderel.Framework.SettingsModel;
using Microsoft.Win32;

namespace Torderel.PeldeRel.PlugIn.Dibu.Business
{
    public class DmsSzenario
    {
        #region Fields
        /// <summary>
        /// Service caches filled lazily from WorkItem, which the constructor sets before LoadData
        /// uses any of them.
        /// </summary>
        private ISettingsManager _settingsManager;
        private IContextManager _contextManager;
        private ISystemManager _systemManager;
        private ISaperionAccessController _saperionAccessController;
        #endregion

        #region Properties
        #region Services
        private ISettingsManager SettingsManager
        {
            get { return _settingsManager ?? (_settingsManager = WorkItem.Services.Get<ISettingsManager>()); }
        }

        private IContextManager ContextManager
        {
            get { return _contextManager ?? (_contextManager = WorkItem.Services.Get<IContextManager>()); }
        }

        private ISystemManager SystemManager
        {
            get { return _systemManager ?? (_systemManager = WorkItem.Services.Get<ISystemManager>()); }
        }

        private ISaperionAccessController SaperionAccessController
        {
            get
            {
                return _saperionAccessController ??
                       (_saperionAccessController = WorkItem.Services.Get<ISaperionAccessController>());
            }
        }
        #endregion

        /// <summary>
        /// Null until ReadSettings runs. WriteSettings and LoadData dereference it, and the public
        /// setter lets callers replace it.
        /// </summary>
        public DibuSettings DibuSettings { get; set; }

        /// <summary>
        /// Copied from DibuSettings once at load; later changes to the settings object do not
        /// update these two flags.
        /// </summary>
        public bool ShowDocumentQuickInfo { get; private set; }

        public bool ShowBelegQuickInfo { get; private set; }

        public bool IsKammernInstalled { get; private set; }

        public bool IsRpClassicInstalled { get; private set; }

        public string ActiveObjectKeyForBelege { get; private set; }
        public string ActiveObjectKeyForDokumente { get; private set; }

        public string ArchivTypForBelege { get; private set; }
        public string ArchivTypForDokumente { get; private set; }

        public int DmsSzenarioID { get; private set; }

        /// <summary>
        /// Null when the scenario mapping has no context for the scenario; the matching object key
        /// and archive type then stay null.
        /// </summary>
        public string ApContextIdForDokumente { get; set; }
        public string ApContextIdForBelege { get; set; }
        public string IndexMaskForDokumente { get; private set; }
        public string IndexMaskForBelege { get; private set; }

        private WorkItem WorkItem { get; set; }
        #endregion

        #region Constructor
        public DmsSzenario(WorkItem workItem)
        {
            WorkItem = workItem;
            LoadData();
        }
        #endregion

        #region Private Methods
        private void LoadData()
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                // The scenario ID drives every value below, including which default settings file
                // ReadSettings loads.
                var activeInstallScenario = ContextManager.GetActiveInstallScenario();
                DmsSzenarioID = activeInstallScenario.ID;

                ApContextIdForBelege = SzenarioMapping.SzenarioBelegeAPKontextMapping(DmsSzenarioID);
                Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", string.Format("Belege-APContext_ID: {0}", ApContextIdForBelege));

                if (ApContextIdForBelege != null)
                {
                    var activeObjectKey = SzenarioMapping.GetBelegActiveObjectKeyMapping(ApContextIdForBelege);
                    var archivTyp = SzenarioMapping.GetBelegArchivTypMapping(ApContextIdForBelege);

                    ActiveObjectKeyForBelege = activeObjectKey;
                    ArchivTypForBelege = archivTyp;

                }

                ApContextIdForDokumente = SzenarioMapping.SzenarioDokumenteAPKontextMapping(DmsSzenarioID);
                Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", string.Format("Dokumente-APContext_ID: {0}", ApContextIdForDokumente));

                if (ApContextIdForDokumente != null)
                {
                    var activeObjectKey = SzenarioMapping.GetDokumenteActiveObjectKeyMapping(ApContextIdForDokumente);
                    var archivTyp = SzenarioMapping.GetDokumenteArchivTypMapping(ApContextIdForDokumente);

                    ActiveObjectKeyForDokumente = activeObjectKey;
                    ArchivTypForDokumente = archivTyp;

                }
                // IDs outside 1 to 8 match no case and leave both flags at their default of false.
                switch (DmsSzenarioID)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        IsKammernInstalled = false;
                        IsRpClassicInstalled = false;
                        break;

                    case 5:
                        IsKammernInstalled = false;
                        IsRpClassicInstalled = true;
                        break;

                    case 6:
                        IsKammernInstalled = true;
                        IsRpClassicInstalled = false;
                        break;

                    case 7:
                        IsKammernInstalled = false;// is egal
                        IsRpClassicInstalled = true;
                        break;

                    case 8:
                        IsKammernInstalled = false;
                        IsRpClassicInstalled = false;
                        break;

                }

                // A dedicated DiBu mask key wins. Otherwise the generic mask is chosen by
                // scenario, and Kammern takes priority over RP classic. The result can be empty
                // when no key is set.
                IndexMaskForDokumente = SaperionAccessController.ReadString("TORDEREL pro", "Mask_DiBu_I_ARCHIV", string.Empty);
                if (string.IsNullOrWhiteSpace(IndexMaskForDokumente))
                {
                    if (IsKammernInstalled)
                    {
                        IndexMaskForDokumente = SaperionAccessController.ReadString("TORDEREL pro", "MASK_I_KAMMER",
                             string.Empty);
                    }
                    else if (IsRpClassicInstalled)
                    {
                        IndexMaskForDokumente = SaperionAccessController.ReadString("TORDEREL pro", "MASK_RPCLASSIC",
                             string.Empty);
                    }
                    else
                    {
                        IndexMaskForDokumente = SaperionAccessController.ReadString("TORDEREL pro", "MASK_I_ARCHIV",
                             string.Empty);
                    }
                }
                Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", string.Format("Dokumente-Maske: {0}", IndexMaskForDokumente));
                // Receipts use their own DiBu key, with only the generic I_BELEG mask as fallback.
                IndexMaskForBelege = SaperionAccessController.ReadString("TORDEREL pro", "Mask_DiBu_I_BELEG", string.Empty);
                if (string.IsNullOrWhiteSpace(IndexMaskForBelege))
                {
                    IndexMaskForBelege = SaperionAccessController.ReadString("TORDEREL pro", "MASK_I_BELEG"
                      , string.Empty);
                }
                Tracer.Information("Torderel.PeldeRel.PlugIn.Dibu", string.Format("Belege-Maske: {0}", IndexMaskForBelege));
               
                // Must run before the two visibility flags are read, because they come from the
                // settings it loads.
                ReadSettings(DmsSzenarioID);
                ShowDocumentQuickInfo = DibuSettings.DocumentVisible;
                ShowBelegQuickInfo = DibuSettings.BelegVisible;

            }
        }

        /// <summary>
        /// Uses the stored user settings when present and written for the same scenario, and marks
        /// them Individual. Otherwise it loads the scenario's default file; for scenario 6 that is
        /// "Settings\DiBu.Settings.Default.Szenario.6.config" under the configuration path. Any
        /// failure, such as a missing default file, is wrapped, logged and rethrown.
        /// </summary>
        private void ReadSettings(int szenarioId)
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                try
                {
                    // NotPresentBehavior.NullValue makes a missing stored entry come back as null,
                    // which sends the code down the default-file path.
                    DibuSettings = SettingsManager.ReadSettings<DibuSettings>("Torderel.PeldeRel.PlugIn.Dibu.Settings", "Dibu30.Settings", false, NotPresentBehavior.NullValue);
                    if (DibuSettings != null && szenarioId != DibuSettings.InstalledSzenario)
                    {
                        DibuSettings = null;
                    }

                    if (DibuSettings == null)
                    {
                        var dibuSettingsSzenarioPath = SystemManager.GetK0005161KonfigPath + "\\Settings\\DiBu.Settings.Default.Szenario." + szenarioId.ToString(CultureInfo.InvariantCulture) + ".config";
                        var serializer = new XmlSerializer(typeof(DibuSettings));
                        // The file is read as UTF-8 text and then deserialized from a string
                        // reader.
                        var xmlDocumentAsString = File.ReadAllText(dibuSettingsSzenarioPath, Encoding.UTF8);
                        using (TextReader reader = new StringReader(xmlDocumentAsString))
                        {
                            DibuSettings = serializer.Deserialize(reader) as DibuSettings;
                        }

                        // A non-empty registry value under HKEY_CURRENT_USER overrides both status
                        // values of the defaults and marks them Individual. A missing key or value
                        // yields an empty string and leaves the defaults unchanged.
                        var status = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\Software\\DATEVeG\\Components\\R0000071\\Versions\\1.0\\Settings\\DMSC\\DDMS", "10016",
                       string.Empty));
                        if (!string.IsNullOrWhiteSpace(status) && DibuSettings != null)
                        {
                            DibuSettings.BelegStatusToSet = status;
                            DibuSettings.DocumentStatusToSet = status;
                            DibuSettings.Individual = true;
                        }
                    }
                    else
                    {
                        DibuSettings.Individual = true;
                    }
                }
                catch (Exception ex)
                {
                    var dibuEx = new Exception("Fehler beim Laden der User-Settings", ex);
                    Tracer.Error("Torderel.PeldeRel.PlugIn.Dibu", dibuEx);
                    throw dibuEx;
                }

            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes only when IsDirty is set, under the same settings key that ReadSettings reads.
        /// The flag is cleared only after a successful write, so a failed save stays dirty; the
        /// failure is wrapped and rethrown.
        /// </summary>
        public void WriteSettings()
        {
            using (Tracer.TraceMethod(Tracer.IMPORTANTINFORMATION, "Torderel.PeldeRel.PlugIn.Dibu", this, null))
            {
                try
                {
                    if (DibuSettings.IsDirty)
                    {
                        SettingsManager.WriteSettings("Torderel.PeldeRel.PlugIn.Dibu.Settings", DibuSettings, "Dibu30.Settings");
                        DibuSettings.IsDirty = false;
                    }
                }
                catch (Exception e)
                {
                    var dibuEx = new Exception("Fehler beim Speichern der User-Settings", e);
                    Tracer.Error("Torderel.PeldeRel.PlugIn.Dibu", dibuEx);
                    throw dibuEx;
                }
            }
        }
        #endregion
    }
}
