/*
 * Gives every user action in the configuration tool a string key, stored as compile-time constants
 * and grouped in regions by the screen part they belong to. Each value is a dotted prefix followed
 * by the constant's own name, which keeps the keys distinct and easy to read. Most dialog groups
 * follow one pattern: one key to open the dialog, one to save and one to close it. The
 * Dokumentstatus and Belegstatus groups mirror each other. Because the fields are const, their
 * text is compiled into every assembly that reads them, so a changed value only takes effect in
 * callers that are rebuilt.
 */
namespace PeldeRel.Configuration.Globals
{
    /// <summary>
    /// Action-Keys
    /// </summary>
    public static class ActionKeys
    {
        #region ConfigMainSmartPart

        /// <summary>
        /// This is the only key in the ConfigMainSmartPart region. Like the tree-list keys below,
        /// it carries the Presentation segment and ends in Action.
        /// </summary>
        public const string MainViewAction = "PeldeRel.Configuration.Presentation.MainViewAction";

        #endregion ConfigMainSmartPart

        #region ConfigMainView

        /// <summary>
        /// Unlike every other value in this class, this one has no Presentation segment. It
        /// therefore cannot be rebuilt from the shared prefix plus a name and must be referred to
        /// through this constant.
        /// </summary>
        public const string SaveSettings = "PeldeRel.Configuration.SaveSettings";
        #region TreeListEntries (Zweig ActionKey)

        /// <summary>
        /// This is the first of the tree-list branch keys, and each one ends in Action. Their stems
        /// do not always match the work-item keys in InstanceKeys, so code that links a branch to
        /// its work item must name both constants and cannot derive one from the other by text
        /// replacement.
        /// </summary>
        public const string AblagestrukturAction = "PeldeRel.Configuration.Presentation.AblagestrukturAction";

        public const string VerschlagwortungskniggeAction = "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeAction";

        /// <summary>
        /// Pfb is kept as written in both the name and the value. The work-item key with the same
        /// stem is PfbWorkItem.
        /// </summary>
        public const string PfbAction = "PeldeRel.Configuration.Presentation.PfbAction";

        public const string StempelverwaltungAction = "PeldeRel.Configuration.Presentation.StempelverwaltungAction";

        /// <summary>
        /// The plural Makroeinstellungen used here differs from the singular in
        /// MakroeinstellungWorkItem.
        /// </summary>
        public const string MakroeinstellungenAction = "PeldeRel.Configuration.Presentation.MakroeinstellungenAction";

        public const string AblageSuchmaskenAction = "PeldeRel.Configuration.Presentation.AblageSuchmaskenAction";

        public const string DokumenteKopierenAction = "PeldeRel.Configuration.Presentation.DokumenteKopierenAction";

        /// <summary>
        /// This key's stem is Indexdatenuebergabe, but the work-item key is named Indexuebergabe,
        /// so the two do not share a stem.
        /// </summary>
        public const string IndexdatenuebergabeAction = "PeldeRel.Configuration.Presentation.IndexdatenuebergabeAction";

        public const string VorgangsmappeAction = "PeldeRel.Configuration.Presentation.VorgangsmappeAction";

        /// <summary>
        /// No work-item key shares the stem Szenariokonfiguration. The nearest name in InstanceKeys
        /// is SzenarioeinstellungenWorkItem.
        /// </summary>
        public const string SzenariokonfigurationAction = "PeldeRel.Configuration.Presentation.SzenariokonfigurationAction";

        public const string ArbeitsplatzIntegrationAction = "PeldeRel.Configuration.Presentation.ArbeitsplatzIntegrationAction";

        public const string DesktopbenachrichtigungAction = "PeldeRel.Configuration.Presentation.DesktopbenachrichtigungAction";

        public const string DruckerScannerAction = "PeldeRel.Configuration.Presentation.DruckerScannerAction";

        /// <summary>
        /// This is the last tree-list key. A new branch key must use a value that appears nowhere
        /// else in the class, because two equal strings are the same key to any string comparison.
        /// </summary>
        public const string DmsExportAction = "PeldeRel.Configuration.Presentation.DmsExportAction";

        #endregion TreeListEntries (Zweig ActionKey)

        #endregion ConfigMainView

        #region AblageStrukturNewEditBereichSmartPart

        /// <summary>
        /// The Bereich group has three keys: this plain Action key, a SaveChangesAction key and a
        /// CloseAction key. The Ordner and Register groups below repeat the same three with their
        /// own stems.
        /// </summary>
        public const string AblagestrukturNewEditBereichAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichAction";

        /// <summary>
        /// The SaveChanges suffix used by the Bereich, Ordner and Register groups differs from the
        /// plain Save suffix used by the Verschlagwortungsknigge dialog keys.
        /// </summary>
        public const string AblagestrukturNewEditBereichSaveChangesAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichSaveChangesAction";

        /// <summary>
        /// Calls a MessageBox CloseConfirmAction 
        /// when User closes EditBereichView and some changes where made
        /// </summary>
        public const string AblagestrukturNewEditBereichCloseAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichCloseAction";

        #endregion AblageStrukturNewEditBereichSmartPart

        #region AblageStrukturNewEditOrdnerSmartPart

        public const string AblagestrukturNewEditOrdnerAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerAction";

        public const string AblagestrukturNewEditOrdnerSaveChangesAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerSaveChangesAction";

        /// <summary>
        /// Calls a MessageBox CloseConfirmAction 
        /// when User closes EditOrdnerView and some changes where made
        /// </summary>
        public const string AblagestrukturNewEditOrdnerCloseAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerCloseAction";

        #endregion AblageStrukturNewEditOrdnerSmartPart

        #region AblageStrukturNewEditRegisterSmartPart

        public const string AblagestrukturNewEditRegisterAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterAction";

        public const string AblagestrukturNewEditRegisterSaveChangesAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterSaveChangesAction";

        /// <summary>
        /// Calls a MessageBox CloseConfirmAction 
        /// when User closes EditRegisterView and some changes where made
        /// </summary>
        public const string AblagestrukturNewEditRegisterCloseAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterCloseAction";

        #endregion AblageStrukturNewEditRegisterSmartPart

        #region AblagestrukturEditEntrySmartPart

        /// <summary>
        /// This group has a single key and, unlike the NewEdit groups around it, no save or close
        /// key of its own.
        /// </summary>
        public const string AblagestrukturEditEntryAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturEditEntryAction";

        #endregion AblagestrukturEditEntrySmartPart

        #region AblagestrukturDeleteEntrySmartPart

        /// <summary>
        /// The save and close keys of this group drop the word Entry (DeleteSaveChangesAction,
        /// DeleteCloseAction), so they cannot be formed by adding a suffix to this key's name.
        /// </summary>
        public const string AblagestrukturDeleteEntryAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturDeleteEntryAction";

        public const string AblagestrukturDeleteSaveChangesAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturDeleteSaveChangesAction";

        /// <summary>
        /// Calls a MessageBox CloseConfirmAction 
        /// when User closes AblageStrukturDeleteEntryView and some changes where made
        /// </summary>
        public const string AblagestrukturDeleteCloseAction =
            "PeldeRel.Configuration.Presentation.AblagestrukturDeleteCloseAction";

        #endregion AblagestrukturDeleteEntrySmartPart

        #region VerschlagwortungskniggeNewEditEntrySmartPart

        /// <summary>
        /// The Verschlagwortungsknigge dialog keys end in Save and Close rather than SaveChanges.
        /// The keys for single rows of the list follow in the next region.
        /// </summary>
        public const string VerschlagwortungskniggeNewEditAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditAction";

        public const string VerschlagwortungskniggeNewEditSaveAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditSaveAction";

        /// <summary>
        /// Calls a MessageBox CloseConfirmAction 
        /// when User closes VerschlagwortungskniggeNewEditView and some changes where made
        /// </summary>
        public const string VerschlagwortungskniggeNewEditCloseAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeNewEditCloseAction";
        #endregion VerschlagwortungskniggeNewEditEntrySmartPart

        #region VerschlagwortungskniggeEntrySmartPart

        /// <summary>
        /// These are the row keys of the Verschlagwortungsknigge list: edit row, delete, copy and
        /// run check.
        /// </summary>
        public const string VerschlagwortungskniggeEditRowAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeEditRowAction";

        public const string VerschlagwortungskniggeDeleteAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeDeleteAction";

        public const string VerschlagwortungskniggeCopyAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCopyAction";

        /// <summary>
        /// This is the only key in its group without the Action suffix. Its value still equals its
        /// name after the prefix.
        /// </summary>
        public const string VerschlagwortungskniggeRunCheck =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeRunCheck";
        #endregion VerschlagwortungskniggeEntrySmartPart

        #region VerschlagwortungskniggeCheckEditSmartPart

        /// <summary>
        /// This region holds only a save key and a close key. The row keys for editing and deleting
        /// checks are in the VerschlagwortungskniggeCheckSmartPart region that follows.
        /// </summary>
        public const string VerschlagwortungskniggeCheckEditSaveAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditSaveAction";

        /// <summary>
        /// Calls a MessageBox CloseConfirmAction 
        /// when User closes VerschlagwortungskniggePruefungEditView and some changes where made
        /// </summary>
        public const string VerschlagwortungskniggeCheckEditCloseAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditCloseAction";
        #endregion VerschlagwortungskniggeCheckEditSmartPart

        #region VerschlagwortungskniggeCheckSmartPart

        public const string VerschlagwortungskniggeCheckEditRowAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditRowAction";

        public const string VerschlagwortungskniggeCheckDeleteAction =
            "PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckDeleteAction";

        #endregion VerschlagwortungskniggeCheckSmartPart

        #region StempelverwaltungSmartPart

        /// <summary>
        /// The Stempelverwaltung keys come in parallel sets for Kanzlei and Benutzer, each with
        /// New, Edit and Delete. The region also has a ReadNew key, a Delete key with neither
        /// qualifier and one SaveEntry key.
        /// </summary>
        public const string StempelverwaltungKanzleiNewAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiNewAction";

        public const string StempelverwaltungKanzleiEditAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiEditAction";

        public const string StempelverwaltungReadNewAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungReadNewAction";

        /// <summary>
        /// This Delete key has neither the Kanzlei nor the Benutzer qualifier. Its value is a
        /// different string from both qualified delete keys.
        /// </summary>
        public const string StempelverwaltungDeleteAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungDeleteAction";

        public const string StempelverwaltungKanzleiDeleteAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungKanzleiDeleteAction";

        public const string StempelverwaltungBenutzerNewAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungBenutzerNewAction";

        public const string StempelverwaltungBenutzerEditAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungBenutzerEditAction";

        public const string StempelverwaltungBenutzerDeleteAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungBenutzerDeleteAction";

        /// <summary>
        /// This is the region's only save key; there is no Kanzlei or Benutzer variant of it.
        /// </summary>
        public const string StempelverwaltungSaveEntryAction =
            "PeldeRel.Configuration.Presentation.StempelverwaltungSaveEntryAction";
        #endregion StempelverwaltungSmartPart

        #region Dokumentstatus/Belegstatus SmartPart

        /// <summary>
        /// The Dokumentstatus keys and the Belegstatus keys below mirror each other. Each has
        /// NewEntry, Rename and Delete keys, a save and close pair for each of those three, plus
        /// ChangesFailClose and FilterUpdateClose.
        /// </summary>
        public const string DokumentstatusNewEntryAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusNewEntryAction";
        public const string DokumentstatusRenameAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusRenameAction";
        public const string DokumentstatusDeleteAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusDeleteAction";


        /// <summary>
        /// This save and close pair belongs to the NewEntry step. The pairs for the Rename and
        /// Delete steps come later, after the Belegstatus NewEntry keys.
        /// </summary>
        public const string DokumentstatusNewEntrySaveAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusNewEntrySaveAction";
        public const string DokumentstatusNewEntryCloseAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusNewEntryCloseAction";




        /// <summary>
        /// The Belegstatus counterparts of the three Dokumentstatus keys above have the same
        /// suffixes, so the two sets differ only in the stem.
        /// </summary>
        public const string BelegstatusNewEntryAction =
            "PeldeRel.Configuration.Presentation.BelegstatusNewEntryAction";
        public const string BelegstatusRenameAction =
            "PeldeRel.Configuration.Presentation.BelegstatusRenameAction";
        public const string BelegstatusDeleteAction =
            "PeldeRel.Configuration.Presentation.BelegstatusDeleteAction";


        public const string BelegstatusNewEntrySaveAction =
            "PeldeRel.Configuration.Presentation.BelegstatusNewEntrySaveAction";
        public const string BelegstatusNewEntryCloseAction =
            "PeldeRel.Configuration.Presentation.BelegstatusNewEntryCloseAction";


        /// <summary>
        /// These are the save and close pairs for the Dokumentstatus Rename and Delete steps,
        /// following the same Save and Close suffix rule as the NewEntry pair.
        /// </summary>
        public const string DokumentstatusRenameEntrySaveAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusRenameEntrySaveAction";
        public const string DokumentstatusRenameEntryCloseAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusRenameEntryCloseAction";

        public const string DokumentstatusDeleteEntrySaveAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusDeleteEntrySaveAction";
        public const string DokumentstatusDeleteEntryCloseAction =
            "PeldeRel.Configuration.Presentation.DokumentstatusDeleteEntryCloseAction";
        /// <summary>
        /// FilterUpdatePrint exists only for Dokumentstatus. The Belegstatus group has
        /// FilterUpdateClose but no print key.
        /// </summary>
        public const string DokumentstatusFilterUpdatePrint =
            "PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdatePrint";
        public const string DokumentstatusFilterUpdateClose =
            "PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdateClose";
        public const string DokumentstatusChangesFailClose =
            "PeldeRel.Configuration.Presentation.DokumentstatusChangesFailClose";


        public const string BelegstatusRenameEntrySaveAction =
            "PeldeRel.Configuration.Presentation.BelegstatusRenameEntrySaveAction";
        public const string BelegstatusRenameEntryCloseAction =
            "PeldeRel.Configuration.Presentation.BelegstatusRenameEntryCloseAction";

        public const string BelegstatusDeleteEntrySaveAction =
            "PeldeRel.Configuration.Presentation.BelegstatusDeleteEntrySaveAction";
        public const string BelegstatusDeleteEntryCloseAction =
            "PeldeRel.Configuration.Presentation.BelegstatusDeleteEntryCloseAction";

        /// <summary>
        /// Belegstatus declares ChangesFailClose before FilterUpdateClose, the reverse of the
        /// Dokumentstatus order. The order of declaration has no effect on const values.
        /// </summary>
        public const string BelegstatusChangesFailClose =
            "PeldeRel.Configuration.Presentation.BelegstatusChangesFailClose";
        public const string BelegstatusFilterUpdateClose =
            "PeldeRel.Configuration.Presentation.BelegstatusFilterUpdateClose";


        /// <summary>
        /// The refresh keys have no Action suffix. There is one for each list: RefreshDokumente and
        /// RefreshBelege.
        /// </summary>
        public const string RefreshDokumente =
            "PeldeRel.Configuration.Presentation.RefreshDokumente";
        public const string RefreshBelege =
            "PeldeRel.Configuration.Presentation.RefreshBelege";
        #endregion Dokumentstatus/Belegstatus SmartPart

        #region OfficeIntegrationSmartPart

        /// <summary>
        /// The new-profile dialog has a save key and a close key. The five keys after them end in
        /// Add, Archive, ArchiveMail, Insert and Query, and the same five suffixes return in the
        /// DeleteProfile group.
        /// </summary>
        public const string OfficeIntegrationNewProfileSaveAction =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileSaveAction";
        public const string OfficeIntegrationNewProfileCloseAction =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileCloseAction";
        public const string OfficeIntegrationNewProfileAdd =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileAdd";
        public const string OfficeIntegrationNewProfileArchive =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileArchive";
        public const string OfficeIntegrationNewProfileArchiveMail =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileArchiveMail";
        public const string OfficeIntegrationNewProfileInsert =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileInsert";
        public const string OfficeIntegrationNewProfileQuery =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationNewProfileQuery";


        /// <summary>
        /// These delete keys cover the same five suffixes as the NewProfile keys above, in the same
        /// order.
        /// </summary>
        public const string OfficeIntegrationDeleteProfileAdd =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileAdd";
        public const string OfficeIntegrationDeleteProfileArchive =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileArchive";
        public const string OfficeIntegrationDeleteProfileArchiveMail =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileArchiveMail";
        public const string OfficeIntegrationDeleteProfileInsert =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileInsert";
        public const string OfficeIntegrationDeleteProfileQuery =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteProfileQuery";


        /// <summary>
        /// Copy keys exist only for Archive and ArchiveMail, not for Add, Insert or Query.
        /// </summary>
        public const string OfficeIntegrationCopyProfileArchive =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationCopyProfileArchive";
        public const string OfficeIntegrationCopyProfileArchiveMail =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationCopyProfileArchiveMail";


        /// <summary>
        /// The UserAccess keys cover Archive, Add, Insert and Query but not ArchiveMail.
        /// ResetStandard stands on its own after them.
        /// </summary>
        public const string OfficeIntegrationArchiveUserAccess =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationArchiveUserAccess";
        public const string OfficeIntegrationAddUserAccess =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationAddUserAccess";
        public const string OfficeIntegrationInsertUserAccess =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationInsertUserAccess";
        public const string OfficeIntegrationQueryUserAccess =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationQueryUserAccess";
        public const string OfficeIntegrationResetStandard =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationResetStandard";


        /// <summary>
        /// The FieldMapping keys are Open, Cancel, Save and Delete. The Access group that follows
        /// has only Save and Cancel.
        /// </summary>
        public const string OfficeIntegrationOpenFieldMapping =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationOpenFieldMapping";
        public const string OfficeIntegrationCancelFieldMapping =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationCancelFieldMapping";
        public const string OfficeIntegrationSaveFieldMapping =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationSaveFieldMapping";
        public const string OfficeIntegrationDeleteFieldMapping =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteFieldMapping";


        public const string OfficeIntegrationSaveAccess =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationSaveAccess";
        public const string OfficeIntegrationCancelAccess =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationCancelAccess";


        /// <summary>
        /// This is the only attachment key, and it exists for ArchiveMail alone.
        /// </summary>
        public const string OfficeIntegrationDeleteAttachmentArchiveMail =
            "PeldeRel.Configuration.Presentation.OfficeIntegrationDeleteAttachmentArchiveMail";
        #endregion OfficeIntegrationSmartPart
    }
}
