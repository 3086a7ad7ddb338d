/*
 * Prepares the audit records of the recycle-bin actions. The record of a document is new and
 * stamped now, in the document context as its DdcName, with the document's XXSYSID; its old values
 * are the document's fields with their values, its new values name the document (UNIQUE_DOK_ID and
 * XHDOC), to which the callers add the modifying user. The protocol text of a data access error
 * joins its message, the archive's text of its last error and its additional data, where given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.Interfaces.DocumentActions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Business.DocumentActions
{
    [Service(typeof(IDmsProtocolEntryCreatorService))]
    public sealed class DmsProtocolEntryCreatorService : IDmsProtocolEntryCreatorService
    {
        public IDataQualityInfo PrepareProtocolEntryForDocuments(IDmsDocument document, string documentContext)
        {
            if (document == null)
                throw new ArgumentNullException("document", "NO document given!");
            IDataQualityInfo entry = DmsServiceProvider.GetDto<IDataQualityInfo>();
            entry.ModifyDate = DateTime.Now;
            entry.DdcName = documentContext;
            entry.XxSysId = document.XxSysId;
            foreach (DmsDocumentProperty property in document.Properties)
                entry.OldValuesDictionary[property.Name] = property.StringValue ?? string.Empty;
            foreach (KeyValuePair<string, string> key in new[] { Pair("UNIQUE_DOK_ID", document.UniqueDocId), Pair("XHDOC", document.XhDoc) })
            {
                entry.OldValuesDictionary[key.Key] = key.Value;
                entry.NewValuesDictionary[key.Key] = key.Value;
            }
            return entry;
        }

        public string CreateProtocolMessageByException(DmsDataAccessException exception)
        {
            if (exception == null)
                return null;
            IEnumerable<string> parts = new[] { exception.Message, exception.LastErrorText, exception.AdditionalData };
            return string.Join(" - ", parts.Where(part => !string.IsNullOrEmpty(part)).Distinct());
        }

        private static KeyValuePair<string, string> Pair(string name, string value)
        {
            return new KeyValuePair<string, string>(name, value ?? string.Empty);
        }
    }
}
