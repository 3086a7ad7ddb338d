/*
 * Defines the names under which presenters of the configuration tool refer to shared values. These
 * include the selected Ablagestruktur, Verschlagwortungsknigge, Stempel or status row, the old and
 * new status and failure counts of a status change, and the profile and application chosen in
 * office integration. Each value is DependencyResolutionLocatorKey. followed by the field name,
 * with one exception in its casing. The Dokumentstatus and Belegstatus sets largely mirror each
 * other, but the Beleg change-failure count keys use Belege where the filter keys and the Dokument
 * keys use Documents, so names cannot be swapped from one set to the other by changing the stem
 * alone.
 */
namespace PeldeRel.Configuration.Globals
{
    /// <summary>
    /// Locator-Keys
    /// </summary>
    public static class LocatorKey
    {
        /// <summary>
        /// The value is spelled deckWorkspaceConfiguration, with a small d and a capital W, which
        /// differs from the field name. C# string equality is case-sensitive, so a key typed from
        /// the field name would not match. Use this constant wherever the key is needed.
        /// </summary>
        public const string DeckworkspaceConfiguration =
            "DependencyResolutionLocatorKey.deckWorkspaceConfiguration";

        #region AblagestrukturPresenter

        /// <summary>
        /// Die Ids der markierten Bereichszeile
        /// </summary>
        public const string AblagestrukturSelectedBereichId =
            "DependencyResolutionLocatorKey.AblagestrukturSelectedBereichId";

        /// <summary>
        /// Die Ids der markierten Bereichszeile
        /// </summary>
        public const string AblagestrukturSelectedBereichOrdner =
            "DependencyResolutionLocatorKey.AblagestrukturSelectedBereichOrdner";

        /// <summary>
        /// Die Id der markierten Ordnerzeile
        /// </summary>
        public const string AblagestrukturSelectedOrdnerId =
            "DependencyResolutionLocatorKey.AblagestrukturSelectedOrdnerId";

        /// <summary>
        /// Ordner, in welchem das markierte Register liegt
        /// </summary>
        public const string AblagestrukturSelectedOrdnerRegister =
            "DependencyResolutionLocatorKey.AblagestrukturSelectedOrdnerRegister";

        /// <summary>
        /// Id des markierten Registers
        /// </summary>
        public const string AblagestrukturSelectedRegisterId =
            "DependencyResolutionLocatorKey.AblagestrukturSelectedRegisterId";

        /// <summary>
        /// zu löschende Datenzeile enthält Options-interface-of-ArpEntry
        /// </summary>
        public const string AblagestrukturSelectedDeleteRow =
            "DependencyResolutionLocatorKey.AblagestrukturSelectedDeleteRow";

        #endregion AblagestrukturPresenter

        #region ContentWorkItem

        /// <summary>
        /// This is the only key in the ContentWorkItem region. Its value ends in Key, as do the
        /// OfficeIntegrationSectionKey and OfficeIntegrationApplicationLocatorKey values, while
        /// most keys in the class end without it.
        /// </summary>
        public const string SettingsSmartPartKey =
            "DependencyResolutionLocatorKey.SettingsSmartPartKey";

        #endregion ContentWorkItem

        #region VerschlagwortungskniggePresenter

        /// <summary>
        /// markierte datenzeile
        /// </summary>
        public const string VerschlagwortungskniggeBeschreibungSelectedRows =
            "DependencyResolutionLocatorKey.VerschlagwortungskniggeBeschreibungSelectedRows";

        #endregion VerschlagwortungskniggePresenter

        #region Dokumentstatus/Bleegstatus DependencyResolutionLocatorKeys

        /// <summary>
        /// markierte datenzeile
        /// </summary>
        public const string DokumentstatusSelectedRow =
            "DependencyResolutionLocatorKey.DokumentstatusSelectedRow";
        /// <summary>
        /// alter Status
        /// </summary>
        public const string DokumentstatusFilterUpdateOldStatus =
            "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateOldStatus";
        /// <summary>
        /// neuer Status
        /// </summary>
        public const string DokumentstatusFilterUpdateNewStatus =
            "DependencyResolutionLocatorKey.DokumentstatusFilterUpdateNewStatus";
        /// <summary>
        /// IsProcessStatus zum löschen
        /// </summary>
        public const string DokumentstatusIsDeleteProcessStatus =
            "DependencyResolutionLocatorKey.DokumentstatusIsDeleteProcessStatus";
        /// <summary>
        /// IsProcessStatus zum löschen
        /// </summary>
        public const string DokumentstatusFailedIsDeleteProcessStatus =
            "DependencyResolutionLocatorKey.DokumentstatusFailedIsDeleteProcessStatus";
        /// <summary>
        /// IsFailedProcessStatus
        /// </summary>
        public const string DokumentstatusFailedIsFailedProcess =
            "DependencyResolutionLocatorKey.DokumentstatusFailedIsFailedProcess";
        /// <summary>
        /// Alter Status
        /// </summary>
        public const string DokumentstatusChangesFailOldStatus =
            "DependencyResolutionLocatorKey.DokumentstatusChangesFailOldStatus";
        /// <summary>
        /// Neuer Status
        /// </summary>
        public const string DokumentstatusChangesFailNewStatus =
            "DependencyResolutionLocatorKey.DokumentstatusChangesFailNewStatus";
        /// <summary>
        /// Anzahl der fehlgeschlagenen Vorgänge
        /// </summary>
        public const string DokumentstatusChangesFailCountOfFailedDocuments =
            "DependencyResolutionLocatorKey.DokumentstatusChangesFailCountOfFailedDocuments";
        /// <summary>
        /// Anzahl der fehlgeschlagenen Vorgänge
        /// </summary>
        public const string DokumentstatusFilterFailCountOfFailedDocuments =
            "DependencyResolutionLocatorKey.DokumentstatusFilterFailCountOfFailedDocuments";
        /// <summary>
        /// Fehlerliste
        /// </summary>
        public const string DokumentstatusChangesFailErrorList =
            "DependencyResolutionLocatorKey.DokumentstatusChangesFailErrorList";
        /// <summary>
        /// Anzahl der insgesamt zu ändernden Dokumente
        /// </summary>
        public const string DokumentstatusChangesFailCountOfDocumentsKey =
            "DependencyResolutionLocatorKey.DokumentstatusChangesFailCountOfDocumentsKey";
        /// <summary>
        /// Anzahl der insgesamt zu ändernden Dokumente
        /// </summary>
        public const string DokumentstatusFilterFailCountOfDocumentsKey =
            "DependencyResolutionLocatorKey.DokumentstatusFilterFailCountOfDocumentsKey";

        /// <summary>
        /// markierte datenzeile
        /// </summary>
        public const string BelegstatusSelectedRow =
            "DependencyResolutionLocatorKey.BelegstatusSelectedRow";
        /// <summary>
        /// alter Status
        /// </summary>
        public const string BelegstatusFilterUpdateOldStatus =
            "DependencyResolutionLocatorKey.BelegstatusFilterUpdateOldStatus";
        /// <summary>
        /// neuer Status
        /// </summary>
        public const string BelegstatusFilterUpdateNewStatus =
            "DependencyResolutionLocatorKey.BelegstatusFilterUpdateNewStatus";
        /// <summary>
        /// Alter Status
        /// </summary>
        public const string BelegstatusChangesFailOldStatus =
            "DependencyResolutionLocatorKey.BelegstatusChangesFailOldStatus";
        /// <summary>
        /// Neuer Status
        /// </summary>
        public const string BelegstatusChangesFailNewStatus =
            "DependencyResolutionLocatorKey.BelegstatusChangesFailNewStatus";
        /// <summary>
        /// Anzahl der fehlgeschlagenen Vorgänge
        /// </summary>
        public const string BelegstatusChangesFailCountOfFailedBelege =
            "DependencyResolutionLocatorKey.BelegstatusChangesFailCountOfFailedBelege";
        /// <summary>
        /// Fehlerliste
        /// </summary>
        public const string BelegstatusChangesFailErrorList =
            "DependencyResolutionLocatorKey.BelegstatusChangesFailErrorList";
        /// <summary>
        /// Anzahl der insgesamt zu ändernden Belege
        /// </summary>
        public const string BelegstatusChangesFailCountOfBelegeKey =
            "DependencyResolutionLocatorKey.BelegstatusChangesFailCountOfBelegeKey";
        /// <summary>
        /// IsProcessStatus zum löschen
        /// </summary>
        public const string BelegstatusIsDeleteProcessStatus =
            "DependencyResolutionLocatorKey.BelegstatusIsDeleteProcessStatus";
        /// <summary>
        /// IsFailedProcessStatus
        /// </summary>
        public const string BelegstatusFailedIsFailedProcess =
            "DependencyResolutionLocatorKey.BelegstatusFailedIsFailedProcess";
        /// <summary>
        /// IsProcessStatus zum löschen
        /// </summary>
        public const string BelegstatusFailedIsDeleteProcessStatus =
            "DependencyResolutionLocatorKey.BelegstatusFailedIsDeleteProcessStatus";
        /// <summary>
        /// Anzahl der fehlgeschlagenen Vorgänge
        /// </summary>
        public const string BelegstatusFilterFailCountOfFailedDocuments =
            "DependencyResolutionLocatorKey.BelegstatusFilterFailCountOfFailedDocuments";
        /// <summary>
        /// Anzahl der insgesamt zu ändernden Belege
        /// </summary>
        public const string BelegstatusFilterFailCountOfDocumentsKey =
            "DependencyResolutionLocatorKey.BelegstatusFilterFailCountOfDocumentsKey";

        #endregion Dokumentstatus DependencyResolutionLocatorKeys

        #region StempelverwaltungPresenter

        /// <summary>
        /// Die markierte KST-/Benutzer-Datenzeile
        /// </summary>
        public const string StempelSelectedEntry =
            "DependencyResolutionLocatorKey.StempelSelectedEntry";

        #endregion StempelverwaltungPresenter

        #region OfficeIntegrationPresenter

        /// <summary>
        /// Workitem-Name fur SmartPart --> Confing-ActionController 
        /// </summary>
        public const string OfficeIntegrationSectionKey =
            "DependencyResolutionLocatorKey.OfficeIntegrationSectionKey";

        /// <summary>
        /// neues Profil wird als kopie des gewählten Profils angelegt
        /// </summary>
        public const string OfficeIntegrationCopyOfOiProfile =
            "DependencyResolutionLocatorKey.OfficeIntegrationCopyOfOiProfile";

        /// <summary>
        /// Im Register "Feldzuordnung" muss Anwendung bekannt sein,
        /// um Feldzuordnungen für die gewählte Anwendung zu Laden.
        /// </summary>
        public const string OfficeIntegrationApplicationLocatorKey =
            "DependencyResolutionLocatorKey.OfficeIntegrationApplicationLocatorKey";

        /// <summary>
        /// Feldzuordnungen werden für ein Profil und eine Anwendung geladen.
        /// </summary>
        public const string OfficeIntegrationFieldMappingProfile =
            "DependencyResolutionLocatorKey.OfficeIntegrationFieldMappingProfile";

        /// <summary>
        /// Feldzuordnungen werden für ein Profil und eine Anwendung geladen.
        /// </summary>
        public const string OfficeIntegrationFieldMappingApplication =
            "DependencyResolutionLocatorKey.OfficeIntegrationFieldMappingApplication";

        /// <summary>
        /// Zugriffsberechtigungen werden für ein Profil geladen.
        /// </summary>
        public const string OfficeIntegrationAccessProfile =
            "DependencyResolutionLocatorKey.OfficeIntegrationAccessProfile";

        #endregion OfficeIntegrationPresenter
    }
}
