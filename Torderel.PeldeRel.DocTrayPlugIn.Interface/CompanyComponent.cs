/*
 * The trace codes of the company mask's workflows (show the mask, file a document, new, stored and
 * restored index data).
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface
{
    public static class CompanyComponent
    {
        public static class WorkflowModule
        {
            private const int Component = 3;
            private const int Module = 1;

            public static readonly OPCode ShowCompanyMask = Create(1);
            public static readonly OPCode ArchiveDocument = Create(2);
            public static readonly OPCode CreateNewIndexData = Create(3);
            public static readonly OPCode StoreIndexData = Create(4);
            public static readonly OPCode RestoreIndexData = Create(5);

            private static OPCode Create(int code)
            {
                return new OPCode(OPDomain.PlugIn, (int)OPDomain.DMS, Component, Module, code);
            }
        }
    }
}
