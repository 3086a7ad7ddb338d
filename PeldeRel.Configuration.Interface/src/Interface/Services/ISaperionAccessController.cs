/*
 * Contract for the settings store and the running user's session. The ReadString and WriteString
 * overloads widen step by step from section and key to an ini type and then a user id, while
 * DeleteString and DeleteSection remove entries by ini type. Other members check group membership,
 * change filing values and statuses on single documents, and read forms, masks, ddc lists and
 * field lists.
 */
namespace PeldeRel.Configuration.Interface.Services
{
  using System.Collections.Generic;

  using PeldeRel.Configuration.Interface.Business;
  using PeldeRel.Configuration.Interface.Business.ARP;

  public interface ISaperionAccessController
  {
    bool Initialize();

    string ReadString(string section, string key, string defaultValue);

    string ReadString(string section, string key, string defaultValue, int iniType);

    string ReadString(string section, string key, string defaultValue, int iniType, int userId);
    
    /// <summary>
    /// The write overloads mirror the reads, taking the value to store instead of a default and
    /// returning a success bool.
    /// </summary>
    bool WriteString(string section, string key, string value, int iniType, int userId);

    bool WriteString(string section, string key, string value, int iniType);

    bool WriteString(string section, string key, string value);

    bool UserLogin();

    bool IsCurrentUserMemberOfGroups();

    string GetCurrentUser();

    /// <summary>
    /// Takes one document number with the target area, folder and register, and returns a success
    /// flag.
    /// </summary>
    bool ChangeArpValuesForDocument(string docNr, IArpBereich bereich, IArpOrdner ordner, IArpRegister register, bool editMode);

    /// <summary>
    /// Failure details come back through the out parameter as IReturnFailChanges rather than as a
    /// return value, so the caller has to inspect error after each call.
    /// </summary>
    void ChangeDokuStatusForDocument(string dokuStatus, string dokuNr, out IReturnFailChanges error);

    void ChangeDokuStatusForBeleg(string belegStatus, string dokuNr, out IReturnFailChanges error);

    IList<string> GetFormsIArchiv();

    IList<string> GetFormsIBeleg();

    bool IsDdcField(string fieldName, string ddcName);

    /// <summary>Liest die UxId unter dem angegebenen Context</summary>
    /// <param name="context">Der Kontext, unter welchem die UxId gespeichert ist</param>
    /// <returns>Die gespeicherte UxId</returns>
    int GetUxId(string context);

    /// <summary>Speichert die UxId unter dem angegebenen Context</summary>
    /// <param name="context">Der Kontext, in welchem die UxId gespeichert werden soll</param>
    /// <param name="newId">Die neue UxId</param>
    /// <returns>Die vorher gespeicherte UxId</returns>
    int SetUxId(string context, int newId);

    /// <summary>
    /// Deleting needs an ini type but no user id, unlike the widest read and write overloads.
    /// </summary>
    bool DeleteString(string section, string key, int iniType);

    /// <summary>
    /// These three checks each name a single group, beside IsCurrentUserMemberOfGroups, which takes
    /// no group at all.
    /// </summary>
    bool IsCurrentUserMemberOfAdminGroup();

    bool IsCurrentUserMemberOfKanzleileitungGroup();

    bool IsCurrentUserMemberOfRechtsanwaltGroup();

    bool DeleteSection(string section, int iniType);

    /// <summary>
    /// write stamps saved in the database to the torderel ost ini and the saperion ini
    /// </summary>
    void WriteStampsFromDbToInis();

    int GetCurrentUserId();

    string[] GetMaskNames(string ddc);

    IEnumerable<string> GetDdcList();

    /// <summary>
    /// Backup a table to the defined path
    /// </summary>
    /// <param name="tableName">table name</param>
    /// <param name="backUpPath">backUpPath</param>
    /// <returns>true if backup was successful, false otherwise.</returns>
    bool BackUpTable(string tableName, string backUpPath);

    /// <summary>
    /// Returns a list of all db fields in a ddc
    /// </summary>
    /// <param name="dbName">name of the ddc whose fields should be returned</param>
    /// <returns>A list containing all fields of the specified ddc</returns>
    IEnumerable<string> GetDdcFields(string dbName);
  }
}
