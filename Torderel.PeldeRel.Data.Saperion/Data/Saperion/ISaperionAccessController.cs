/*
 * The program's access to the archive: the login of the workplace user, the archive client's INI
 * settings, the documents of the archive tables (I_ARCHIV, I_BELEG, I_KAMMER) found by their
 * unique document id (UNIQUE_DOK_ID), with their index values and files, and the reference values
 * (clients, filing structure) that archiving writes into the index. Initialize prepares the access
 * before the login; a login made on another thread (the document tray's) reports its outcome.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Data.Saperion
{
    public interface ISaperionAccessController
    {
        bool IsUserLogged { get; }

        /// <summary>Prepares the access to the archive before the login.</summary>
        void Initialize();

        void SetLogInSucceeded();

        void SetLogInFailed();

        /// <summary>Logs the workplace user in to the archive; IsUserLogged tells whether it worked.</summary>
        void UserLogin();

        string ReadString(string section, string key, string defaultValue);

        void WriteString(string section, string key, string value, SaperionWriteStringTarget target);

        /// <summary>The long name of the logged-in user.</summary>
        string GetCurrentUserLangname();

        bool IsArchivContainDocument(string table, string uniqueDocumentId);

        /// <summary>The receipt data of a document: TorderelInfo, Bemerkung and Notiz.</summary>
        IDictionary<string, string> GetDibuIndexData(string table, string uniqueDocumentId);

        /// <summary>
        /// The files of a document, copied out of the archive into a folder of the temp folder
        /// (fileName: the first file's name, path: that folder) when copy is set, else where the
        /// archive keeps them.
        /// </summary>
        IList<string> GetDocumentPath(string uniqueDocumentId, string table, ref string fileName, ref string path, bool copy);

        /// <summary>Archives the files as a new document of the table with the index values.</summary>
        bool AddNewDocument(string table, string documentName, List<string> files, IDictionary<string, string> indexValues, string acl = null, bool automaticallyCheckIntoDefaultFolder = false);

        /// <summary>Replaces the files and sets the index values of the document, as a new revision.</summary>
        void UpdateDiBuDocument(string uniqueDocumentId, List<string> files, IDictionary<string, string> indexValues, string table);

        /// <summary>Sets the document's status (BELEG_STATUS in I_BELEG, else DOKU_STATUS).</summary>
        void SetDibuDocState(string uniqueDocumentId, string state, string table);

        /// <summary>The index mask for receipts of the table: the INI key Mask_DiBu_&lt;table&gt;, else MASK_&lt;table&gt;.</summary>
        string GetDiBuIndexMask(string table);

        /// <summary>MANDANT_ID, MANDANT_NR and MANDANT_BEZ of the client; empty when there is none.</summary>
        IDictionary<string, string> GetNMandantValuesByMandantNr(string clientNumber);

        string GetARPBereichNameById(string id);

        string GetARPOrdnerNameById(string id);

        string GetARPRegisterNameById(string id);
    }
}
