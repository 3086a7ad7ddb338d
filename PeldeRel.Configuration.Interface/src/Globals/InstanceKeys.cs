/*
 * Defines the string keys that name the work items of the configuration tool, one for each
 * settings area or dialog step, as compile-time constants. Nearly every value is the prefix
 * PeldeRel.Configuration.Workflow. followed by the field name. The Dokumentstatus and
 * Belegstatus groups each have a main key and five step keys, and the office-integration keys add
 * Standard, StandardNewProfile, FieldAssignment and NotSupported entries beside the main one.
 * Values must stay unique, and callers only see a changed value after they are rebuilt.
 */
namespace PeldeRel.Configuration.Globals
{
    /// <summary>
    /// Instance-Keys
    /// </summary>
    public static class InstanceKeys

    {
        #region Workitems


        /// <summary>
        /// This value has no Workflow segment, so it cannot be produced by putting the prefix
        /// before the name. Refer to it only through this constant.
        /// </summary>
        public const string ContentWorkItem = "PeldeRel.Configuration.ContentWorkItem";

        public const string AblagestrukturWorkItem =
            "PeldeRel.Configuration.Workflow.AblagestrukturWorkItem";

        public const string AblagestrukturNewEditBereichWorkItem =
            "PeldeRel.Configuration.Workflow.AblagestrukturNewEditBereichWorkItem";

        public const string AblagestrukturNewEditOrdnerWorkItem =
            "PeldeRel.Configuration.Workflow.AblagestrukturNewEditOrdnerWorkItem";

        public const string AblagestrukturNewEditRegisterWorkItem =
            "PeldeRel.Configuration.Workflow.AblagestrukturNewEditRegisterWorkItem";

        public const string AblagestrukturDeleteWorkItem =
            "PeldeRel.Configuration.Workflow.AblagestrukturDeleteWorkItem";

        public const string PfbWorkItem =
            "PeldeRel.Configuration.Workflow.PfbWorkItem";

        /// <summary>
        /// No key in ActionKeys shares this stem. The same is true of LizenzschluesselWorkItem and
        /// DapAusgecheckteDokumenteWorkItem further down.
        /// </summary>
        public const string NoteProgramChangeWorkItem =
            "PeldeRel.Configuration.Workflow.NoteProgramChangeWorkItem";

        public const string StempelverwaltungWorkItem =
            "PeldeRel.Configuration.Workflow.StempelverwaltungWorkItem";

        public const string StempelverwaltungNewEditWorkItem =
            "PeldeRel.Configuration.Workflow.StempelverwaltungNewEditWorkItem";

        /// <summary>
        /// The singular Makroeinstellung here differs from the plural Makroeinstellungen in the
        /// ActionKeys tree entry.
        /// </summary>
        public const string MakroeinstellungWorkItem =
            "PeldeRel.Configuration.Workflow.MakroeinstellungWorkItem";

        public const string AblageSuchmaskenWorkItem =
            "PeldeRel.Configuration.Workflow.AblageSuchmaskenWorkItem";

        public const string DokumenteKopierenWorkItem =
            "PeldeRel.Configuration.Workflow.DokumenteKopierenWorkItem";

        /// <summary>
        /// The stem Indexuebergabe is shorter than Indexdatenuebergabe, which the ActionKeys tree
        /// entry uses.
        /// </summary>
        public const string IndexuebergabeWorkItem =
            "PeldeRel.Configuration.Workflow.IndexuebergabeWorkItem";

        public const string VorgangsmappeWorkItem =
            "PeldeRel.Configuration.Workflow.VorgangsmappeWorkItem";

        /// <summary>
        /// Szenarioeinstellungen here and Szenariokonfiguration in ActionKeys have different stems.
        /// </summary>
        public const string SzenarioeinstellungenWorkItem =
            "PeldeRel.Configuration.Workflow.SzenarioeinstellungenWorkItem";

        public const string OfficeIntegrationWorkItem =
            "PeldeRel.Configuration.Workflow.OfficeIntegrationWorkItem";

        public const string ArbeitsplatzIntegrationWorkItem =
            "PeldeRel.Configuration.Workflow.ArbeitsplatzIntegrationWorkItem";

        public const string DesktopbenachrichtigungWorkItem =
            "PeldeRel.Configuration.Workflow.DesktopbenachrichtigungWorkItem";

        public const string DapAusgecheckteDokumenteWorkItem =
            "PeldeRel.Configuration.Workflow.DapAusgecheckteDokumenteWorkItem";

        public const string DruckerScannerWorkItem =
            "PeldeRel.Configuration.Workflow.DruckerScannerWorkItem";

        public const string DmsExportWorkItem =
            "PeldeRel.Configuration.Workflow.DmsExportWorkItem";

        public const string VerschlagwortungskniggeWorkItem =
            "PeldeRel.Configuration.Workflow.VerschlagwortungskniggeWorkItem";

        public const string VerschlagwortungskniggeNewEditWorkItem =
            "PeldeRel.Configuration.Workflow.VerschlagwortungskniggeNewEditWorkItem";

        /// <summary>
        /// The value spells BO in capitals while the field is named Bo. A string built from the
        /// field name would therefore differ from the key under C# ordinal comparison.
        /// </summary>
        public const string BoVerschlagwortungskniggeNewEditWorkItem =
            "PeldeRel.Configuration.Workflow.BOVerschlagwortungskniggeNewEditWorkItem";

        public const string VerschlagwortungskniggeFelderWorkItem =
            "PeldeRel.Configuration.Workflow.VerschlagwortungskniggeFelderWorkItem";

        public const string VerschlagwortungskniggeCheckWorkItem =
            "PeldeRel.Configuration.Workflow.VerschlagwortungskniggeCheckWorkItem";

        public const string VerschlagwortungskniggeCheckEditWorkItem =
            "PeldeRel.Configuration.Workflow.VerschlagwortungskniggeCheckEditWorkItem";

        public const string LizenzschluesselWorkItem =
            "PeldeRel.Configuration.Workflow.LizenzschluesselWorkItem";

        /// <summary>
        /// The Dokumentstatus keys are the main key plus NewEntry, Rename, Delete, FilterUpdate and
        /// ChangesFail. The Belegstatus group below repeats them, with ChangesFail and FilterUpdate
        /// in the opposite order.
        /// </summary>
        public const string DokumentstatusWorkItem =
            "PeldeRel.Configuration.Workflow.DokumentstatusWorkItem";
        public const string DokumentstatusNewEntryWorkItem =
            "PeldeRel.Configuration.Workflow.DokumentstatusNewEntryWorkItem";
        public const string DokumentstatusRenameWorkItem =
            "PeldeRel.Configuration.Workflow.DokumentstatusRenameWorkItem";
        public const string DokumentstatusDeleteWorkItem =
            "PeldeRel.Configuration.Workflow.DokumentstatusDeleteWorkItem";
        public const string DokumentstatusFilterUpdateWorkItem =
            "PeldeRel.Configuration.Workflow.DokumentstatusFilterUpdateWorkItem";
        public const string DokumentstatusChangesFailWorkItem =
            "PeldeRel.Configuration.Workflow.DokumentstatusChangesFailWorkItem";

        public const string BelegstatusWorkItem =
            "PeldeRel.Configuration.Workflow.BelegstatusWorkItem";
        public const string BelegstatusNewEntryWorkItem =
            "PeldeRel.Configuration.Workflow.BelegstatusNewEntryWorkItem";
        public const string BelegstatusRenameWorkItem =
            "PeldeRel.Configuration.Workflow.BelegstatusRenameWorkItem";
        public const string BelegstatusDeleteWorkItem =
            "PeldeRel.Configuration.Workflow.BelegstatusDeleteWorkItem";
        public const string BelegstatusChangesFailWorkItem =
            "PeldeRel.Configuration.Workflow.BelegstatusChangesFailWorkItem";
        public const string BelegstatusFilterUpdateWorkItem =
            "PeldeRel.Configuration.Workflow.BelegstatusFilterUpdateWorkItem";

        /// <summary>
        /// These four keys sit beside OfficeIntegrationWorkItem and share its OfficeIntegration
        /// stem. Each ends in WorkItem like every other key in the class.
        /// </summary>
        public const string OfficeIntegrationStandardWorkItem =
            "PeldeRel.Configuration.Workflow.OfficeIntegrationStandardWorkItem";
        public const string OfficeIntegrationStandardNewProfileWorkItem =
            "PeldeRel.Configuration.Workflow.OfficeIntegrationStandardNewProfileWorkItem";
        public const string OfficeIntegrationFieldAssignmentWorkItem =
            "PeldeRel.Configuration.Workflow.OfficeIntegrationFieldAssignmentWorkItem";
        public const string OfficeIntegrationNotSupportedWorkItem =
            "PeldeRel.Configuration.Workflow.OfficeIntegrationNotSupportedWorkItem";

        #endregion Workitems
    }
}
