/*
 * The op codes of the recycle-bin actions (delete, purge, restore), numbered in the order the
 * app components first name them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DocumentActions
{
    public sealed class DocumentActionsModule : AppComponentsComponent
    {
        private const Module MODULE = Module.DocumentActions;

        public static readonly OPCode DeleteDocumentsWorkflow = Create(MODULE, 1);
        public static readonly OPCode PurgeDocumentsWorkflow = Create(MODULE, 2);
        public static readonly OPCode DmsPurgeService = Create(MODULE, 3);
    }
}
