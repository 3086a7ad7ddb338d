/*
 * Central message constants: a prefix, a title, numbered message ids grouped into ranges by Start
 * and End markers, and string keys for on/off messages. The ranges are infrastructure 50 to 60,
 * workflows 61 to 81, presentation 82 to 102, and errors 950 to 999. Each Start marker shares its
 * value with the first message of its range, so a new message must be numbered after that first
 * message and before the End marker.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation {
    public static class OiUiGlobals {
        public static class Messages {
            public const string DmsMessagePrefix = "DMSOI";

            public const string OiTitle = "PELDEREL classic Office Integration";

            /// <summary>
            /// C# has no octal literals, so the leading zero is ignored and 050 is plain decimal
            /// 50; the same holds for 061, 070 and the other zero-padded values.
            /// </summary>
            public const int StartOiNumbers = 050;
            public const int StartUseCaseInfrastructure = 050;
            public const int DmsActionNotYetFinished = 051;
            public const int DmsLoginAborted = 052;
            public const int EndUseCaseInfrastructure = 060;

            public const int StartUseCaseWorkflows = 061;
            public const int SaveChangesConfirmation = 061;
            public const int FileTypeNotSupported = 062;
            public const int DmsAndChecoutUserDontMatch = 063;
            public const int EnforcedCloseOfSubDocument = 064;
            public const int SaveAsWarningOfDmsDocument = 065;
            public const int CancelAttachmentsSelection = 066;
            public const int NoDocumentsToArchive = 067;
            public const int SaperionLinksConversionConfirmation = 068;
            public const int DocumentAlreadyLockedByUser = 069;
            public const int DocumentAlreadyCheckedOutByUser = 070;
            public const int DocumentIsReadOnly = 071;
            public const int RemoveDocumentOnCancellation = 072;
            public const int DocumentContainsMacros = 073;
            public const int DocumentCannotBeModified = 074;
            public const int DocumentCannotBeAccessed = 075;
            public const int NotAllLegacyDocumentLinksConverted = 076;
            public const int SickDocumentSelected = 077;
            public const int EndUseCaseWorkflows = 081;

            public const int StartUseCasePresentation = 082;
            public const int CancelOiProfileSelectionConfirmation = 082;
            public const int EndUseCasePresentation = 102;

            public const int StartErrorsExceptions = 950;
            public const int ErrorGeneralExceptionPrefix = 950;
            public const int ErrorSetContextContainer = 951;
            public const int ErrorNoApplicationProfiles = 952;
            public const int ErrorGuardAccessibleDocument = 953;
            public const int ErrorGuardPhysicalFile = 954;
            public const int ErrorSaveToCheckoutDir = 955;
            public const int ErrorDeleteTemporaryDocument = 956;
            public const int ErrorNoDmsDocumentInManagement = 957;
            public const int ErrorExchangePhysicalDocument = 958;
            public const int ErrorAddRevisionInfo = 959;
            public const int ErrorGuardCheckoutState = 960;
            public const int ErrorGetUidFromCheckoutDirectory = 961;
            public const int ErrorSetEmaGlobalVariable = 962;
            public const int ErrorGuardPhysicalOfficeFile = 963;
            public const int ErrorGetAddedSubDocument = 964;
            public const int ErrorCheckOfficeDocIsDmsDoc = 965;
            public const int ErrorNoValidProfileForAppAndType = 966;
            public const int ErrorInvalidUseCaseExecution = 967;
            public const int EndErrorsExceptions = 999;

            /// <summary>
            /// The number is padded to five digits after the prefix. For example, 67 gives
            /// "#DMSOI00067" and 950 gives "#DMSOI00950". A negative number such as -5 yields
            /// "#DMSOI-00005", and values above 99999 simply take more digits.
            /// </summary>
            public static string MakeMessageNumber(int number) {
                return $"#{DmsMessagePrefix}{number:D5}";
            }
        }

        /// <summary>
        /// String identifiers for messages that the user can switch on or off.
        /// </summary>
        public static class OnOffMessages {
            public const string SaveAsWarning = "OiDmsSaveAsWarning";
            public const string CancelAttachmentsSelection = "OiDmsCancelAttachmentsSelection";
        }
    }
}
