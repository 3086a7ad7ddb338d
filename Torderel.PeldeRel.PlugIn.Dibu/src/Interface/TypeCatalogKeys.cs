/*
 * Holds string keys for four work items: the quick info tab, a part of that tab, and the
 * accounting and download settings dialogs. The values follow the same dotted full-name pattern as
 * SmartPartKeys.
 */
namespace Torderel.PeldeRel.PlugIn.Dibu.Interface
{
    public static class TypeCatalogKeys
    {
        public const string QuickInfoTabWorkItem = "Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.QuickInfoTabWorkItem";
        public const string QuickInfoTabPartWorkItem = "Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.QuickInfoTabPartWorkItem";
        public const string AccountingSettingDialogWorkItem = "Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.AccountingSettingDialogWorkItem";
        public const string DownloadSettingDialogWorkItem = "Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.DownloadSettingDialogWorkItem";
    }
}
