/*
 * Holds the string keys under which shared state objects are stored, grouped by area:
 * Ablagestruktur, Verschlagwortungsknigge, Dokumentstatus, Belegstatus, Stempelverwaltung and
 * Office-Integration. Each key is a const, so its text is compiled into every caller, and a
 * changed value only takes effect once those callers are rebuilt. Two parts of the program reach
 * the same object only when they use the same key, so the values must stay unique; no two values
 * here are equal. The areas are written in two formats. Ablagestruktur and Verschlagwortungsknigge
 * keys carry the area as its own segment, while the later areas put the name directly after
 * PeldeRel.Configuration.
 */
namespace PeldeRel.Configuration.Globals
{
    /// <summary>
    /// Contains keys for static state object keys.
    /// </summary>
    public static class StateKeys
    {
        // Settings for Ablagestruktur 
        public const string AblagestrukturData = "PeldeRel.Configuration.Ablagestruktur.Data";
        
        /// <summary>
        /// Bereich, Ordner and Register each have an item key and a matching Zugriffsliste key, so
        /// an item and its list are stored in separate slots. Only Ordner and Register also have a
        /// BereichCollection key; Bereich has none.
        /// </summary>
        public const string AblagestrukturBereich = "PeldeRel.Configuration.Ablagestruktur.Bereich";
        
        public const string AblagestrukturBereichZugriffsliste = "PeldeRel.Configuration.Ablagestruktur.BereichZugriffsliste";
        
        public const string AblagestrukturOrdner = "PeldeRel.Configuration.Ablagestruktur.Ordner";

        public const string AblagestrukturOrdnerZugriffsliste = "PeldeRel.Configuration.Ablagestruktur.OrdnerZugriffsliste";
        
        /// <summary>
        /// OrdnerBereichCollection and RegisterBereichCollection are separate keys, so the Ordner
        /// level and the Register level can each hold a different collection at the same time.
        /// </summary>
        public const string AblagestrukturOrdnerBereichCollection = "PeldeRel.Configuration.Ablagestruktur.OrdnerBereichCollection";

        public const string AblagestrukturRegister = "PeldeRel.Configuration.Ablagestruktur.Register";
        
        public const string AblagestrukturRegisterZugriffsliste = "PeldeRel.Configuration.Ablagestruktur.RegisterZugriffsliste";

        public const string AblagestrukturRegisterBereichCollection = "PeldeRel.Configuration.Ablagestruktur.RegisterBereichCollection";
        
        /// <summary>
        /// This value repeats Ablagestruktur in its last segment, as the Delete keys below do,
        /// unlike the Data, Bereich, Ordner and Register keys above. Lookups must use the full text
        /// exactly as written.
        /// </summary>
        public const string AblagestrukturSelectedRow = "PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow";

        /// <summary>
        /// Delete keys are split by level (Bereich, Ordner and Register) and by side item (the
        /// BereichColletion, the list entries and moving documents to another structure). Each is a
        /// separate slot.
        /// </summary>
        public const string AblagestrukturDeleteBereich = "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereich";
        
        public const string AblagestrukturDeleteOrdner = "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteOrdner";
        
        public const string AblagestrukturDeleteRegister = "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteRegister";
        
        /// <summary>
        /// Both the name and the value read Colletion, as BeschreibungBereichColletion does below.
        /// A caller must use that spelling, because any other spelling addresses a different slot.
        /// </summary>
        public const string AblagestrukturDeleteBereichColletion = "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereichColletion";
        
        public const string AblagestrukturDeleteListEntries = "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteListEntries";
        
        public const string AblagestrukturDeleteMoveDocsToOtherStruct = "PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteMoveDocsToOtherStruct";


        // Settings for Verschlagwortungsknigge
        public const string BeschreibungData = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungData";
        
        /// <summary>
        /// The Bo keys form a second set beside the plain Beschreibung keys. That set is the main
        /// data plus the DmsUsers, Prioritaet, Mandant and DokuStatus data, each under its own key.
        /// </summary>
        public const string BoBeschreibungData = "PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungData";
        
        public const string BoBeschreibungDmsUsersData = "PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDmsUsersData";

        public const string BoBeschreibungPrioritaetData = "PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungPrioritaetData";
        
        public const string BoBeschreibungMandantData = "PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungMandantData";
        
        public const string BoBeschreibungDokuStatusData = "PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDokuStatusData";
        
        /// <summary>
        /// BeschreibungFelder and the Pe, Pa, Absender and Empfaenger keys below each name one
        /// separate data set in the Verschlagwortungsknigge area.
        /// </summary>
        public const string BeschreibungFelder = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder";
        
        public const string BeschreibungBereichColletion = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion";
        
        public const string BeschreibungPeDokuArtData = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPeDokuArtData";
        
        public const string BeschreibungPaDokuArtData = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPaDokuArtData";
        
        public const string BeschreibungAbsenderData = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungAbsenderData";
        
        public const string BeschreibungEmpfaengerData = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungEmpfaengerData";
        
        /// <summary>
        /// The selected row and the new/edit data use different keys, so the current selection and
        /// an entry being edited can be held at the same time.
        /// </summary>
        public const string BeschreibungSelectedRow = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow";

        public const string BeschreibungNewEditData = "PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData";
        
        /// <summary>
        /// Beschreibungen is a different key from BeschreibungData, and
        /// ResultRunCheckVerschlagwortungsknigge below is a third, separate slot.
        /// </summary>
        public const string Beschreibungen = "PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen";
        
        public const string ResultRunCheckVerschlagwortungsknigge = "PeldeRel.Configuration.Verschlagwortungsknigge.ResultRunCheckVerschlagwortungsknigge";

        // Settings for Dokumentstatus
        public const string SettingsCollection = "PeldeRel.Configuration.SettingsCollection";
        /// <summary>
        /// The Dokumentstatus keys fall into two kinds. The basic editing slots are data, selected
        /// row, new entry, rename, delete selection and where deleted documents move. There are
        /// also two failure groups, FilterUpdate and ChangesFail, each with an old status, a new
        /// status and document counts.
        /// </summary>
        public const string DokumentstatusData = "PeldeRel.Configuration.DokumentstatusData";
        public const string DokumentstatusSelectedRow = "PeldeRel.Configuration.DokumentstatusSelectedRow";
        public const string DokumentstatusNewEntryData = "PeldeRel.Configuration.DokumentstatusNewEntryData";
        public const string DokumentstatusRenameEntryData = "PeldeRel.Configuration.DokumentstatusRenameEntryData";
        public const string DokumentstatusDeleteSelectedData = "PeldeRel.Configuration.DokumentstatusDeleteSelectedData";
        public const string DokumentstatusDeleteDocsMoveTo = "PeldeRel.Configuration.DokumentstatusDeleteDocsMoveTo";
        /// <summary>
        /// FilterUpdate and ChangesFail each keep their own OldStatus and NewStatus keys, so a
        /// filter update and a failed change can hold different status pairs at once.
        /// </summary>
        public const string DokumentstatusFilterUpdateData = "PeldeRel.Configuration.DokumentstatusFilterUpdateData";
        public const string DokumentstatusFilterUpdateOldStatus = "PeldeRel.Configuration.DokumentstatusFilterUpdateOldStatus";
        public const string DokumentstatusFilterUpdateNewStatus = "PeldeRel.Configuration.DokumentstatusFilterUpdateNewStatus";
        /// <summary>
        /// There are two delete-process flags, one for the Filter group and one for the Failed
        /// group, and FailedIsFailedProcess is a third flag. Each flag is read only through its own
        /// key.
        /// </summary>
        public const string DokumentstatusFilterIsDeleteProcess = "PeldeRel.Configuration.DokumentstatusFilterIsDeleteProcess";
        public const string DokumentstatusFailedIsDeleteProcess = "PeldeRel.Configuration.DokumentstatusFailedIsDeleteProcess";
        public const string DokumentstatusFailedIsFailedProcess = "PeldeRel.Configuration.DokumentstatusFailedIsFailedProcess";
        public const string DokumentstatusChangesFailFilterData = "PeldeRel.Configuration.DokumentstatusChangesFailFilterData";
        public const string DokumentstatusChangesFailOldStatus = "PeldeRel.Configuration.DokumentstatusChangesFailOldStatus";
        public const string DokumentstatusChangesFailNewStatus = "PeldeRel.Configuration.DokumentstatusChangesFailNewStatus";
        /// <summary>
        /// Counts come in pairs for each group: all documents and failed documents. That makes four
        /// count keys in total, and ChangesFailErrorList holds the error list apart from them.
        /// </summary>
        public const string DokumentstatusChangesFailCountOfFailedDocuments = "PeldeRel.Configuration.DokumentstatusChangesFailCountOfFailedDocuments";
        public const string DokumentstatusFilterFailCountOfFailedDocuments = "PeldeRel.Configuration.DokumentstatusFilterFailCountOfFailedDocuments";
        public const string DokumentstatusChangesFailErrorList = "PeldeRel.Configuration.DokumentstatusChangesFailErrorList";
        public const string DokumentstatusChangesFailCountOfDocuments = "PeldeRel.Configuration.DokumentstatusChangesFailCountOfDocuments";
        public const string DokumentstatusFilterFailCountOfDocuments = "PeldeRel.Configuration.DokumentstatusFilterFailCountOfDocuments";

        // Settings for Belegstatus
        public const string BelegstatusData = "PeldeRel.Configuration.BelegstatusData";
        /// <summary>
        /// The Belegstatus keys mirror the twenty Dokumentstatus keys one for one, in a different
        /// order. The only naming difference is ChangesFailCountOfFailedBelege, which says Belege
        /// where its partner says Documents.
        /// </summary>
        public const string BelegstatusSelectedRow = "PeldeRel.Configuration.BelegstatusSelectedRow";
        public const string BelegstatusNewEntryData = "PeldeRel.Configuration.BelegstatusNewEntryData";
        public const string BelegstatusRenameEntryData = "PeldeRel.Configuration.BelegstatusRenameEntryData";
        public const string BelegstatusDeleteSelectedData = "PeldeRel.Configuration.BelegstatusDeleteSelectedData";
        public const string BelegstatusDeleteDocsMoveTo = "PeldeRel.Configuration.BelegstatusDeleteDocsMoveTo";
        public const string BelegstatusChangesFailFilterData = "PeldeRel.Configuration.BelegstatusChangesFailFilterData";
        public const string BelegstatusChangesFailOldStatus = "PeldeRel.Configuration.BelegstatusChangesFailOldStatus";
        public const string BelegstatusChangesFailNewStatus = "PeldeRel.Configuration.BelegstatusChangesFailNewStatus";
        public const string BelegstatusChangesFailCountOfFailedBelege = "PeldeRel.Configuration.BelegstatusChangesFailCountOfFailedBelege";
        public const string BelegstatusChangesFailErrorList = "PeldeRel.Configuration.BelegstatusChangesFailErrorList";
        public const string BelegstatusChangesFailCountOfDocuments = "PeldeRel.Configuration.BelegstatusChangesFailCountOfDocuments";
        public const string BelegstatusFilterUpdateData = "PeldeRel.Configuration.BelegstatusFilterUpdateData";
        public const string BelegstatusFilterUpdateOldStatus = "PeldeRel.Configuration.BelegstatusFilterUpdateOldStatus";
        public const string BelegstatusFilterUpdateNewStatus = "PeldeRel.Configuration.BelegstatusFilterUpdateNewStatus";
        public const string BelegstatusFailedIsFailedProcess = "PeldeRel.Configuration.BelegstatusFailedIsFailedProcess";
        public const string BelegstatusFilterIsDeleteProcess = "PeldeRel.Configuration.BelegstatusFilterIsDeleteProcess";
        public const string BelegstatusFailedIsDeleteProcess = "PeldeRel.Configuration.BelegstatusFailedIsDeleteProcess";
        public const string BelegstatusFilterFailCountOfDocuments = "PeldeRel.Configuration.BelegstatusFilterFailCountOfDocuments";
        public const string BelegstatusFilterFailCountOfFailedDocuments = "PeldeRel.Configuration.BelegstatusFilterFailCountOfFailedDocuments";

        // Settings for Stempelverwaltung
        public const string StempelKanzleiListEntries = "PeldeRel.Configuration.StempelKanzleiListEntries";
        /// <summary>
        /// Kanzlei and Benutzer entries use separate list keys. A single StempelSelectedEntry key
        /// and a single StempelEditData key serve both lists, and StempelFilteredTo is held apart
        /// from all three.
        /// </summary>
        public const string StempelBenutzerListEntries = "PeldeRel.Configuration.StempelBenutzerListEntries";
        public const string StempelSelectedEntry = "PeldeRel.Configuration.StempelSelectedEntry";
        public const string StempelEditData = "PeldeRel.Configuration.StempelEditData";
        public const string StempelFilteredTo = "PeldeRel.Configuration.StempelFilteredTo";

        // Settings for Office-Integration
        public const string OfficeIntegrationProfileArchiveList = "PeldeRel.Configuration.OfficeIntegrationProfileArchiveList";
        /// <summary>
        /// Each profile kind (Archive, ArchiveMail, Add, Insert and Query) has a list key here and
        /// a matching SelectedItem key below. The prefixes differ: lists use OfficeIntegration and
        /// selections use Oi.
        /// </summary>
        public const string OfficeIntegrationProfileArchiveMailList = "PeldeRel.Configuration.OfficeIntegrationProfileArchiveMailList";
        public const string OfficeIntegrationProfileAddList = "PeldeRel.Configuration.OfficeIntegrationProfileAddList";
        public const string OfficeIntegrationProfileInsertList = "PeldeRel.Configuration.OfficeIntegrationProfileInsertList";
        public const string OfficeIntegrationProfileQueryList = "PeldeRel.Configuration.OfficeIntegrationProfileQueryList";

        public const string OiProfileArchiveSelectedItem = "PeldeRel.Configuration.OiProfileArchiveSelectedItem";
        public const string OiProfileArchiveMailSelectedItem = "PeldeRel.Configuration.OiProfileArchiveMailSelectedItem";
        public const string OiProfileInsertSelectedItem = "PeldeRel.Configuration.OiProfileInsertSelectedItem";
        public const string OiProfileAddSelectedItem = "PeldeRel.Configuration.OiProfileAddSelectedItem";
        public const string OiProfileQuerySelectedItem = "PeldeRel.Configuration.OiProfileQuerySelectedItem";
        /// <summary>
        /// OiApplicationSelected is one key for the chosen application, separate from the per-kind
        /// profile selections above it.
        /// </summary>
        public const string OiApplicationSelected = "PeldeRel.Configuration.OiApplicationSelected";

        public const string OfficeIntegrationNewProfileName = "PeldeRel.Configuration.OfficeIntegrationNewProfileName";

        /// <summary>
        /// Field mappings are held under two keys: the whole set under
        /// OfficeIntegrationFieldMappings, and those for the selected application under
        /// SelectedOiApplicationFieldMappings.
        /// </summary>
        public const string OfficeIntegrationFieldMappings = "PeldeRel.Configuration.OfficeIntegrationFieldMappings";
        public const string SelectedOiApplicationFieldMappings = "PeldeRel.Configuration.SelectedOiApplicationFieldMappings";

        /// <summary>
        /// Added, removed and reset profiles each have their own key, so one change of each kind
        /// can be held at the same time without overwriting the others.
        /// </summary>
        public const string OiProfileAdded = "PeldeRel.Configuration.OiProfileAdded";
        public const string OiProfileRemove = "PeldeRel.Configuration.OiProfileRemove";
        public const string OiProfileReset = "PeldeRel.Configuration.OiProfileReset";

        /// <summary>
        /// OiArchiveMasks and OiRecordQMasks keep two mask collections apart under separate keys.
        /// </summary>
        public const string OiArchiveMasks="PeldeRel.Configuration.OiArchiveMasks";
        public const string OiRecordQMasks = "PeldeRel.Configuration.OiRecordQMasks";

        public const string OutlookSendMode = "PeldeRel.Configuration.OutlookSendMode";
        /// <summary>
        /// InvalidProfileList is the only key without the Configuration segment. A search by the
        /// PeldeRel.Configuration prefix does not match it, so callers need its full value.
        /// </summary>
        public const string InvalidProfileList = "PeldeRel.InvalidProfileList";
    }
}
