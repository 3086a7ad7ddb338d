/*
 * The stored form of an audit record of a change to an archive document (DATAQUALITYINFO): each
 * mapped property is stored in the column its mark names; the old and new values of the document's
 * fields are stored as XML (a Value element with its Name per field) in OLDVALUES and NEWVALUES.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IDataQualityInfo))]
    public sealed class DataQualityInfo : DmsBaseDto, IDataQualityInfo
    {
        public DataQualityInfo() : base("DATAQUALITYINFO")
        {
        }

        [DmsDataModelMapping("CHANGEKEY")]
        public string ChangeKey { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("STATE")]
        public int State { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("MESSAGE")]
        public string Message { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MODIFYUSERID")]
        public int ModifyUserId { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("MODIFYDATE")]
        public DateTime ModifyDate { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("DDCNAME")]
        public string DdcName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PLUGINID")]
        public int PlugInId { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("XXSYSID")]
        public int XxSysId { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// These dictionaries hold the field values; OldValues and NewValues below are computed
        /// from them and written into them, so each dictionary is never replaced, only refilled.
        /// </summary>
        public IDictionary<string, string> OldValuesDictionary { get; } = new Dictionary<string, string>();

        public IDictionary<string, string> NewValuesDictionary { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Assigning the XML refills the dictionary without calling Set, so it does not mark the
        /// record modified.
        /// </summary>
        [DmsDataModelMapping("OLDVALUES")]
        public string OldValues { get => ToXml(OldValuesDictionary); set => FromXml(value, OldValuesDictionary); }

        [DmsDataModelMapping("NEWVALUES")]
        public string NewValues { get => ToXml(NewValuesDictionary); set => FromXml(value, NewValuesDictionary); }

        private static string ToXml(IDictionary<string, string> values)
        {
            // An empty dictionary yields null; otherwise each pair becomes a Value element, with a
            // null value written as empty text. For {A: "1", B: null} the result is <Values><Value
            // Name="A">1</Value><Value Name="B"></Value></Values> on a single line.
            return values.Count == 0 ? null : new XElement("Values", values.Select(v => new XElement("Value", new XAttribute("Name", v.Key), v.Value ?? string.Empty))).ToString(SaveOptions.DisableFormatting);
        }

        private static void FromXml(string xml, IDictionary<string, string> values)
        {
            // Clearing first means null or empty XML leaves the dictionary empty, and XML that
            // fails to parse throws after the old entries are already gone.
            values.Clear();
            // Only Value children of the root are read; a repeated Name keeps its last value, and
            // a value written from null comes back as an empty string.
            if (!String.IsNullOrEmpty(xml))
                foreach (var value in XElement.Parse(xml).Elements("Value"))
                    values[(string)value.Attribute("Name")] = value.Value;
        }
    }
}
