/*
 * The trace codes of the index data of the document tray plug-in's masks (new, stored, restored index data, the
 * analyser's data, the lists, archiving).
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent
{
    /// <summary>
    /// The codes differ only in the last number, 1 to 14; CompanyComponent.WorkflowModule reuses
    /// names such as ShowCompanyMask and ArchiveDocument with component 3 and numbers 1 to 5, so
    /// only the component value tells those codes apart.
    /// </summary>
    public static class WorkflowModule
    {
        private const int Component = 2;
        private const int Module = 1;

        public static readonly OPCode CreateNewIndexData = Create(1);
        public static readonly OPCode DeserializeAnalyserData = Create(2);
        public static readonly OPCode ShowAnalyserData = Create(3);
        public static readonly OPCode FilterClients = Create(4);
        public static readonly OPCode CreateNewIndexDataOfExtenders = Create(5);
        public static readonly OPCode SetSelectedTopicRule = Create(6);
        public static readonly OPCode CreateNewIndexDataProperties = Create(7);
        public static readonly OPCode StoreIndexData = Create(8);
        public static readonly OPCode RestoreIndexData = Create(9);
        public static readonly OPCode SetIndexData = Create(10);
        public static readonly OPCode RefreshAssignments = Create(11);
        public static readonly OPCode AddNewDocumentToSaperion = Create(12);
        public static readonly OPCode ShowCompanyMask = Create(13);
        public static readonly OPCode ArchiveDocument = Create(14);

        /// <summary>
        /// The static field initializers above call Create; they can already read Component and
        /// Module because constants need no initialization. Each call builds a new OPCode in the
        /// plug-in domain with the DMS domain value as its second argument.
        /// </summary>
        private static OPCode Create(int code)
        {
            return new OPCode(OPDomain.PlugIn, (int)OPDomain.DMS, Component, Module, code);
        }
    }
}
