/*
 * Converts PowerPoint presentations and Outlook MSG e-mails into TIFF files. It also supplies
 * helpers for the wider worker: extension-based source-format detection, archive target selection,
 * TIFF compression choice, deadline checks, stream and file copying, and once-per-process licence
 * registration. Each converter first rejects any target other than Tif, then requests its licences
 * through setAsposeLicense_ex, loads the source, checks the deadline and the page limit, and only
 * then writes the output. MSG files take a detour: the mail is rendered to HTML in memory and
 * handed to ConvertHtmlStream2Tif, which rasterises it with Aspose.Words. Converters return 0 on
 * success or a numeric failure code, and report the page count through a ref parameter. The
 * licence flags and the lock object are shared state, so each licence is set by the first call
 * that needs it and skipped afterwards.
 */
using Aspose.Email;
using Aspose.Pdf.Devices;
using System;
using System.IO;
using System.Text;

namespace Converter.Worker
{
    public sealed partial class DocumentConverterWorker : IDisposable
    {
        #region FormatwandlerFormat
        /// <summary>
        /// Returns 0 on success, 12 for a non-Tif target, the non-zero result of the licence call,
        /// 14 if the deadline has passed after loading, 13 when the slide count exceeds
        /// iMaxPageToAbort, and 21 on any exception. iPageCount is written before the limit test,
        /// so the caller also gets the slide count when 13 is returned.
        /// </summary>
        private int ConvertPPT2TIF(string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            int iRetCode = 0;
            // iStep marks how far the method got and is appended to the exception log: 0 means the
            // target check or licensing, 1 loading and counting, 2 saving.
            int iStep = 0;

            Aspose.Slides.Presentation pres = null;
            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ConvertPPT2TIF ");

                if (xFormat != TargetFormat.Tif)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                // Only the Slides licence is requested; once it is recorded as set in this
                // process, the call returns 0 without doing anything.
                iRetCode = setAsposeLicense_ex(false, false, true, false, false, false);
                if (iRetCode != 0)
                {
                    return iRetCode;
                }
                iStep++;

                // Loading runs to completion before any deadline test, so a slow load is only
                // detected as a timeout after it finishes.
                pres = new Aspose.Slides.Presentation(sInFile);

                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                // Each slide becomes one TIFF page, so the slide count is the page count.
                iPageCount = pres.Slides.Count;

                // The test is strictly greater-than: with iMaxPageToAbort at 10, a 10-slide deck
                // passes and an 11-slide deck returns 13.
                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ERROR: Zu viele Seiten " + iPageCount.ToString() + " / " + iMaxPageToAbort.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }
                iStep++;

                // The whole presentation is written as one multi-page TIFF; there is no deadline
                // test between counting and saving.
                pres.Save(sOutFile, Aspose.Slides.Export.SaveFormat.Tiff);
            }
            catch (Exception e)
            {
                String sErrText = e.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ConvertPPT2TIF ERROR: " + sErrText + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPT2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorPPT2TIFF;
            }
            finally
            {
                if (pres != null)
                {
                    pres.Dispose();
                }
            }

            return iRetCode;
        }
        /// <summary>
        /// Follows the same flow and codes as ConvertPPT2TIF, except that an exception returns 22,
        /// so the caller can tell a PPTX failure from a PPT one.
        /// </summary>
        private int ConvertPPTX2TIF(string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            int iRetCode = 0;
            int iStep = 0;

            Aspose.Slides.Presentation pres = null;
            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ConvertPPTX2TIF ");

                if (xFormat != TargetFormat.Tif)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }
                iRetCode = setAsposeLicense_ex(false, false, true, false, false, false);
                if (iRetCode != 0)
                {
                    return iRetCode;
                }
                iStep++;

                pres = new Aspose.Slides.Presentation(sInFile);
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                iPageCount = pres.Slides.Count;

                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ERROR: Zu viele Seiten " + iPageCount.ToString() + " / " + iMaxPageToAbort.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }
                iStep++;
                pres.Save(sOutFile, Aspose.Slides.Export.SaveFormat.Tiff);
            }
            catch (Exception e)
            {
                String sErrText = e.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ConvertPPT2TIF ERROR: " + sErrText + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPPTX2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorPPTX2TIFF;
            }
            finally
            {
                if (pres != null)
                {
                    pres.Dispose();
                }
            }

            return iRetCode;
        }
        /// <summary>
        /// Returns 12 for a non-Tif target, the licence call's code if it fails, and 23 for an
        /// exception while loading or rendering the mail. Otherwise it returns whatever
        /// ConvertHtmlStream2Tif returns (0, 13, 14 or 33), together with the page count that
        /// method sets.
        /// </summary>
        private int ConvertMSG2TIF(string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            int iRetCode = 0;
            int iStep = 0;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertMSG2TIF", "ConvertMSG2TIF ");

                if (xFormat != TargetFormat.Tif)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertMSG2TIF", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertMSG2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }
                // Both the Words and Email licences are requested. Email reads the MSG here, and
                // Words rasterises the rendered HTML in ConvertHtmlStream2Tif, which sets no
                // licence of its own.
                iRetCode = setAsposeLicense_ex(true, false, false, true, false, false);
                if (iRetCode != 0)
                {
                    return iRetCode;
                }
                iStep++;

                // Load a MSG file from disk or stream and create an instance of MailMessage class
                MsgLoadOptions msgoption = new MsgLoadOptions();
                // Unicode is given as the preferred encoding for the text parts of the message.
                msgoption.PrefferedTextEncoding = Encoding.Unicode;
                MailMessage message = MailMessage.Load(sInFile, msgoption);

                // Get the HTML output save options
                HtmlSaveOptions htmlSaveOptions = SaveOptions.DefaultHtml;
                htmlSaveOptions.EmbedResources = false;

                // Sender and recipient fields are written out with their complete e-mail
                // addresses.
                htmlSaveOptions.HtmlFormatOptions = HtmlFormatOptions.WriteCompleteEmailAddress;

                MemoryStream htmlstream = new MemoryStream();

                message.Save(htmlstream, htmlSaveOptions);
                // The rewind is required because Save leaves the position at the end, and the
                // Words loader reads from the current position; without it the loader would see no
                // content.
                htmlstream.Position = 0;

                // The same deadline and page limit are passed on, so the mail's page count is
                // measured after layout of the rendered HTML, not taken from the message itself.
                iRetCode = ConvertHtmlStream2Tif(htmlstream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
            }
            catch (Exception e)
            {
                String sErrText = e.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertMSG2TIF", "ConvertMSGTIF ERROR: " + sErrText + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertMSG2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorMSG2TIFF;
            }

            return iRetCode;
        }
        /// <summary>
        /// Rasterises an in-memory HTML stream to a TIFF file with Aspose.Words. It returns 14 if
        /// the deadline has passed after loading or again just before saving, 13 when the laid-out
        /// page count exceeds iMaxPageToAbort, 33 on any exception, and 0 otherwise. xFormat is
        /// only logged, so the caller must have checked it. The stream must be positioned at the
        /// start of its content.
        /// </summary>
        private int ConvertHtmlStream2Tif(MemoryStream sInStream, string sOutFile, TargetFormat xFormat
                                         , string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            int iRetCode = 0;
            // iStep in the error log means: 0 loading, 1 after counting pages, 2 building the save
            // options, 3 the second deadline test and the save, 4 clearing.
            int iStep = 0;

            try
            {
                Aspose.Words.Saving.TiffCompression xCompress;

                Aspose.Words.LoadOptions loadOptions = new Aspose.Words.LoadOptions();
                // Load as HTML
                loadOptions.LoadFormat = Aspose.Words.LoadFormat.Html;
                // The stream is decoded as UTF-8 and parsed with the HTML load format, whatever
                // produced it.
                loadOptions.Encoding = Encoding.UTF8;
                Aspose.Words.Document doc = new Aspose.Words.Document(sInStream, loadOptions);

                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2TIF", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2TIF", "ERRORINFO: InStream: Stream " + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                // PageCount lays out the document, so this value is the number of TIFF pages the
                // save will produce.
                iPageCount = doc.PageCount;
                iStep++;

                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2TIF", "ERROR: Zu viele Seiten " + iPageCount.ToString() + " / " + iMaxPageToAbort.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2TIF", "ERRORINFO: InStream: Stream " + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }

                iStep++;
                Aspose.Words.Saving.ImageSaveOptions imageSaveOptions = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff);
                // The TIFF compression is derived from sConvertInfo, the same string that is
                // passed through from the caller.
                xCompress = SetWordCompressionType(sConvertInfo);
                imageSaveOptions.TiffCompression = xCompress;

                // Pages are rendered as 24-bit RGB colour images.
                imageSaveOptions.PixelFormat = Aspose.Words.Saving.ImagePixelFormat.Format24BppRgb;

                iStep++;
                // A second deadline test comes here because loading, layout and option building
                // may have used up the time before the costly save.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2TIF", "ERROR: Timeout II aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2TIF", "ERRORINFO: InStream: Stream " + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                doc.Save(sOutFile, imageSaveOptions);

                iStep++;
                // Clearing the sections after the save empties the document; this step is not
                // reached if Save throws.
                doc.Sections.Clear();
            }
            catch (Exception e)
            {
                String sErrText = e.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2TIF", "ConvertHtmlStream2TIF ERROR: " + sErrText + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2TIF", "ERRORINFO: InStream - Stream: " + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorHtmlStream2TIF;
            }

            return iRetCode;
        }
        #endregion

        #region Helper
        /// <summary>
        /// Maps the first character of s to a TIFF compression for Aspose.Pdf devices: 0 gives
        /// CCITT3, 1 CCITT4, 2 LZW, 3 none and 4 RLE. Anything else, including null or empty input,
        /// gives LZW. Example: "1;300dpi" is cut to "1" and returns CCITT4, while null becomes " "
        /// and returns LZW.
        /// </summary>
        private CompressionType SetPDFCompressionType(string s)
        {
            if (s == null)
            {
                s = " ";
            }
            // Only the first character matters, so the rest of s can carry other settings without
            // affecting the choice.
            if (s.Length >= 1)
            {
                s = s.Substring(0, 1);
            }
            else
            {
                s = " ";
            }
            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.SetPDFCompressionType", "Start mit " + s);

            if (s.StartsWith("0"))
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.SetPDFCompressionType", "Return mit CCITT3");
                return Aspose.Pdf.Devices.CompressionType.CCITT3;
            }
            else if (s.StartsWith("1"))
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.SetPDFCompressionType", "Return mit CCITT4");
                return Aspose.Pdf.Devices.CompressionType.CCITT4;
            }
            else if (s.StartsWith("2"))
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.SetPDFCompressionType", "Return mit LZW");
                return Aspose.Pdf.Devices.CompressionType.LZW;
            }
            else if (s.StartsWith("3"))
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.SetPDFCompressionType", "Return mit None");
                return Aspose.Pdf.Devices.CompressionType.None;
            }
            else if (s.StartsWith("4"))
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.SetPDFCompressionType", "Return mit RLE");
                return Aspose.Pdf.Devices.CompressionType.RLE;
            }
            else
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.SetPDFCompressionType", "Return mit Default LZW");
                return Aspose.Pdf.Devices.CompressionType.LZW;
            }
        }
        /// <summary>
        /// Wraps GetFileFormatStatic so that any exception, such as a null sFile failing in
        /// ToUpper, is logged and turned into NotSpecified instead of reaching the caller.
        /// </summary>
        private QuellFormat GetFileFormat(string sFile)
        {
            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.GetFileFormat", "GetFileFormat  ");
                return GetFileFormatStatic(sFile);
            }
            catch (Exception e)
            {
                String sErrText = e.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFileFormat", "GetFileFormat ERROR: " + sErrText + ", File " + sFile);
                return QuellFormat.NotSpecified;
            }
        }
        /// <summary>
        /// Detection goes purely by file name extension and never looks at file content; a null
        /// argument throws.
        /// </summary>
        private static QuellFormat GetFileFormatStatic(string sFile)
        {
            // Upper-casing makes the match case-insensitive: "Report.docx" becomes "REPORT.DOCX"
            // and maps to Doc.
            sFile = sFile.ToUpper();

            // NotSpecified is returned when no extension matches, for example for ".ZIP" or a name
            // with no extension.
            QuellFormat iQF = QuellFormat.NotSpecified;

            // Every test is independent and no extension listed here is a suffix of another, so at
            // most one branch fires; for example "X.DOCX" does not end with ".DOC".
            if (sFile.EndsWith(".ODT"))
            {
                iQF = QuellFormat.Doc;
            }
            if (sFile.EndsWith(".ODS"))
            {
                iQF = QuellFormat.Xls;
            }
            if (sFile.EndsWith(".ODP"))
            {
                iQF = QuellFormat.Ppt;
            }

            // CSV files are classified as Txt, not as Csv.
            if (sFile.EndsWith(".CSV"))
            {
                iQF = QuellFormat.Txt;
            }
            if (sFile.EndsWith(".TXT"))
            {
                iQF = QuellFormat.Txt;
            }

            if (sFile.EndsWith(".DOCM"))
            {
                iQF = QuellFormat.Doc;
            }
            if (sFile.EndsWith(".XLSM"))
            {
                iQF = QuellFormat.Xls;
            }
            if (sFile.EndsWith(".XML"))
            {
                iQF = QuellFormat.Xml;
            }

            if (sFile.EndsWith(".DOC"))
            {
                iQF = QuellFormat.Doc;
            }
            if (sFile.EndsWith(".DOCX"))
            {
                iQF = QuellFormat.Doc;
            }
            if (sFile.EndsWith(".RTF"))
            {
                iQF = QuellFormat.Doc;
            }
            if (sFile.EndsWith(".OFT"))
            {
                iQF = QuellFormat.Oft;
            }

            if (sFile.EndsWith(".XLS"))
            {
                iQF = QuellFormat.Xls;
            }
            if (sFile.EndsWith(".XLSX"))
            {
                iQF = QuellFormat.Xls;
            }
            if (sFile.EndsWith(".PPT"))
            {
                iQF = QuellFormat.Ppt;
            }
            if (sFile.EndsWith(".PPTX"))
            {
                iQF = QuellFormat.PptX;
            }
            if (sFile.EndsWith(".MSG"))
            {
                iQF = QuellFormat.Msg;
            }
            if (sFile.EndsWith(".EML"))
            {
                iQF = QuellFormat.Eml;
            }
            // EMF files are not classified as a supported source format.
            if (sFile.EndsWith(".EMF"))
            {
                iQF = QuellFormat.NotSpecified;
            }
            if (sFile.EndsWith(".PDF"))
            {
                iQF = QuellFormat.Pdf;
            }
            if (sFile.EndsWith(".GIF"))
            {
                iQF = QuellFormat.Gif;
            }
            if (sFile.EndsWith(".BMP"))
            {
                iQF = QuellFormat.Bmp;
            }
            // .HTM maps to Doc while .HTML maps to Html, so the two take different routes
            // downstream.
            if (sFile.EndsWith(".HTM"))
            {
                iQF = QuellFormat.Doc;
            }
            if (sFile.EndsWith(".HTML"))
            {
                iQF = QuellFormat.Html;
            }
            if (sFile.EndsWith(".TIF"))
            {
                iQF = QuellFormat.Tif;
            }
            if (sFile.EndsWith(".TIFF"))
            {
                iQF = QuellFormat.Tif;
            }
            if (sFile.EndsWith(".JPG"))
            {
                iQF = QuellFormat.Jpg;
            }
            if (sFile.EndsWith(".JPEG"))
            {
                iQF = QuellFormat.Jpg;
            }
            if (sFile.EndsWith(".XPS"))
            {
                iQF = QuellFormat.Xps;
            }
            if (sFile.EndsWith(".PNG"))
            {
                iQF = QuellFormat.Png;
            }

            return iQF;
        }
        /// <summary>
        /// Decides how a source is stored on the archive medium. It returns 0 when the file must be
        /// converted (GIF and BMP to JPG; office formats, mails, text and HTML to PDF) and 101 when
        /// the file is kept as it is (JPG, PDF, TIF). Every other format returns 102 to abort,
        /// including Xml, Eml, Xps and Png. targetFormat is set only with code 0, and sExt is set
        /// for 0 and 101. Example: Tif gives 101, ".TIF" and NotSpecified.
        /// </summary>
        private int GetTargetFormatForArchivDVD(QuellFormat quellFormat, ref TargetFormat targetFormat, out string sExt)
        {
            int iRetCode = 0;

            // Both outputs are reset first, so a value passed in by ref never survives a 101 or
            // 102 result.
            targetFormat = TargetFormat.NotSpecified;
            sExt = "";

            switch (quellFormat)
            {
                case QuellFormat.Gif:
                case QuellFormat.Bmp:
                    targetFormat = TargetFormat.Jpg;
                    sExt = ".JPG";
                    iRetCode = 00;
                    break;
                case QuellFormat.Doc:
                case QuellFormat.Xls:
                case QuellFormat.Ppt:
                case QuellFormat.Msg:
                case QuellFormat.Oft:
                case QuellFormat.PptX:
                case QuellFormat.Csv:
                case QuellFormat.Txt:
                case QuellFormat.Html:
                    targetFormat = TargetFormat.Pdf;
                    sExt = ".PDF";
                    iRetCode = 00;
                    break;
                case QuellFormat.Jpg:
                    sExt = ".JPG";
                    iRetCode = (int)ConvertErrorCodes.ArchivDVD_Info_NothingToDo;
                    break;
                case QuellFormat.Pdf:
                    sExt = ".PDF";
                    iRetCode = (int)ConvertErrorCodes.ArchivDVD_Info_NothingToDo;
                    break;
                case QuellFormat.Tif:
                    sExt = ".TIF";
                    iRetCode = (int)ConvertErrorCodes.ArchivDVD_Info_NothingToDo;
                    break;
                case QuellFormat.NotSpecified:
                    //Abbruch
                    iRetCode = (int)ConvertErrorCodes.ArchivDVD_Info_ConversionNotPossible;
                    break;
                default:
                    //Abbruch
                    iRetCode = (int)ConvertErrorCodes.ArchivDVD_Info_ConversionNotPossible;
                    break;
            }
            return iRetCode;
        }
        /// <summary>
        /// Reads the stream as text from its current position to the end, so any rewind is the
        /// caller's job. Closing the reader also closes inStream, so the stream cannot be used
        /// afterwards. On failure the error is logged and sOutString stays empty.
        /// </summary>
        private void WriteStream2String(System.IO.MemoryStream inStream, out string sOutString)
        {
            sOutString = "";
            String sErrText;
            try
            {
                var stext  = new System.IO.StreamReader(inStream);
                sOutString = stext.ReadToEnd();
                stext.Close();
            }
            catch (System.Exception e)
            {
                sErrText = e.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.WriteStream2String", "WriteStream2String ERROR: " + sErrText);
            }
        }
        /// <summary>
        /// Copies the whole buffer of inStream to sOutFile, because WriteTo ignores the stream's
        /// Position. A null inStream only opens and closes the file. Errors are logged, not thrown,
        /// so the caller receives no signal of failure.
        /// </summary>
        private void WriteStream2File(System.IO.MemoryStream inStream, String sOutFile)
        {
            String sErrText;
            //	Open the file.
            try
            {
                using (FileStream fsOut = System.IO.File.Create(sOutFile))
                {
                    if (inStream != null)
                    {
                        inStream.WriteTo(fsOut);
                        fsOut.Flush();
                    }
                    fsOut.Close();
                    fsOut.Dispose();
                }
            }
            catch (System.Exception e)
            {
                sErrText = e.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.WriteStream2File", "WriteStream2File ERROR: " + sErrText + ", File: " + sOutFile);
            }
        }
        /// <summary>
        /// Loads a file entirely into a new MemoryStream sized to the file length. The stream is
        /// returned at position 0, because reading into its buffer does not move the position.
        /// Returns null on any error, so callers must check for null.
        /// </summary>
        private MemoryStream ReadFile2Stream(String sInFile)
        {
            String sErrText;
            //	Open the file.
            try
            {
                System.IO.MemoryStream outSt = new System.IO.MemoryStream();
                using (System.IO.FileStream fsIn = System.IO.File.OpenRead(sInFile))
                {
                    // SetLength enlarges the internal buffer first, so GetBuffer has room for the
                    // whole file.
                    outSt.SetLength(fsIn.Length);
                    fsIn.Read(outSt.GetBuffer(), 0, (int)fsIn.Length);
                    outSt.Flush();

                    fsIn.Close();

                    return outSt;
                }
            }
            catch (System.Exception e)
            {
                sErrText = e.Message;
                return null;
            }
        }
        /// <summary>
        /// Compares against local time strictly, so a call at exactly the deadline still counts as
        /// in time.
        /// </summary>
        private bool isTimeOver(DateTime iTimeOver)
        {
            if (DateTime.Now > iTimeOver)
            {
                return true;
            }
            return false;
        }

        //Logging
        private void doLog(int logML, string sName, string sText, string sInfo)
        {
            // Callers throughout use level 1 for progress messages and level 3 for errors; nothing
            // is handled unless bLoggingIsActive is set.
            if (bLoggingIsActive)
            {
                switch (logML)
                {
                    case LogMessageLevelInformation:
                        break;
                    case LogMessageLevelWarning:
                        break;
                    case LogMessageLevelError:
                        break;
                }
            }
        }
        private void doLogForce(string sName, string sText, string sInfo)
        {
            if (bLoggingIsActive)
            {
            }
        }

        //globale Lizenzen setzen
        private int setGdPictureLicense()
        {
            // Registers the GdPicture keys once per process. Returns 0 if the keys were
            // registered, or were handled by an earlier call, and 99 if a registration returned
            // false or threw.
            int iRetCode = 0;
            String sStep;
            bool bRes = true;
            // sStep records the last step reached and is appended to the log if registration
            // throws.
            sStep = "000";

            // Once the flag is set, the method returns at once without taking the lock.
            if (bLizenzGdPictureSet)
            {
                return iRetCode;
            }

            lock (GdPictureLizenz_LockObject)
            {
                sStep = "001";
                GdPicture14.LicenseManager licM = new GdPicture14.LicenseManager();

                try
                {
                    sStep = "005";
                    // Each later key is registered only if the previous one succeeded, so the
                    // first false stops the chain and leads to 99.
                    bRes = licM.RegisterKEY("GDPICTURE-LICENSE-KEY-1");
                    sStep = "006";
                    if (bRes)
                    {
                        bRes = licM.RegisterKEY("GDPICTURE-LICENSE-KEY-2");
                    }

                    sStep = "007";
                    if (bRes)
                    {
                        bRes = licM.RegisterKEY("GDPICTURE-LICENSE-KEY-3");
                    }
                }
                catch (Exception e)
                {
                    doLog(3, nameClass, "DocumentConverterWorker.setGdPictureLicense", "ERROR: GdPicture-Lizenz: " + e.Message + ": " + sStep);
                    bRes = false;
                }
                // The flag is set whether or not the keys were accepted, so only this first call
                // can report 99; every later call returns 0 at the early return.
                bLizenzGdPictureSet = true;
            }

            if (!bRes)
            {
                doLog(3, nameClass, "DocumentConverterWorker.setGdPicctureLicense", "Ergebnis ok: " + bRes.ToString());
                iRetCode = 99;
            }

            doLog(1, nameClass, "DocumentConverterWorker.setGdPicctureLicense", "Lizenz gesetzt ");
            return iRetCode;
        }
        /// <summary>
        /// Sets the Aspose licences for the requested products, skipping any already recorded in
        /// the bLizenz…Set flags. Returns 0 on success, or -1 if any licence fails its IsLicensed
        /// check. Example: ConvertMSG2TIF asks for Words and Email; the first call sets both and
        /// records both flags, and on the next call both requests are cleared and nothing is done.
        /// </summary>
        private int setAsposeLicense_ex(bool bWord, bool bCells, bool bSlides, bool bMail, bool bPdf, bool bOcr)
        {
            int iRetCode = 0;
            // Requests for products already licensed in this process are dropped, so repeated
            // calls do no work.
            if (bLizenzCellsSet)
            {
                bCells = false;
            }
            if (bLizenzEMailSet)
            {
                bMail = false;
            }
            if (bLizenzPDFSet)
            {
                bPdf = false;
            }
            if (bLizenzSlidesSet)
            {
                bSlides = false;
            }
            if (bLizenzWordSet)
            {
                bWord = false;
            }
            if (bLizenzOCRSet)
            {
                bOcr = false;
            }
            if (bWord || bCells || bMail || bPdf || bSlides || bOcr)
            {
                if (bCells)
                {
                    // Each product's licence object goes through the shared helper; then a fresh
                    // object or document is asked whether the licence is active.
                    TORDEREL.Tools.AsposeLicense.Aspose_SetLicense.setAsposeLicense(new Aspose.Cells.License());
                    var workbook = new Aspose.Cells.Workbook();
                    if (!workbook.IsLicensed)
                    {
                        iRetCode = -1;
                    }
                }
                if (bMail)
                {
                    TORDEREL.Tools.AsposeLicense.Aspose_SetLicense.setAsposeLicense(new Aspose.Email.License());
                    var license = new Aspose.Email.License();
                    if (!license.IsLicensed)
                    {
                        iRetCode = -1;
                    }
                }
                if (bPdf)
                {
                    TORDEREL.Tools.AsposeLicense.Aspose_SetLicense.setAsposeLicense(new Aspose.Pdf.License());
                    // For PDF the check uses the static Document.IsLicensed property.
                    if (!Aspose.Pdf.Document.IsLicensed)
                    {
                        iRetCode = -1;
                    }
                }
                if (bSlides)
                {
                    TORDEREL.Tools.AsposeLicense.Aspose_SetLicense.setAsposeLicense(new Aspose.Slides.License());
                    var license = new Aspose.Slides.License();
                    if (!license.IsLicensed())
                    {
                        iRetCode = -1;
                    }
                }
                if (bWord)
                {
                    TORDEREL.Tools.AsposeLicense.Aspose_SetLicense.setAsposeLicense(new Aspose.Words.License());
                    var license = new Aspose.Words.License();
                    if (!license.IsLicensed)
                    {
                        iRetCode = -1;
                    }
                }
            }
            // Flags are recorded only when every requested product succeeded. If one fails, none
            // of this call's products are marked, so all of them are tried again on the next call.
            if (iRetCode == 0)
            {
                if (bCells)
                {
                    bLizenzCellsSet = true;
                }
                if (bMail)
                {
                    bLizenzEMailSet = true;
                }
                if (bPdf)
                {
                    bLizenzPDFSet = true;
                }
                if (bSlides)
                {
                    bLizenzSlidesSet = true;
                }
                if (bWord)
                {
                    bLizenzWordSet = true;
                }
                // The OCR request triggers no licensing call above; it only sets its flag here.
                if (bOcr)
                {
                    bLizenzOCRSet = true;
                }
            }
            return iRetCode;
        }
        #endregion
    }
}
