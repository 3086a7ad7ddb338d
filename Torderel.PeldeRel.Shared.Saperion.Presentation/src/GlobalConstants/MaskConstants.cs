namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    /// <summary>
    /// Static masks for the masks module
    /// </summary>
    public static class MaskConstants
    {
        /// <summary>
        /// Mask field names
        /// </summary>
        public static class FieldNames
        {
            /// <summary>
            /// Client
            /// </summary>
            public static class Client
            {
                /// <summary>
                /// ClientNumber (Id)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Id = "MANDANT_ID";

                /// <summary>
                /// Client Id
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Number = "MANDANT_NR";

                /// <summary>
                /// Client Name (Consulting firm name)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Name = "MANDANT_BEZ";

                /// <summary>
                /// Client group
                /// </summary>
                /// <remarks>Used as dummy-field for international requests</remarks>
                public static string Group = "MANDANT_GRUPPE";
            }
            /// <summary>
            /// Order
            /// </summary>
            public static class Order
            {
                /// <summary>
                /// Order Id (ClientId@OrderId@Year)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Id = "AUFTRAG_AJ_NR";

                /// <summary>
                /// Order name
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Name = "AUFTRAG_BEZ";

                /// <summary>
                /// Assessment year
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string YearOfAssessment = "VJ";

                /// <summary>
                /// Assessment month
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string MonthOfAssessment = "VM";
            }
            /// <summary>
            /// Lawfile fields
            /// </summary>
            public static class LawFile
            {
                /// <summary>
                /// Lawfile number
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Number = "RA_AKTEN_NR";

                /// <summary>
                /// Projectnumber
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string ProjektNumber = "RA_PROJEK_NR";

                /// <summary>
                /// Lawfile rumbrum
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Rumbrum = "RA_RUBRUM";

                /// <summary>
                /// Sb name
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string SbName = "RA_SB";

                /// <summary>
                /// Partner
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Partner = "RA_PARTNER";

                /// <summary>
                /// Lawfile based upon other lawfile
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string ReferencFile = "HANDAKTE_CHECK";

                /// <summary>
                /// Registry number of the lawfile
                /// </summary>
                public static string RegisterNumber = "RA_REGISTER_NR";

                /// <summary>
                ///     Lawfile GUID
                /// </summary>
                public static string Guid = "RA_AKTEN_GUID";
            }
            /// <summary>
            /// Organisation
            /// </summary>
            public static class Company
            {
                /// <summary>
                /// Id
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Id = "KZL_UNT_ID";

                /// <summary>
                /// Number
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Number = "KZL_UNT_NR";

                /// <summary>
                /// Name
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Name = "KZL_UNTERNEHMEN_BEZ";
            }
            /// <summary>
            /// Branch
            /// </summary>
            /// <remarks>
            /// Do not change, used as value by saperion!
            /// </remarks>
            public static class Branch
            {
                /// <summary>
                /// Id
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Id = "KZL_NL_ID";

                /// <summary>
                /// Number
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Number = "KZL_NL_NR";

                /// <summary>
                /// Name
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Name = "KZL_NL_BEZ";
            }
            /// <summary>
            /// CostCenter
            /// </summary>
            /// <remarks>
            /// Do not change, used as value by saperion!
            /// </remarks>
            public static class CostCentre
            {
                /// <summary>
                /// Id
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Id = "KZL_KST_ID";

                /// <summary>
                /// Number
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Number = "KZL_KST_NR";

                /// <summary>
                /// Name
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Name = "KZL_KST_BEZ";
            }
            /// <summary>
            /// Subject group
            /// </summary>
            /// <remarks>
            /// Do not change, used as value by saperion!
            /// </remarks>
            public static class SubjectGroup
            {
                /// <summary>
                /// Id
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Id = "KZL_SG_ID";

                /// <summary>
                /// Number
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Number = "KZL_SG_NR";

                /// <summary>
                /// Name
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Name = "KZL_SACHGEBIET_BEZ";
            }
            /// <summary>
            /// Responsible employee
            /// </summary>
            /// <remarks>
            /// Do not change, used as value by saperion!
            /// </remarks>
            public static class ResponsibleEmployee
            {
                /// <summary>
                /// Name
                /// </summary>
                /// <remarks>
                /// Used as dummy-field for normal quickindexing
                /// </remarks>
                public static string Name = "ERLEDIGUNG_BEZ";
            }
            /// <summary>
            /// Extended topic
            /// </summary>
            /// <remarks>
            /// Do not change, used as value by dataview and saperion!
            /// </remarks>
            public static class ExtendedTopic
            {
                /// <summary>
                /// Name (Consultig firm extended topic)
                /// </summary>
                public static string Name = "BETREFF_EXT";

                /// <summary>
                /// Extension (Consultig firm extended topic extension)
                /// </summary>
                public static string Extension = "WI_BEZ";

                /// <summary>
                /// Topic
                /// </summary>
                public static string Topic = "BETREFF";

                /// <summary>
                /// Format rule
                /// </summary>
                public static string FormatRule = "FORMATREGEL";
            }
            /// <summary>
            /// Filling system
            /// </summary>
            /// <remarks>
            /// Do not change, used as value by dataview and saperion!
            /// </remarks>
            public static class FilingSystem
            {
                /// <summary>
                /// Filing system area
                /// </summary>
                public static class Area
                {
                    /// <summary>
                    /// Id
                    /// </summary>
                    /// <remarks>
                    /// Do not change, used as value by dataview and saperion!
                    /// </remarks>
                    public static string Id = "ARP_BEREICH_ID";
                    /// <summary>
                    /// Description
                    /// </summary>
                    /// <remarks>
                    /// Do not change, used as value by dataview and saperion!
                    /// </remarks>
                    public static string Description = "ARP_BEREICH_BEZ";
                }

                /// <summary>
                /// Filing system folder
                /// </summary>
                public static class Folder
                {
                    /// <summary>
                    /// Id
                    /// </summary>
                    /// <remarks>
                    /// Do not change, used as value by dataview and saperion!
                    /// </remarks>
                    public static string Id = "ARP_ORDNER_ID";
                    /// <summary>
                    /// Description
                    /// </summary>
                    /// <remarks>
                    /// Do not change, used as value by dataview and saperion!
                    /// </remarks>
                    public static string Description = "ARP_ORDNER_BEZ";
                }

                /// <summary>
                /// Filing system register
                /// </summary>
                public static class Register
                {
                    /// <summary>
                    /// Id
                    /// </summary>
                    /// <remarks>
                    /// Do not change, used as value by dataview and saperion!
                    /// </remarks>
                    public static string Id = "ARP_REGISTER_ID";
                    /// <summary>
                    /// Description
                    /// </summary>
                    /// <remarks>
                    /// Do not change, used as value by dataview and saperion!
                    /// </remarks>
                    public static string Description = "ARP_REGISTER_BEZ";
                }
            }

            /// <summary>
            /// Inbound communication
            /// </summary>
            public static class InboundCommunication
            {
                /// <summary>
                /// Document type number
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Id = "PE_DOKUART_NR";

                /// <summary>
                /// Document type description (will be set by Onbase and stored in saperion by background process)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Name = "PE_DOKUART_BEZ";

                /// <summary>
                /// Document sender type (internet, email, mobile phone)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string RecipientType = "PE_ART_BEZ";

                /// <summary>
                /// Document sender (email address for mailboxes, phone number description for mobile communication)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Recipient = "PE_ABSENDER_BEZ";

                /// <summary>
                /// Document status (status description for mobile communication, "completed" for internet and email)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Status = "PE_CHECK";

                /// <summary>
                /// Document creation date 
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Date = "PE_DATUM";
            }
            /// <summary>
            /// Outbound communication
            /// </summary>
            public static class OutboundCommunication
            {
                /// <summary>
                /// Document type number
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Id = "PA_DOKUART_NR";

                /// <summary>
                /// Document type description (will be set by Onbase and stored in saperion by background process)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Name = "PA_DOKUART_BEZ";

                /// <summary>
                /// Document addresee type (internet, email)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string AdresseeType = "PA_ART_BEZ";

                /// <summary>
                /// Document recipient (email address)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Adressee = "PA_EMPFAENGER_BEZ";

                /// <summary>
                /// Document status ("completed" for internet and email... description for etl, not used any longer...)
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Status = "PA_CHECK";

                /// <summary>
                /// Document creation date 
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string Date = "PA_DATUM";
            }
            /// <summary>
            /// Miscellaneous fields
            /// </summary>
            public static class Miscellaneous
            {
                /// <summary>
                /// Document date
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string DocumentDate = "DOKU_DATUM";

                /// <summary>
                /// Worker number
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string WorkerNumber = "PERSONAL_NR";

                /// <summary>
                /// Worker name
                /// </summary>
                /// <remarks>
                /// Do not change, used as value by saperion!
                /// </remarks>
                public static string WorkerName = "PERSONAL_NAME";
            }
        }
        /// <summary>
        /// Mask temporary field names
        /// </summary>
        public static class TemporaryFieldNames
        {
            /// <summary>
            /// Username of the responsible person saved in client mask temporary field
            /// </summary>
            public static string ClientResponsibility = "MANDANT_VERANTW";
            /// <summary>
            /// Username of the responsible person saved in order mask temporary field
            /// </summary>
            public static string OrderResponsibility = "AUFTRAG_VERANTW";

            /// <summary>
            /// ClientId (not ClientNumber/Id-field!) saved in order temporary field
            /// </summary>
            public static string ClientId = "TMP_MANDANT_ID";

            /// <summary>
            /// AJ-Key saved in lawfile temporary field
            /// </summary>
            public static string OrderId = "TMP_AUFTRAG_AJ_NR";

            /// <summary>
            /// Lawnumber saved in lawfile temporary field
            /// </summary>
            public static string LawfileNumber = "TMP_RA_AKTEN_NR";

            /// <summary>
            /// Extended topic value saved in temporary field
            /// </summary>
            public static string ExtendedTopic = "TMP_BETREFF_SAVED";
        }        
        /// <summary>
        /// Saperion xml data constants and initial values
        /// </summary>
        public static class SaperionXmlNodeNames
        {
            /// <summary>
            /// Default preset node 
            /// </summary>
            public static string DefaultPreset = "UFeldDefault";

            /// <summary>
            /// Newfeld node 
            /// </summary>
            public static string FieldRoot = "NewFeld";

            /// <summary>
            /// Fname node 
            /// </summary>
            /// <remarks>
            /// Contains: feldgruppen-name@feldname
            /// </remarks>
            public static string FieldName = "fName";
        }
    }
}
