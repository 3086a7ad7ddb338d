/*
 * Defines trace operation codes 1 to 11 for the principle checks and for the issue document, group
 * and proposed data steps. Each static read-only field calls Create once during static
 * initialization. The fields differ only in the number they pass, since module, domain, fixed
 * numbers and tags are the same for all of them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
namespace Torderel.PeldeRel.DQTool.PlugIn.ARP.OpCodes
{
    public sealed class ARPPrinciplesModule : PlugInARPComponent
    {
        private const Module MODULE = Module.ARPPrinciples;

        public static readonly OPCode FindIncorrectAreaIdDescriptionConnection
            = Create(1);
        public static readonly OPCode FindIncorrectFolderIdDescriptionConnection
            = Create(2);
        public static readonly OPCode FindIncorrectRegisterIdDescriptionConnection
            = Create(3);
        public static readonly OPCode FindDeadRegister
            = Create(4);
        public static readonly OPCode FindDeadFolder
            = Create(5);
        public static readonly OPCode HandleIssueDocument
            = Create(6);
        public static readonly OPCode ExistsDocumentResult
            = Create(7);
        public static readonly OPCode GetDocumentResult
            = Create(8);
        public static readonly OPCode CreateIssueGroups
            = Create(9);
        public static readonly OPCode ProvideProposedData
            = Create(10);
        public static readonly OPCode CreateIncorrectData
            = Create(11);

        /// <summary>
        /// No field passes tags, so each one gets OPCodeTags.Default; a step that needs other tags
        /// would pass them as the second argument.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.Default)
        {
            return new OPCode(OPDomain.PlugIn, 9, 62, (int)MODULE, code, tags);
        }
    }
}
