/*
 * The document analyser's (PEA) results as the index masks read them (see IPeaManager), from the
 * AnalyserData the tray hands in with a document: per index key its values (the first is the one
 * recognised), its custom parameters, and where a value stands on the document, as the areas the
 * tray's viewer highlights ("key|page|left|top|width|height|value|High|0").
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IPeaManager))]
    public sealed class PeaManager : IPeaManager
    {
        /// <summary>
        /// The areas of the key's value (of the recognised one when value is null); none when the
        /// analyser found no such value.
        /// </summary>
        public IList<string> GetGeometryInformationByKey(AnalyserData analyserData, string key, string value)
        {
            AnalyserDataItem item = Item(key, analyserData);
            if (item == null || item.Alternative == null)
                return new List<string>();
            return (value == null ? item.Alternative.Take(1) : item.Alternative.Where(alternative => alternative.value == value))
                       .SelectMany(alternative => (alternative.Geometry ?? new List<AnalyserDataGeometry>())
                           .Select(area => string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4}|{5}|{6}|High|0", key, area.page, area.left, area.top, area.width, area.height, alternative.value)))
                       .ToList();
        }

        /// <summary>The areas on the document: the tray hands a document (a container's first) the analyser data of its own pages.</summary>
        public IList<string> GetGeometryInformationByKey(ITrayDocument document, string key, AnalyserData analyserData, string value)
        {
            return GetGeometryInformationByKey(analyserData, key, value);
        }

        public bool HasAnalyserValue(string key, AnalyserData analyserData)
        {
            return !string.IsNullOrEmpty(GetAnalyserValue(key, analyserData));
        }

        /// <summary>The value the analyser recognised for the key, or null.</summary>
        public string GetAnalyserValue(string key, AnalyserData analyserData)
        {
            AnalyserDataItem item = Item(key, analyserData);
            return item?.Alternative?.FirstOrDefault()?.value;
        }

        public string GetAnalyserCustomParameter(string key, AnalyserData analyserData, string parameter)
        {
            AnalyserDataItem item = Item(key, analyserData);
            return item?.Parameter?.FirstOrDefault(candidate => candidate.name == parameter)?.value;
        }

        private static AnalyserDataItem Item(string key, AnalyserData analyserData)
        {
            return analyserData?.Item?.FirstOrDefault(item => item.key == key);
        }
    }
}
