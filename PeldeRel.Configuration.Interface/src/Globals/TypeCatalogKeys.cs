/*
 * Lists the string keys by which views are looked up, one key per screen or dialog. Each value is
 * the PeldeRel.Configuration.Presentation namespace plus a view name. The keys are const, so
 * their text is compiled into callers. Values must stay unique, since one key finds one view type.
 * Every value ends in its own constant name except BoVerschlagwortungskniggeNewEditView.
 */
namespace PeldeRel.Configuration.Globals
{
    public static class TypeCatalogKeys
    {
        /// <summary>
        /// Type of the main view of DMS Configuration.
        /// </summary>
        public const string MainView = "PeldeRel.Configuration.Presentation.MainView";

        /// <summary>
        /// Ablagestruktur has a main view, a delete view and one new/edit view for each level
        /// (Bereich, Ordner and Register). These match the per-level keys in StateKeys.
        /// </summary>
        public const string AblagestrukturView = "PeldeRel.Configuration.Presentation.AblagestrukturView";

        public const string AblagestrukturDeleteView = "PeldeRel.Configuration.Presentation.AblagestrukturDeleteView";

        public const string AblagestrukturNewEditBereichView = "PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichView";

        public const string AblagestrukturNewEditOrdnerView = "PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerView";

        public const string AblagestrukturNewEditRegisterView = "PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterView";

        /// <summary>
        /// Verschlagwortungsknigge has separate views for the list, new/edit, the Bo variant of
        /// new/edit, settings, the check and check editing.
        /// </summary>
        public const string VerschlagwortungskniggeView = "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeView";

        public const string VerschlagwortungskniggeNewEditView = "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditView";

        /// <summary>
        /// The value writes BO in capitals while the constant name writes Bo. A case-sensitive
        /// comparison treats the two as different, so callers must use the value exactly as written
        /// here.
        /// </summary>
        public const string BoVerschlagwortungskniggeNewEditView = "PeldeRel.Configuration.Presentation.BOVerschlagwortungskniggeNewEditView";

        public const string VerschlagwortungskniggeEinstellungenView = "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeEinstellungenView";

        public const string VerschlagwortungskniggeCheckView = "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckView";

        public const string VerschlagwortungskniggeCheckEditView = "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditView";

        public const string PfbView = "PeldeRel.Configuration.Presentation.PfbView";

        public const string NoteProgramChangeView = "PeldeRel.Configuration.Presentation.NoteProgramChangeView";

        /// <summary>
        /// Stempelverwaltung pairs its main view with a single new/edit view, just as StateKeys has
        /// a single StempelEditData key for this area.
        /// </summary>
        public const string StempelverwaltungView = "PeldeRel.Configuration.Presentation.StempelverwaltungView";

        public const string StempelverwaltungNewEditView = "PeldeRel.Configuration.Presentation.StempelverwaltungNewEditView";

        public const string MakroeinstellungenView = "PeldeRel.Configuration.Presentation.MakroeinstellungenView";

        public const string AblageSuchmaskenView = "PeldeRel.Configuration.Presentation.AblageSuchmaskenView";

        public const string DokumenteKopierenView = "PeldeRel.Configuration.Presentation.DokumenteKopierenView";

        public const string VorgangsmappeView = "PeldeRel.Configuration.Presentation.VorgangsmappeView";

        public const string SzenariokonfigurationView = "PeldeRel.Configuration.Presentation.SzenariokonfigurationView";

        public const string LizenzschluesselView = "PeldeRel.Configuration.Presentation.LizenzschluesselView";

        /// <summary>
        /// Dokumentstatus and Belegstatus each have six views: main, NewEntry, Rename, Delete,
        /// FilterUpdate and ChangesFail. They are named like the state-key groups of the same
        /// areas.
        /// </summary>
        public const string DokumentstatusView = "PeldeRel.Configuration.Presentation.DokumentstatusView";

        public const string DokumentstatusNewEntryView = "PeldeRel.Configuration.Presentation.DokumentstatusNewEntryView";

        public const string DokumentstatusRenameView = "PeldeRel.Configuration.Presentation.DokumentstatusRenameView";

        public const string DokumentstatusDeleteView = "PeldeRel.Configuration.Presentation.DokumentstatusDeleteView";

        public const string DokumentstatusFilterUpdateView = "PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdateView";

        public const string DokumentstatusChangesFailView = "PeldeRel.Configuration.Presentation.DokumentstatusChangesFailView";

        // TypeCatalog for Belegstatus
        public const string BelegstatusView = "PeldeRel.Configuration.Presentation.BelegstatusView";
        public const string BelegstatusNewEntryView = "PeldeRel.Configuration.Presentation.BelegstatusNewEntryView";
        public const string BelegstatusRenameView = "PeldeRel.Configuration.Presentation.BelegstatusRenameView";
        public const string BelegstatusDeleteView = "PeldeRel.Configuration.Presentation.BelegstatusDeleteView";
        public const string BelegstatusChangesFailView = "PeldeRel.Configuration.Presentation.BelegstatusChangesFailView";
        public const string BelegstatusFilterUpdateView = "PeldeRel.Configuration.Presentation.BelegstatusFilterUpdateView";

        /// <summary>
        /// ArbeitsplatzIntegration, Desktopbenachrichtigung, DapAusgecheckteDokumente and
        /// DruckerScanner each have exactly one view key.
        /// </summary>
        public const string ArbeitsplatzIntegrationView = "PeldeRel.Configuration.Presentation.ArbeitsplatzIntegrationView";

        public const string DesktopbenachrichtigungView = "PeldeRel.Configuration.Presentation.DesktopbenachrichtigungView";

        public const string DapAusgecheckteDokumenteView = "PeldeRel.Configuration.Presentation.DapAusgecheckteDokumenteView";

        public const string DruckerScannerView = "PeldeRel.Configuration.Presentation.DruckerScannerView";
        
        public const string DmsExportView = "PeldeRel.Configuration.Presentation.DmsExportView";
        /// <summary>
        /// Office integration has a standard view and a NotSupported view. It also has one tab view
        /// each for Add, Archive, Insert and Query, matching the profile lists in StateKeys, plus a
        /// separate Outlook archive tab.
        /// </summary>
        public const string OfficeIntegrationStandardView = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardView";
        public const string OfficeIntegrationNotSupportedView = "PeldeRel.Configuration.Presentation.OfficeIntegrationNotSupportedView";
        public const string OfficeIntegrationStandardAddTabView = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardAddTabView";
        public const string OfficeIntegrationStandardArchiveTabView = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardArchiveTabView";
        public const string OfficeIntegrationStandardInsertTabView = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardInsertTabView";
        public const string OfficeIntegrationStandardQueryTabView = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardQueryTabView";
        /// <summary>
        /// NewProfile matches the OfficeIntegrationNewProfileName state key, and FieldAssignment
        /// matches the field-mapping keys. Access has a key of its own.
        /// </summary>
        public const string OfficeIntegrationStandardNewProfileView = "PeldeRel.Configuration.Presentation.OfficeIntegrationStandardNewProfileView";
        public const string OfficeIntegrationFieldAssignmentView = "PeldeRel.Configuration.Presentation.OfficeIntegrationFieldAssignmentView";
        public const string OfficeIntegrationOutlookArchiveTabView = "PeldeRel.Configuration.Presentation.OfficeIntegrationOutlookArchiveTabView";
        public const string OfficeIntegrationAccessView = "PeldeRel.Configuration.Presentation.OfficeIntegrationAccessView";
    }
}
