/*
 * Contract for a store of OiDocument instances looked up by string key. RemoveOiDocument takes an
 * optional fallback key and disposes by default, because withDispose defaults to true.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public interface IOiDocumentsManager {
        void AddOiDocument(OiDocument oiDocument);
        void AddOrUpdateOiDocument(OiDocument oiDocument);
        void AddOrUpdateOiDocumentWithKey(string documentKey, OiDocument oiDocument);
        void RemoveOiDocument(OiDocument oiDocument, string fallbackKey = null, bool withDispose = true);
        OiDocument GetOiDocument(string documentKey);
        OiDocument CloneOiDocument(string documentKey);
    }
}
