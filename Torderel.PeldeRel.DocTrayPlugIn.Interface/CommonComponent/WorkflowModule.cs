/*
 * The trace codes of the common workflow of the document tray plug-in's index masks (showing the
 * index data, changing the document).
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent
{
    public static class WorkflowModule
    {
        private const int Component = 1;
        private const int Module = 1;

        public static readonly OPCode ShowIndex = Create(1);
        public static readonly OPCode SelectDocument = Create(2);
        public static readonly OPCode HandlePreviousDocument = Create(3);
        public static readonly OPCode HandleNewDocument = Create(4);
        public static readonly OPCode HandleZUGFeRD = Create(5);

        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PlugIn, (int)OPDomain.DMS, Component, Module, code);
        }
    }
}
