namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    /// Konstanten für MasterData-Transfer-Parameter.
    /// </summary>
    public static class MasterDataTransferConsts
    {
        /// <summary>
        /// Der Name einer Transfer-Systembenutzerkennung ist <value>transfer</value>.
        /// </summary>
        public const string UserNameTransfer = "transfer";

        /// <summary>
        /// Der Name einer Transfer-Systembenutzerkennung ist <value>transferxml</value>.
        /// </summary>
        public const string UserNameTransferXml = "transferxml";

        /// <summary>
        /// Der Name einer Transfer-Systembenutzerkennung ist <value>trafoguidid</value>.
        /// </summary>
        public const string UserNameTrafoGuidId = "trafoguidid";

        /// <summary>
        /// Default-Wert für den SysIndex-Zustand.
        /// </summary>
        public const int SysIndexStateDefault = 0;

        /// <summary>
        /// Default-Paketgröße für Klienten-Schreib-Vorgänge über API-XML.
        /// </summary>
        public const int DefaultClientPackSizeXml = 10000;

        /// <summary>
        /// Default-Wert für den XML-Modus bei Klienten-Transfers.
        /// </summary>
        public const int TransferClientXmlDefault = 1;

        /// <summary>
        /// Durchschnittliche Paketgröße für Akten.
        /// </summary>
        public const int AverageCaseFilePackSize = 50000;

        /// <summary>
        /// Default-Paketgröße für Akten-Schreib-Vorgänge über API-XML.
        /// </summary>
        public const int DefaultCaseFilePackSizeXml = 10000;

        /// <summary>
        /// Default-Wert für den XML-Modus bei Akten-Transfers.
        /// </summary>
        public const int TransferCaseFileXmlDefault = 1;

        /// <summary>
        /// Default-Paketgröße für Auftrags-Schreib-Vorgänge über API-XML.
        /// </summary>
        public const int DefaultOrderPackSizeXml = 10000;

        /// <summary>
        /// Default-Wert für den XML-Modus bei Auftrags-Transfers.
        /// </summary>
        public const int TransferOrderXmlDefault = 1;
    }
}
