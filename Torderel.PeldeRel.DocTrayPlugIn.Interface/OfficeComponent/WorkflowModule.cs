/*
 * The trace codes of the index data of the document tray plug-in's masks (new index data, the
 * analyser's data).
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent
{
    public static class WorkflowModule
    {
        private const int Component = 2;
        private const int Module = 1;

        public static readonly OPCode CreateNewIndexData = Create(1);
        public static readonly OPCode DeserializeAnalyserData = Create(2);

        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PlugIn, (int)OPDomain.DMS, Component, Module, code);
        }
    }
}
