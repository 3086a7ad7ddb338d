/*
 * The log levels and error codes under the names that the converter's older parts use (ID_LOG_*,
 * LogLevel, error_code), joined to this version's doLog levels (1 information, 2 warning,
 * 3 error) and to its ConvertErrorCodes, so each code keeps one number under both names.
 */
namespace Converter.Worker
{
    public sealed partial class DocumentConverterWorker
    {
        private const int ID_LOG_INFO = LogMessageLevelInformation;
        private const int ID_LOG_ERROR = LogMessageLevelError;

        private static class LogLevel
        {
            public const int Diagnostic = LogMessageLevelInformation;
            public const int Warning = LogMessageLevelWarning;
            public const int Error = LogMessageLevelError;
        }

        private enum error_code
        {
            ERRCODE_NA = ConvertErrorCodes.NoError,
            ERRCODE_INIT_TARGETTYPE = ConvertErrorCodes.ErrorTargetFormat,
            ERRCODE_TOOMANYPAGES = ConvertErrorCodes.ErrorTooManyPages,
            ERRCODE_TIMEOUT = ConvertErrorCodes.ErrorTimeOut,
            ERRCODE_ASOPSE_2FULLTEXT2 = ConvertErrorCodes.ErrorDoc2PDF_XPS,
            ERRCODE_EXCEL_ASPOSE = ConvertErrorCodes.ErrorXLS2PDF_XPS,
            ERRCODE_PPPT_ASPOSE = ConvertErrorCodes.ErrorPPT2PDF_XPS,
            ERRCODE_PPT2STREAM = ConvertErrorCodes.ErrorPPT2PDF_XPS_inner,
            ERRCODE_PPPT_ASPOSE_EX = ConvertErrorCodes.ErrorPPT2PDF_XPS_ex,
            ERRCODE_PDF_2FULLTEXT2 = ConvertErrorCodes.ErrorFullTextPdf
        }
    }
}
