/*
 * A document that a check found: its table (DDCName), sys id, handle, unique id and number, the
 * plug-in that found it, the keys of its issues and its validation (the incorrect and proposed
 * data). Each result has a Guid of its own.
 */
using System;
using System.Collections.Generic;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public class DQToolDocumentResult
    {
        public Guid Guid { get; } = Guid.NewGuid();

        public int XXSysId { get; set; }

        public string XHDoc { get; set; }

        public string DDCName { get; set; }

        public string UniqueDocId { get; set; }

        public int DocumentNumber { get; set; }

        public int PlugInId { get; set; }

        public bool IsCleansed { get; set; }

        public IList<string> IssueKeys { get; } = new List<string>();

        public DQToolValidationItem Validation { get; set; }

        public static DQToolDocumentResult CreateNewDocumentResult(int xxSysId, string xhDoc, string ddcName, string uniqueDocId, bool isCleansed,
            DQToolValidationItem validation, int plugInId, string issueKey, int documentNumber = 0)
        {
            var result = new DQToolDocumentResult
            {
                XXSysId = xxSysId,
                XHDoc = xhDoc,
                DDCName = ddcName,
                UniqueDocId = uniqueDocId,
                IsCleansed = isCleansed,
                Validation = validation,
                PlugInId = plugInId,
                DocumentNumber = documentNumber
            };
            result.IssueKeys.Add(issueKey);
            return result;
        }
    }
}
