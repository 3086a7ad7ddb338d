/*
 * Gathers the string identifiers that the configuration screens share for look-ups, as
 * compile-time constants. The values follow no single convention. Most are upper case with
 * underscores. The Stempel, Filter, Oi and Arp_NameDms values mix upper and lower case with
 * underscores. FeldbezeichnungMaske, FeldbezeichnungDb, MaskField, SourceType and SourceField are
 * identical to their own field names. A look-up sees only the value, never the field name, so a
 * new entry must copy the exact spelling it stands for, and C# string equality treats STATUS_BEZ
 * and Status_Bez as different strings. Const values are compiled into their callers, so changing
 * one requires rebuilding those callers.
 */
namespace PeldeRel.Configuration.Globals
{
    /// <summary>
    /// Common Ids
    /// </summary>
    public static class CommonId
    {
        /// <summary>
        /// BetreffExt
        /// </summary>
        public const string BetreffExt = "BETREFF_EXT";
        /// <summary>
        /// ArpBereichBez
        /// </summary>
        public const string ArpBereichBez = "ARP_BEREICH_BEZ";
        /// <summary>
        /// ArpOrdnerBez
        /// </summary>
        public const string ArpOrdnerBez = "ARP_ORDNER_BEZ";
        /// <summary>
        /// ArpRegisterBez
        /// </summary>
        public const string ArpRegisterBez = "ARP_REGISTER_BEZ";
        /// <summary>
        /// PeDokuartBez
        /// </summary>
        public const string PeDokuartBez = "PE_DOKUART_BEZ";
        /// <summary>
        /// PeAbsenderBez
        /// </summary>
        public const string PeAbsenderBez = "PE_ABSENDER_BEZ";
        /// <summary>
        /// PaDokuartBez
        /// </summary>
        public const string PaDokuartBez = "PA_DOKUART_BEZ";
        /// <summary>
        /// PaEmpfaengerBez
        /// </summary>
        public const string PaEmpfaengerBez = "PA_EMPFAENGER_BEZ";
        /// <summary>
        /// PaStatus
        /// </summary>
        public const string PaStatus = "PA_STATUS";
        /// <summary>
        /// PeStatus
        /// </summary>
        public const string PeStatus = "PE_STATUS";
        /// <summary>
        /// Sysmodifyuser
        /// </summary>
        public const string Sysmodifyuser = "SYSMODIFYUSER";
        /// <summary>
        /// Systimestamp
        /// </summary>
        public const string Systimestamp = "SYSTIMESTAMP";
        /// <summary>
        /// Formatregel
        /// </summary>
        public const string Formatregel = "FORMATREGEL";
        /// <summary>
        /// HandakteCheck
        /// </summary>
        public const string HandakteCheck = "HANDAKTE_CHECK";
        /// <summary>
        /// FeldbezeichnungMaske
        /// </summary>
        public const string FeldbezeichnungMaske = "FeldbezeichnungMaske";
        /// <summary>
        /// FeldbezeichnungDb
        /// </summary>
        public const string FeldbezeichnungDb = "FeldbezeichnungDb";
        /// <summary>
        /// StempelTextgroesse
        /// </summary>
        public const string StempelTextgroesse = "Stempel_Textgroesse";
        /// <summary>
        /// StempelGroessenverhaeltnis
        /// </summary>
        public const string StempelGroessenverhaeltnis = "Stempel_Groessenverhaeltnis";
        /// <summary>
        /// StempelName
        /// </summary>
        public const string StempelName = "Stempel_Name";
        /// <summary>
        /// StempelPfad
        /// </summary>
        public const string StempelPfad = "Stempel_Pfad";
        /// <summary>
        /// StempelText
        /// </summary>
        public const string StempelText = "Stempel_Text";
        /// <summary>
        /// StempelSchriftart
        /// </summary>
        public const string StempelSchriftart = "Stempel_Schriftart";
        /// <summary>
        /// StempelTextfarbe
        /// </summary>
        public const string StempelTextfarbe = "Stempel_Textfarbe";
        /// <summary>
        /// StempelTextForm
        /// </summary>
        public const string StempelTextForm = "Stempel_TextForm";
        /// <summary>
        /// StempelKursiv
        /// </summary>
        public const string StempelKursiv = "Stempel_Kursiv";
        /// <summary>
        /// StempelUnterstrichen
        /// </summary>
        public const string StempelUnterstrichen = "Stempel_Unterstrichen";
        /// <summary>
        /// StempelSkaliert
        /// </summary>
        public const string StempelSkaliert = "Stempel_Skaliert";
        /// <summary>
        /// StempelPosition
        /// </summary>
        public const string StempelPosition = "Stempel_Position";
        /// <summary>
        /// StempelGueltigkeit
        /// </summary>
        public const string StempelGueltigkeit = "Stempel_Gueltigkeit";
        /// <summary>
        /// NameDms
        /// </summary>
        public const string NameDms = "Arp_NameDms";


        /// <summary>
        /// These four keys share the STATUS_ prefix and, unlike their neighbours, have no summary.
        /// StatusBez is a different string from DokuStatusBez further down, which keeps the DOKU_
        /// prefix.
        /// </summary>
        public const string StatusBez = "STATUS_BEZ";
        /// <summary>
        /// StatusKontext keeps the same upper-case form with underscores, built from the STATUS_
        /// prefix plus the word after it in the field name.
        /// </summary>
        public const string StatusKontext = "STATUS_KONTEXT";
        /// <summary>
        /// Koli is kept as written in both the name and the value.
        /// </summary>
        public const string StatusKoli = "STATUS_KOLI";
        /// <summary>
        /// StatusStandard completes the set of four. None of the four appears anywhere else in this
        /// class under another spelling.
        /// </summary>
        public const string StatusStandard = "STATUS_STANDARD";


        /// <summary>
        /// FilterErsteller
        /// </summary>
        public const string FilterErsteller = "Filter_Ersteller";
        /// <summary>
        /// FilterName
        /// </summary>
        public const string FilterName = "Filter_Name";


        /// <summary>
        /// OiProfileName
        /// </summary>
        public const string OiProfileName = "Oi_Profile_Name";
        /// <summary>
        /// OiProfileActive
        /// </summary>
        public const string OiProfileActive = "Oi_Profile_Active";


        /// <summary>
        /// DokuStatusBez
        /// </summary>
        public const string DokuStatusBez = "DOKU_STATUS_BEZ";

        /// <summary>
        /// ErledigungBez
        /// </summary>
        public const string ErledigungBez = "ERLEDIGUNG_BEZ";

        /// <summary>
        /// KenntnisBez
        /// </summary>
        public const string KenntnisBez = "KENNTNIS_BEZ";

        /// <summary>
        /// PrioBez
        /// </summary>
        public const string PrioBez = "PRIO_BEZ";

        /// <summary>
        /// MandantBez
        /// </summary>
        public const string MandantBez = "MANDANT_BEZ";


        /// <summary>
        /// MaskField
        /// </summary>
        public const string MaskField = "MaskField";
        /// <summary>
        /// SourceType
        /// </summary>
        public const string SourceType = "SourceType";
        /// <summary>
        /// SourceField
        /// </summary>
        public const string SourceField = "SourceField";
    }
}
