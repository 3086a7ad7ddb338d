/*
 * Holds one revision's number, comment and index data.
 */
namespace PeldeRel.MobileClient.Business.BusinesObjects.Alle_Archive
{
    using PeldeRel.MobileClient.Interface.Objects;
    using System;
    using System.Collections.Generic;

    public class RevisionObject: IRevisionObject
    {
        public int? RevisionNr { get; set; }
        public string RevisionComment { get; set; }
        /// <summary>
        /// Keys match case-insensitively under the invariant culture, so "Name" and "NAME" hit one
        /// entry; assigning another dictionary drops this behaviour.
        /// </summary>
        public Dictionary<string, string> IndexData { get; set; } = new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
    }
}
