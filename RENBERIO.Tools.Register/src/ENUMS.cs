/*
 * Holds the fixed registry names used to set up and remove the add-ins, plus the enums that
 * describe a run. Key paths carry no root, so callers join them with a RegistryBaseKeys name, as
 * Reg.SetRegistryValue does with baseKey + "\" + key. Each application block pairs value names
 * (Description, FriendlyName, LoadBehavior) with their data, to be written under that
 * application's add-in key. It also lists other add-in keys under the same Addins path. Every enum
 * starts with None, so an unassigned field of any of them reads as None.
 */
namespace RENBERIO.Tools.Register
{
    public static class RegistryConstants
    {
        /// <summary>
        /// Full root names, as Registry.SetValue and GetValue parse them and
        /// Reg.DeleteRegistrySubKey matches them; Reg.ExistsRegistryKey needs the HKCR/HKCU/HKLM
        /// abbreviations instead.
        /// </summary>
        public static class RegistryBaseKeys
        {
            public const string Hkcr = "HKEY_CLASSES_ROOT";
            public const string Hkcu = "HKEY_CURRENT_USER";
            public const string Hklm = "HKEY_LOCAL_MACHINE";
        }

        /// <summary>
        /// The other settings keys nest under this one, and Reg.DeleteRegistrySubKey removes only
        /// childless keys, so removal must take the child keys first and this key last.
        /// </summary>
        public const string Oi3UserSettings = @"Software\SAPERION Client Integration";
        public const string Oi3UserSettingsDeutsch = @"Software\SAPERION Client Integration\Deutsch";
        public const string Oi3UserSettingsEnglish = @"Software\SAPERION Client Integration\English";
        public const string Oi3UserSettingsExcel = @"Software\SAPERION Client Integration\Excel";
        public const string Oi3UserSettingsMsOffice = @"Software\SAPERION Client Integration\MsOffice";
        public const string Oi3UserSettingsOutlook = @"Software\SAPERION Client Integration\Outlook";
        public const string Oi3UserSettingsOutlookFolders = @"Software\SAPERION Client Integration\Outlook.Folders";
        public const string Oi3UserSettingsPowerPoint = @"Software\SAPERION Client Integration\PowerPoint";
        public const string Oi3UserSettingsWord = @"Software\SAPERION Client Integration\Word";

        // REGISTRY WORD
        public const string OiWordKey = @"Software\Microsoft\Office\Word\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect";
        /// <summary>
        /// Value name; the matching ...Value constant that follows is the data written under it.
        /// </summary>
        public const string OiWordDescription = "Description";
        public const string OiWordDescriptionValue = "PELDEREL classic Office Integration for Word 2010/2013/2016";
        public const string OiWordFriendlyName = "FriendlyName";
        public const string OiWordFriendlyNameValue = "PELDEREL classic Office Integration for Word 2010/2013/2016";
        public const string OiWordLoadBehavior = "LoadBehavior";
        /// <summary>
        /// Kept as a string: the plain SetRegistryValue overload stores it as REG_SZ text, and only
        /// the overload taking a RegistryValueKind stores another kind.
        /// </summary>
        public const string OiWordLoadBehaviorValue = "00000003";


        /// <summary>
        /// Other Word add-in registrations; SOFTWARE versus Software makes no difference, since
        /// registry key names are case-insensitive.
        /// </summary>
        public const string Oi3Word2016Key = @"Software\Microsoft\Office\Word\Addins\SAOI2007.Connect";
        public const string Oi3Word2003Key = @"Software\Microsoft\Office\Word\Addins\OI3Word.Connect";
        public const string DvDmsDmsAddInWordKey = @"SOFTWARE\Microsoft\Office\Word\Addins\DvDMSDMAddInWord.WordConnect";
        /// <summary>
        /// Same key beneath WOW6432Node, the node that holds the 32-bit registry view on 64-bit
        /// Windows.
        /// </summary>
        public const string DvDmsDmsAddInWordKeyGlobal = @"SOFTWARE\WOW6432Node\Microsoft\Office\Word\Addins\DvDMSDMAddInWord.WordConnect";
        public const string DvPhx2DmsAddInKey = @"SOFTWARE\Microsoft\Office\Word\Addins\DvPHX2DMSAddIn.Connect";
        public const string DvPhx2DmsAddInKeyGlobal = @"SOFTWARE\WOW6432Node\Microsoft\Office\Word\Addins\DvPHX2DMSAddIn.Connect";

        // REGISTRY EXCEL
        public const string OiExcelKey = @"Software\Microsoft\Office\Excel\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect";
        public const string OiExcelDescription = "Description";
        public const string OiExcelDescriptionValue = "PELDEREL classic Office Integration for Excel 2010/2013/2016";
        public const string OiExcelFriendlyName = "FriendlyName";
        public const string OiExcelFriendlyNameValue = "PELDEREL classic Office Integration for Excel 2010/2013/2016";
        public const string OiExcelLoadBehavior = "LoadBehavior";
        public const string OiExcelLoadBehaviorValue = "00000003";

        /// <summary>
        /// Excel counterparts of the Word keys above, with the same unrooted layout and WOW6432Node
        /// twin.
        /// </summary>
        public const string Oi3Excel2016Key = @"Software\Microsoft\Office\Excel\Addins\SAOI2007.Connect";
        public const string Oi3Excel2003Key = @"Software\Microsoft\Office\Excel\Addins\OI3Excel.Connect";
        public const string DvDmsDmsAddInExcelKey = @"SOFTWARE\Microsoft\Office\Excel\Addins\DvDMSDMAddInExcel.ExcelConnect";
        public const string DvDmsDmsAddInExcelKeyGlobal = @"SOFTWARE\WOW6432Node\Microsoft\Office\Excel\Addins\DvDMSDMAddInExcel.ExcelConnect";

        // REGISTRY POWERPOINT
        public const string OiPowerPointKey = @"Software\Microsoft\Office\PowerPoint\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect";
        public const string OiPowerPointDescription = "Description";
        public const string OiPowerPointDescriptionValue = "PELDEREL classic Office Integration for PowerPoint 2010/2013/2016";
        public const string OiPowerPointFriendlyName = "FriendlyName";
        public const string OiPowerPointFriendlyNameValue = "PELDEREL classic Office Integration for PowerPoint 2010/2013/2016";
        public const string OiPowerPointLoadBehavior = "LoadBehavior";
        public const string OiPowerPointLoadBehaviorValue = "00000003";

        /// <summary>
        /// "Powerpoint" here and "PowerPoint" above name the same registry key, because key names
        /// are case-insensitive.
        /// </summary>
        public const string Oi3Powerpoint2016Key = @"Software\Microsoft\Office\Powerpoint\Addins\SAOI2007.Connect";
        public const string Oi3Powerpoint2003Key = @"Software\Microsoft\Office\Powerpoint\Addins\OI3Powerpoint.Connect";
        public const string DvDmsDmsAddInPptKey = @"SOFTWARE\Microsoft\Office\PowerPoint\Addins\DvDMSDMAddInPPT.PowerpointConnect";
        public const string DvDmsDmsAddInPptKeyGlobal = @"SOFTWARE\WOW6432Node\Microsoft\Office\PowerPoint\Addins\DvDMSDMAddInPPT.PowerpointConnect";

        // REGISTRY OUTLOOK
        public const string OiOutlookKey = @"Software\Microsoft\Office\Outlook\Addins\Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect";
        public const string OiOutlookDescription = "Description";
        public const string OiOutlookDescriptionValue = "PELDEREL classic Office Integration for Outlook 2010/2013/2016";
        public const string OiOutlookFriendlyName = "FriendlyName";
        public const string OiOutlookFriendlyNameValue = "PELDEREL classic Office Integration for Outlook 2010/2013/2016";
        public const string OiOutlookLoadBehavior = "LoadBehavior";
        public const string OiOutlookLoadBehaviorValue = "00000003";

        /// <summary>
        /// Version-numbered Outlook keys (14.0, 15.0, 16.0) under which the value named by
        /// OiMsOffx64Name is read; through Reg.GetRegistryValue a missing key or value yields an
        /// empty string.
        /// </summary>
        public const string OiMsOff2010X64Key = @"Software\Microsoft\Office\14.0\Outlook";
        public const string OiMsOff2013X64Key = @"Software\Microsoft\Office\15.0\Outlook";
        public const string OiMsOff2016X64Key = @"Software\Microsoft\Office\16.0\Outlook";
        public const string OiMsOffx64Name = "Bitness";

        public const string Oi3Outlook2016Key = @"Software\Microsoft\Office\Outlook\Addins\SAOL2010.Connect";
        public const string Oi3Outlook2007Key = @"Software\Microsoft\Office\Outlook\Addins\SAOL2007.Connect";
        public const string Oi3Outlook2003Key = @"Software\Microsoft\Office\Outlook\Addins\OI3Outlook.Connect";
    }

    /// <summary>
    /// None is the zero value, so a field never assigned reads as None rather than as a real mode
    /// such as NoParam.
    /// </summary>
    public enum OiRegisterCallMode
    {
        None,
        NoParam,
        Admin,
        InstallOi,
        UninstallOi,
        UninstallOi3,
        UninstallIndexWertUebergabe,
        UninstallPhx2Dms,
        Uninstall
    }

    public enum OiRegisterPlattform
    {
        None,
        Client,
        CoreServer,
        NoDms
    }

    /// <summary>
    /// Members rise with the version, so ordering comparisons work on the underlying values. Those
    /// values are positions, not version numbers: None is 0, NoneOutlookInstall 1,
    /// Outlook2010Vers14 7, Outlook2016Vers16 9, OutlookGreater2016 10.
    /// </summary>
    public enum MsOutlookVers
    {
        None, NoneOutlookInstall, OutlookSmaller2000, Outlook2000Vers9, OutlookXpVers10, Outlook2003Vers11,
        Outlook2007Vers12, Outlook2010Vers14, Outlook2013Vers15, Outlook2016Vers16, OutlookGreater2016
    }

    /// <summary>
    /// Same layout as MsOutlookVers, so matching members share a value; Word2016Vers16 and
    /// Outlook2016Vers16 are both 9.
    /// </summary>
    public enum MsWordVers
    {
        None,
        NoneWordInstall,
        WordSmaller2000,
        Word2000Vers9,
        WordXpVers10,
        Word2003Vers11,
        Word2007Vers12,
        Word2010Vers14,
        Word2013Vers15,
        Word2016Vers16,
        WordGreater2016
    }
}
