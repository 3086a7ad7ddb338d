/*
 * The document analyser's (PEA) results of a tray document as the index masks read them.
 */
using System.Collections.Generic;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IPeaManager
    {
        IList<string> GetGeometryInformationByKey(AnalyserData analyserData, string key, string value);

        IList<string> GetGeometryInformationByKey(ITrayDocument document, string key, AnalyserData analyserData, string value);

        bool HasAnalyserValue(string key, AnalyserData analyserData);

        string GetAnalyserValue(string key, AnalyserData analyserData);

        string GetAnalyserCustomParameter(string key, AnalyserData analyserData, string parameter);
    }
}
