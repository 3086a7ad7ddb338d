/*
 * Names the quick info view, its tab view, the accounting and download settings dialogs and the
 * accounting dialog's tab content as string keys. Each value is the namespace, class and constant
 * name joined by dots, so no two keys share a value.
 */
namespace Torderel.PeldeRel.PlugIn.Dibu.Interface
{
    public static class SmartPartKeys
    {
        public const string QuickInfoTabView = "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.QuickInfoTabView";

        public const string QuickInfo = "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.QuickInfo";

        public const string AccountingSettingDialog = "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.AccountingSettingDialog";

        public const string DownloadSettingDialog = "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.DownloadSettingDialog";

        public const string AccountingSettingDialogTabContent = "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.AccountingSettingDialogTabContent";
    }
}
