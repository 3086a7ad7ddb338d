/*
 * Central data access contract for the configuration tool. Document statuses and voucher statuses
 * each get their own method for reading, adding, renaming, deleting, deactivating, reordering and
 * saving flag changes, so every status operation exists once per kind. Subject descriptions come
 * in two shapes, IBetreff and IBoBetreff, each with separate add, update and delete methods.
 * Further members cover stamps, users, groups, property values, the install scenario and lookup
 * lists for drop-downs.
 */
namespace PeldeRel.Configuration.Interface.Services
{
  using System;
  using System.Collections.Generic;

  using PeldeRel.Configuration.Interface.Business;

  public interface IDmsDataManger
  {
    /// <summary>
    /// These two methods return fresh objects for the two description shapes, and those shapes are
    /// the types that AddBeschreibung and AddBoBeschreibung accept.
    /// </summary>
    IBetreff CreateNewBetreff();

    IBoBetreff CreateNewBoBetreff();

    /// <summary>
    /// Gets the Dokumentstatus
    /// </summary>
    /// <returns>A list of Dokumentstatus.</returns>
    IList<IStatus> GetDokumentstatusData();

    /// <summary>
    /// This overload adds a flag named after the StatusNichteditierbar property of IStatus; the
    /// parameterless form offers no such choice.
    /// </summary>
    IList<IStatus> GetDokumentstatusData(bool withNichtEditierbar);
    
    /// <summary>
    /// Voucher statuses are returned as IStatus too, so the same grid and drop-down attributes
    /// apply to both kinds.
    /// </summary>
    IList<IStatus> GetBelegstatusData();

    /// <summary>
    /// Voucher counterpart of the flagged GetDokumentstatusData overload.
    /// </summary>
    IList<IStatus> GetBelegstatusData(bool withNichtEditierbar);

    /// <summary>
    /// Gets the Dokumentstatuses for the enhanced DokumentStatusCombobox.
    /// </summary>
    /// <returns>An IDictionary object.</returns>
    IDictionary<int, string> GetDokuStatusDataForCombo();

    /// <summary>
    /// Creates the new dokumentstatus.
    /// </summary>
    void AddNewDokumentstatus(IStatus dokumentstatus);
    
    /// <summary>
    /// Creates the new belegstatus.
    /// </summary>
    void AddNewBelegstatus(IStatus belegstatus);
    
    /// <summary>
    /// Sets the dokumentstatus.
    /// </summary>
    void SetDokumentstatus(IList<IStatus> list);

    /// <summary>
    /// Sets the belegstatus.
    /// </summary>
    void SetBelegstatus(IList<IStatus> list);

    /// <summary>
    /// Sets Belegstatus for UMarktRp.
    /// </summary>
    void SetBelegstatusForUMarktRp();

    /// <summary>
    /// Sets Dokumentstatus for UMarktRp.
    /// </summary>
    void SetDokumentstatusForUMarktRp();
    
    /// <summary>
    /// Renames the dokumentstatus.
    /// </summary>
    void RenameDokumentstatus(IStatus status);
    
    /// <summary>
    /// Renames the belegstatus.
    /// </summary>    
    void RenameBelegstatus(IStatus status);

    /// <summary>
    /// Deletes the dokumentstatus.
    /// </summary>
    void DeleteDokumentstatus(IStatus status);
    
    /// <summary>
    /// Deletes the belegstatus.
    /// </summary>
    void DeleteBelegstatus(IStatus status);
    
    /// <summary>
    /// Exist the dokumentstatus.
    /// </summary>
    bool ExistDokumentstatus(IStatus status);
    
    /// <summary>
    /// Exist the belegstatus.
    /// </summary>
    bool ExistBelegstatus(IStatus status);

    /// <summary>
    /// Deactivates the dokumentstatus, (only in bo is a soft delete)
    /// </summary>
    void DeactivateDokumentstatus(IStatus status);
    
    /// <summary>
    /// Deactivates the belegstatus, (only in bo is a soft delete)
    /// </summary>
    void DeactivateBelegstatus(IStatus status);

    /// <summary>
    /// Gets all filter of the savedsearches with dokumentstatus or belegstatus if status id isequal status id
    /// </summary>
    /// <returns>List of filters where search status is equal status id.</returns>
    IList<IFilter> GetFilterWhereStatusChange(string spalte, string wert);
    
    /// <summary>
    /// Gets all doku nr from table dokumente with status is equal status id
    /// </summary>
    /// <returns>List of the doku nr where status is equal status id</returns>
    IList<string> ExistDocumentsWithDokumentstatus(IStatus status);
    
    /// <summary>
    /// Gets all doku nr from table dokumente with status is equal status id
    /// </summary>
    /// <returns>List of the doku nr where status is equal status id</returns>
    IList<string> ExistDocumentsWithBelegStatus(IStatus status);
    
    /// <summary>
    /// Modifies Reihenfolge in dokuStatus
    /// </summary>
    void SaveReihenfolgeDokumentstatus(IStatus status);

    /// <summary>
    /// Modifies Reihenfolge in belegStatus
    /// </summary>
    void SaveReihenfolgeBelegstatus(IStatus status);

    /// <summary>
    /// Updates Dokumentstatus with KotextOrKoli Changes
    /// </summary>
    void SaveDokuStatusKontextOrKoliChanges(IStatus status);

    /// <summary>
    /// Updates Belegstatus with KotextOrKoli Changes
    /// </summary>
    void SaveBelegStatusKontextOrKoliChanges(IStatus status);

    /// <summary>
    /// Each description shape has its own list, edited through its own Add, Update and Delete
    /// methods.
    /// </summary>
    IList<IBetreff> GetBetreffList();

    IList<IBoBetreff> GetBoBetreffList();

    IList<Field> GetFieldsList();

    /// <summary>
    /// Gets the pe doku art collection.
    /// </summary>
    /// <returns>A list of pe doku art</returns>
    IList<IPeDokuArt> GetPeDokuArt();

    /// <summary>
    /// Gets the pa doku art collection.
    /// </summary>
    /// <returns>A list of pa doku art</returns>
    IList<IPaDokuArt> GetPaDokuArt();

    /// <summary>
    /// Gets the Absender/Empfaenger collection.
    /// </summary>
    /// <returns>A list of Absender/Empfaenger</returns>
    IList<IAbsenderEmpfaenger> GetAbsEmpf();

    /// <summary>
    /// Takes a whole description row as flat values. The ids are plain ints here, while IBoBetreff
    /// keeps them nullable, so a caller holding a null id must choose some int to pass.
    /// </summary>
    void ImportBeschreibungen(string betreffExt, string arpBereichBez, int arpBereichId, string arpOrdnerBez, int arpOrdnerId, string arpRegisterBez, int arpRegisterId,
      int peDokuartNr, string peDokuartBez, string peAbsenderBez, int paDokuartNr, string paDokuartBez, string paEmpfaengerBez, string paStatus, string peStatus, int sysindexstate,
      string wiBez, string formatregel, string handakteCheck, string sysrowid);

    /// <summary>
    /// Both description shapes are deleted by their row id string, not by object.
    /// </summary>
    bool DeleteBeschreibung(string sysrowid);

    bool DeleteBoBeschreibung(string sysrowid);

    /// <summary>
    /// Add and Update report success as a bool, whereas the status methods above return void.
    /// </summary>
    bool AddBeschreibung(IBetreff betreff);
    
    bool AddBoBeschreibung(IBoBetreff betreff);

    bool UpdateBeschreibung(IBetreff betreff);

    bool UpdateBoBeschreibung(IBoBetreff betreff);

    IList<string> GetFormatregeln();

    /// <summary>
    /// Takes only a description string, not a row.
    /// </summary>
    bool ExistBeschreibung(string beschreibung);

    /// <summary>
    /// One GetStempel overload returns a list filtered by a user id; the other returns a single
    /// stamp by GUID.
    /// </summary>
    List<IStempel> GetStempel(int filterByUserId);

    /// <summary>
    /// The scenario is read as an int but written as a string through SetInstallSzenario.
    /// </summary>
    int GetInstallSzenario();

    bool SetInstallSzenario(string value);

    bool SetSysTorderelScheme(string value);

    List<IDmsUser> GetDmsUsers(bool withExtraEntriesAllAndKanzleiweit = false);

    /// <summary>
    /// Property values are read and written as strings keyed by property name.
    /// </summary>
    string GetEigenschaftenValue(string eigenschaft);

    void SetEigenschaftenValue(string eigenschaft, string value);

    /// <summary>
    /// Stamp add, edit and delete return void, so, unlike the description methods, they cannot
    /// signal failure through a false result.
    /// </summary>
    void AddStempel(IStempel stempel);

    void EditStempel(IStempel stempel);

    void DeleteStempel(IStempel stempel);

    IStempel GetStempel(Guid guidStempel);

    void ClearStempelTables();

    List<IBetreff> RunCheckVerschlagwortungsknigge();

    IList<IBoPrioritaet> GetBoPrioritaet();

    IList<IBoMandant> GetBoMandant();

    /// <summary>
    /// These three calls return drop-down rows whose display texts match the PrioBez, MandantBez
    /// and DokuStatusBez columns of IBoBetreff.
    /// </summary>
    IList<IBoDokumentstatus> GetBoDokumentstatus();

    /// <summary>
    /// Searches whether KOPS Bo is saved in the database or not.
    /// </summary>
    /// <returns>True if Bo data is in database (in every case except: Single User Id, no data found), otherwise false.</returns>
    bool IsBo();

    /// <summary>
    /// Prüft ob UMarkt mit RP installiert ist.
    /// </summary>
    /// <returns>true => UMarkt mit RP installiert.</returns>
    bool IsUMarktWithRp();

    /// <summary>
    /// Reads the premade list of groups in Kops User db-table
    /// </summary>
    List<IDmsGroup> GetDmsGroupList();
    }
}
