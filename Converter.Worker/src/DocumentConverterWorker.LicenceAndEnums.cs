/*
 * Activates the Aspose licences for the requested components once per process, and declares the
 * numeric result codes, source formats and target formats that the converter shares. Licence state
 * lives in static flags and static lock objects, so every worker instance in the process sees the
 * same activation status. A component whose flag is already true is only logged and skipped. Each
 * remaining component first tries the bare licence file name and, if that throws, the same file in
 * the program's startup folder. Any failure ends the whole call with result 17, which is the
 * numeric value of ConvertErrorCodes.ErrorLicenseAspose.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.IO.Compression;

namespace Converter.Worker {
    /// <summary>
    /// archivDV - Worker Class for Converting Files
    /// </summary>
    public sealed partial class DocumentConverterWorker : IDisposable {
        #region Helper

        // Lockobjekte für Lizenzen
        static object AsposeLizenz_Word_LockObject = new object();
        static object AsposeLizenz_Cells_LockObject = new object();
        static object AsposeLizenz_Slides_LockObject = new object();
        static object AsposeLizenz_EMail_LockObject = new object();
        static object AsposeLizenz_PDF_LockObject = new object();
        static object AsposeLizenz_OCR_LockObject = new object();
        static object GdPictureLizenz_LockObject = new object();

        // Lizenzen sind einmalig beim ersten mal zu setzen
        static bool bLizenzWordSet = false;
        /// <summary>
        /// These flags are static, so once a component's licence is set, every later call from any
        /// instance skips it. A flag turns true only after one of the two SetLicense calls returns
        /// normally, so a component that failed is tried again on the next call.
        /// </summary>
        static bool bLizenzCellsSet = false;
        static bool bLizenzSlidesSet = false;
        static bool bLizenzEMailSet = false;
        static bool bLizenzPDFSet = false;
        static bool bLizenzOCRSet = false;
        static bool bLizenzGdPictureSet = false;


        /// <summary>
        /// Sets the licences of the components whose argument is true, in the fixed order Word,
        /// Cells, Slides, EMail, PDF. It returns 0 when every requested step succeeded or was
        /// already done, and 17 when any step threw.
        /// </summary>
        [Obsolete]
        private Int32 setAsposeLicense_depricated(bool bWord, bool bCells, bool bSlides, bool bEMail, bool bPdf, bool bPdfKit, bool bOCR) {
            // Never changed below, so a normal return is always 0; the only other result is the 17
            // from the outer catch.
            int iResult = 0;

            // ACHTUNG: Ab ArchivDV 23.1 leicht abgeändert ohne OCR

            doLog(LogLevel.Diagnostic, nameClass, "DocumentConverterWorker.setAsposeLicense", "Lizenz setzen für Word: " + bWord.ToString() + ", Cells: " + bCells.ToString() + ", Slides: " + bSlides.ToString()
                                                                                    + ", EMail: " + bEMail.ToString() + ", PDF: " + bPdf.ToString()
                                                                                    + ", OCR: " + bOCR.ToString() + ", Pdf-Kit: " + bPdfKit.ToString()
                                                                                    );
            // Records the running step so the outer catch can log where it failed. The codes are
            // 001 to 005 for the first attempt of Word, Cells, Slides, EMail and PDF, and the same
            // codes with suffix a for the startup-folder retry. It stays 000 if no requested
            // component still needed its licence.
            string sFehlerStelle = "000";
            try {
                #region Lizenz Word

                // An exception in any block skips every later block. For example, if Cells fails,
                // Slides, EMail and PDF are not attempted and their flags stay false, while a Word
                // flag set just before stays true.
                if (bWord) {
                    if (bLizenzWordSet) {
                        doLog(LogLevel.Diagnostic, nameClass, "DocumentConverterWorker.setAsposeLicenseWord", "Schon gesetzt ");
                    }
                    else {
                        // Serialises setting the Word licence between worker instances running on
                        // different threads.
                        lock (AsposeLizenz_Word_LockObject) {
                            sFehlerStelle = "001";
                            Aspose.Words.License lizenz = new Aspose.Words.License();
                            // sicherheitshalber
                            try {
                                // Passes only the file name, leaving the licence class to resolve
                                // it; if that throws, the catch retries with an explicit path.
                                lizenz.SetLicense("Aspose.Total.lic");
                            }
                            catch (Exception exLic) {
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "ERROR Word gefangen -> explizizte Lizenzangabe " + exLic.Message);
                                sFehlerStelle = "001a";

                                // Application.StartupPath is the folder of the running executable,
                                // so the retry expects Aspose.Total.lic directly beside the
                                // program.
                                string pathLized = Application.StartupPath + "\\Aspose.Total.lic";
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "Pfad ist " + pathLized);
                                if (File.Exists(pathLized)) {
                                    // If this second call throws, its exception goes straight to
                                    // the outer catch with step code 001a, and bLizenzWordSet
                                    // stays false.
                                    lizenz.SetLicense(pathLized);
                                }
                                else {
                                    doLog(LogLevel.Error, nameClass, "DocumentConverterWorker.setAsposeLicense", "Word -Lizenz nicht gefunden, Pfad ist " + pathLized);
                                    // The first exception is kept as the inner exception, but the
                                    // outer catch logs only this exception's message.
                                    throw new FileNotFoundException("Aspose Word LicensePath not found", exLic);
                                }
                            }
                            // Reached only after one of the two SetLicense calls has returned
                            // normally.
                            bLizenzWordSet = true;
                        }
                    }
                }

                #endregion

                #region Lizenz Cells
                // Same two-step pattern as Word, using the Cells licence class and step codes 002
                // and 002a.
                if (bCells) {
                    if (bLizenzCellsSet) {
                        doLog(LogLevel.Diagnostic, nameClass, "DocumentConverterWorker.setAsposeLicenseCells", "Schon gesetzt ");
                    }
                    else {
                        lock (AsposeLizenz_Cells_LockObject) {
                            sFehlerStelle = "002";
                            Aspose.Cells.License lizenz = new Aspose.Cells.License();
                            // sicherheitshalber
                            try {
                                lizenz.SetLicense("Aspose.Total.lic");
                            }
                            catch (Exception exLic) {
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "ERROR Cells gefangen -> explizizte Lizenzangabe " + exLic.Message);
                                sFehlerStelle = "002a";

                                string pathLized = Application.StartupPath + "\\Aspose.Total.lic";
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "Pfad ist " + pathLized);

                                if (File.Exists(pathLized)) {
                                    // A throw here ends the call with step code 002a, and
                                    // bLizenzCellsSet stays false.
                                    lizenz.SetLicense(pathLized);
                                }
                                else {
                                    doLog(LogLevel.Error, nameClass, "DocumentConverterWorker.setAsposeLicense", "Cells -Lizenz nicht gefunden, Pfad ist " + pathLized);
                                    throw new FileNotFoundException("Aspose Cells LicensePath not found", exLic);
                                }

                            }
                            bLizenzCellsSet = true;
                        }
                    }
                }
                #endregion

                #region Lizenz Slides
                // Same pattern with the Slides licence class and step codes 003 and 003a; it is
                // only reached if Word and Cells did not throw.
                if (bSlides) {
                    if (bLizenzSlidesSet) {
                        doLog(LogLevel.Diagnostic, nameClass, "DocumentConverterWorker.setAsposeLicenseSlides", "Schon gesetzt ");
                    }
                    else {
                        lock (AsposeLizenz_Slides_LockObject) {
                            sFehlerStelle = "003";
                            Aspose.Slides.License lizenz = new Aspose.Slides.License();
                            // sicherheitshalber
                            try {
                                lizenz.SetLicense("Aspose.Total.lic");
                            }
                            catch (Exception exLic) {
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "ERROR Slides gefangen -> explizizte Lizenzangabe " + exLic.Message);
                                sFehlerStelle = "003a";

                                string pathLized = Application.StartupPath + "\\Aspose.Total.lic";
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "Pfad ist " + pathLized);

                                if (File.Exists(pathLized)) {
                                    lizenz.SetLicense(pathLized);
                                }
                                else {
                                    doLog(LogLevel.Error, nameClass, "DocumentConverterWorker.setAsposeLicense", "Slides -Lizenz nicht gefunden, Pfad ist " + pathLized);
                                    throw new FileNotFoundException("Aspose Slides LicensePath not found", exLic);
                                }

                            }
                            bLizenzSlidesSet = true;
                        }
                    }
                }
                #endregion

                #region Lizenz EMail
                // Same pattern with the Email licence class and step codes 004 and 004a.
                if (bEMail) {
                    if (bLizenzEMailSet) {
                        doLog(LogLevel.Diagnostic, nameClass, "DocumentConverterWorker.setAsposeLicenseEMail", "Schon gesetzt ");
                    }
                    else {
                        lock (AsposeLizenz_EMail_LockObject) {
                            sFehlerStelle = "004";
                            Aspose.Email.License lizenz = new Aspose.Email.License();
                            // sicherheitshalber
                            try {
                                lizenz.SetLicense("Aspose.Total.lic");
                            }
                            catch (Exception exLic) {
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "ERROR EMail gefangen -> explizizte Lizenzangabe " + exLic.Message);
                                sFehlerStelle = "004a";

                                string pathLized = Application.StartupPath + "\\Aspose.Total.lic";
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "Pfad ist " + pathLized);

                                if (File.Exists(pathLized)) {
                                    lizenz.SetLicense(pathLized);
                                }
                                else {
                                    doLog(LogLevel.Error, nameClass, "DocumentConverterWorker.setAsposeLicense", "EMail -Lizenz nicht gefunden, Pfad ist " + pathLized);
                                    throw new FileNotFoundException("Aspose EMail LicensePath not found", exLic);
                                }
                            }
                            bLizenzEMailSet = true;
                        }
                    }
                }
                #endregion

                #region Lizenz Pdf
                // Last step, with the Pdf licence class and step codes 005 and 005a; it is only
                // reached if every earlier requested component succeeded.
                if (bPdf) {
                    if (bLizenzPDFSet) {
                        doLog(LogLevel.Diagnostic, nameClass, "DocumentConverterWorker.setAsposeLicensePdf", "Schon gesetzt ");
                    }
                    else {
                        lock (AsposeLizenz_PDF_LockObject) {
                            sFehlerStelle = "005";
                            Aspose.Pdf.License lizenz = new Aspose.Pdf.License();
                            // sicherheitshalber
                            try {
                                lizenz.SetLicense("Aspose.Total.lic");
                            }
                            catch (Exception exLic) {
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "ERROR PDF gefangen -> explizizte Lizenzangabe " + exLic.Message);
                                sFehlerStelle = "005a";

                                string pathLized = Application.StartupPath + "\\Aspose.Total.lic";
                                doLog(LogLevel.Warning, nameClass, "DocumentConverterWorker.setAsposeLicense", "Pfad ist " + pathLized);
                                if (File.Exists(pathLized)) {
                                    lizenz.SetLicense(pathLized);
                                }
                                else {
                                    doLog(LogLevel.Error, nameClass, "DocumentConverterWorker.setAsposeLicense", "PDF -Lizenz nicht gefunden, Pfad ist " + pathLized);
                                    throw new FileNotFoundException("Aspose PDF LicensePath not found", exLic);
                                }
                            }
                            bLizenzPDFSet = true;
                        }
                    }
                }
                #endregion


            }
            catch (Exception ex) {
                // Catches any failure from any block, including the FileNotFoundException thrown
                // when the fallback file is missing. It logs the step code and all requested
                // flags, and does not rethrow, so callers learn of a failure only through the
                // result.
                doLog(LogLevel.Error, nameClass, "DocumentConverterWorker.setAsposeLicense", "ERROR: Lizenzfehler Aspose " + sFehlerStelle + " " + ex.Message);
                doLog(LogLevel.Error, nameClass, "DocumentConverterWorker.setAsposeLicense", "ERROR: Lizenz setzen für Word: " + bWord.ToString() + ", Cells: " + bCells.ToString() + ", Slides: " + bSlides.ToString()
                                                                    + ", EMail: " + bEMail.ToString() + ", PDF: "+ bPdf.ToString() 
                                                                    + ", OCR: " + bOCR.ToString() + ", Pdf-Kit: " + bPdfKit.ToString()
                                                                    );
                // 17 matches ConvertErrorCodes.ErrorLicenseAspose: NoError is 0, and the implicit
                // members after it count up one each, so ErrorLicenseAspose is 17.
                return (int) 17;
            }

            return iResult;
        }
        #endregion

        /// <summary>
        /// Result codes of the conversion. A member without an explicit value is one more than the
        /// member before it, so NotYetImplemented is 1 and ErrorHTML2PDF_XPS_2 is 52. Values 53 to
        /// 59 are unassigned.
        /// </summary>
        public enum ConvertErrorCodes {
            /// <summary>
            /// Negative, so it lies outside every numbered run below.
            /// </summary>
            UnknownError = -1,
            NoError = 0,
            NotYetImplemented,
            FormatNotRecognized,
            ErrorDoc2PDF_XPS,
            ErrorXLS2PDF_XPS,
            ErrorPPT2PDF_XPS,
            ErrorPPT2PDF_XPS_inner,
            ErrorMSG2PDF_XPS,
            ErrorPDF2XPS,
            ErrorPDFStream2XPS,
            ErrorIMG2JPG,
            ErrorPDFLocalFile,
            ErrorTargetFormat,
            ErrorTooManyPages,
            ErrorTimeOut,
            ErrorPPTX2PDF_XPS,
            ErrorPPT2PDF_XPS_ex,
            ErrorLicenseAspose,
            ErrorPDF2TIFF,
            ErrorDOC2TIFF,
            ErrorXLS2TIFF,
            ErrorPPT2TIFF,
            ErrorPPTX2TIFF,
            ErrorMSG2TIFF,
            ErrorPDF2TIFF2,
            ErrorPDF2TIFF3,
            ErrorPDF2XPS2,
            ErrorPDF2XPS3,
            ErrorPDF2TIFF4,
            ErrorTIF2JPG,
            ErrorGdPictureLicense,
            ErrorTiff2JPG2,
            ErrorTiff2JPG3,
            ErrorHtmlStream2TIF,
            ErrorXML2HTML_TIF_1,
            ErrorXML2HTML_TIF_2,
            ErrorHTMLStream2PDF_XPS,
            ErrorXML2HTML_PDF_XPS_1,
            ErrorXML2HTML_PDF_XPS_2,
            ErrorXML2HTML_PDF_XPS_3,
            ErrorNoFullText,
            ErrorFullTextEml,
            ErrorFullTextDoc,
            ErrorFullTextXls,
            ErrorFullTextPpt,
            ErrorFullTextEml2,
            ErrorFullTextPdf,
            ErrorFullTextImage1,
            ErrorFullTextImage2,
            ErrorPdf2Png,
            ErrorXPS2PDF,
            ErrorHTML2PDF_XPS_1,
            ErrorHTML2PDF_XPS_2,

            /// <summary>
            /// Starts a new run at 60, so this group runs from 60 up to Error_ConvertPDF2XPS_1 at
            /// 86. Inserting a member inside a run shifts every later value in that run, but not
            /// the explicitly numbered runs after it.
            /// </summary>
            Error_ConvertEMailAndAttach2PDF = 60,
            Error_generatePDFFromMailWithAttaches,
            Error_getEMailVolltextAndAttaches,
            Error_getMailFromMapiMessage_1,
            Error_getMailFromMapiMessage_2,

            Error_ConvertDoc2PDFStream_1,
            Error_ConvertDoc2PDFStream_2,
            Error_ConvertDoc2PDFStream_3,
            Error_ConvertDoc2PDFStream_4,
            Error_ConvertXls2PDFStream_1,
            Error_ConvertXls2PDFStream_2,
            Error_ConvertXls2PDFStream_3,
            Error_ConvertXls2PDFStream_4,
            Error_ConvertXls2PDFStream_5,
            Error_ConvertPpt2PDFStream_1,
            Error_ConvertPpt2PDFStream_2,
            Error_ConvertPpt2PDFStream_3,
            Error_ConvertPptX2PDFStream_1,
            Error_ConvertPptX2PDFStream_2,
            Error_ConvertMsgEml2PDFStream_1,
            Error_ConvertMsgEml2PDFStream_2,
            Error_ConvertImage2PDFStream_1,
            Error_ConvertImage2PDFStream_2,
            Error_ConvertImage2PDFStream_3,
            Error_ConvertImage2PDFStream_4,
            Error_ConvertImage2PDFStream_5,
            Error_ConvertPDF2XPS_1,

            /// <summary>
            /// Starts at 99, so Error_PdfTronOpen is 100 and the two ArchivDVD_Info members are 101
            /// and 102. Error_ThumbnailFormatNotSupported is fixed at 201.
            /// </summary>
            Error_SetLicenseGdPictureError = 99,
            Error_PdfTronOpen,
            ArchivDVD_Info_NothingToDo,
            ArchivDVD_Info_ConversionNotPossible,
            Error_ThumbnailFormatNotSupported = 201
        }

        /// <summary>
        /// Source formats are numbered in two runs: 1 to 7 first, then 21 to 31. Values 8 to 20 are
        /// unassigned, and 0 is the default of an unset field.
        /// </summary>
        public enum QuellFormat {
            NotSpecified = 0,
            Doc = 1,
            Xls = 2,
            Ppt = 3,
            Msg = 4,
            Oft = 5,
            Pdf = 6,
            PptX = 7,
            Gif = 21,
            Bmp = 22,
            Tif = 23,
            Jpg = 24,
            Csv = 25,
            Xml = 26,
            Txt = 27,
            Eml = 28,
            Xps = 29,
            Png = 30,
            Html = 31
        }

        /// <summary>
        /// Output formats are numbered 0 to 10 without gaps. NotSpecified is 0, the default of a
        /// field of this type, and EMailVolltextDaten.targetFormat starts at this value.
        /// </summary>
        public enum TargetFormat {
            NotSpecified = 0,
            Xps = 1,
            Xod = 2,
            Pdf = 3,
            Jpg = 4,
            Png = 5,
            Tif = 6,
            TifGdPicture = 7,
            PdfMitAttach = 8,
            XpsMitAttach = 9,
            PdfOhneAttach = 10
        }
    }
}
