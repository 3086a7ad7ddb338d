/*
 * The op codes of the picker dialogs, numbered in the order the
 * app components first name them.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.DataBrowseDialog
{
    public sealed class DataBrowseModule : AppComponentsComponent
    {
        private const Module MODULE = Module.DataBrowse;

        public static readonly OPCode ShowDataBrowseDialog = Create(MODULE, 1);
        public static readonly OPCode SetSelectedDataRow = Create(MODULE, 2);
        public static readonly OPCode RefreshData = Create(MODULE, 3);
    }
}
