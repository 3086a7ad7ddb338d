/*
 * The op-code base of the app components outside the master-data transfer (dialogs, document
 * actions, diagnostics): a module class derives from it, fixes its MODULE and builds its codes with
 * the app components' subsystem and layer.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes
{
    public abstract class AppComponentsComponent : IOPCodeDefinition
    {
        public const OPDomain OPDomain = Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain.AppComponents;

        public const int OPSubsystem = 9;

        public const int OPLayer = 13;

        public enum Module
        {
            MultiIndexDialog = 1,
            FieldHandlers = 2,
            CorporateFieldHandlers = 3,
            Diagnostics = 4,
            NoteDialog = 5,
            ReportDialog = 6,
            DataBrowse = 7,
            DocumentActions = 8
        }

        protected static OPCode Create(Module module, int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain, OPSubsystem, OPLayer, (int)module, code, tags);
        }
    }
}
