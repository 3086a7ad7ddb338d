/*
 * Converts word-processing, spreadsheet, slide and plain-text files into PDF, XPS or XOD output,
 * and extracts the full text from mails and PDFs. Each routine returns 0 or a numeric error code
 * rather than throwing. Every routine calls setAsposeLicense_ex first and passes any nonzero
 * result straight back. Xps and Pdf are usually saved directly by the library that loaded the
 * source, while Xod is always rendered to a PDF in a MemoryStream and handed to
 * ConvertPDFStream2XPS. An iErrStep counter advances between steps so the error log shows how far
 * a routine got. ConvertPPT2PDF_XPS retries through ConvertPPT2PDF_XPS_ex when it throws.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Email;
using Aspose.Pdf.Text;
using Aspose.Slides;
using Aspose.Slides.Export;
using Aspose.Words;
using Document = Aspose.Words.Document;
using LoadFormat = Aspose.Words.LoadFormat;
using LoadOptions = Aspose.Words.LoadOptions;
using SaveFormat = Aspose.Words.SaveFormat;
using SaveOptions = Aspose.Email.SaveOptions;

namespace Converter.Worker
{
    public sealed partial class DocumentConverterWorker : System.IDisposable
    {
        /// <summary>
        /// Extracts the plain text of an EML or MSG mail in three steps: it renders the mail to
        /// MHTML in memory, loads that MHTML with Aspose.Words and saves it as text. iPageCount
        /// receives the page count from the Words layout of the rendered mail. The quellFormat
        /// argument is not read, because the file extension decides the mail format. Returns 0 on
        /// success and 41 when a load, render or save step throws. Returns 45 when something
        /// outside the inner try throws, such as the opening log call or the licence call.
        /// </summary>
        private int GetFullText_Eml(String sInFile, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, QuellFormat quellFormat, out String sFullText)
        {
            // mailstream holds the MHTML rendering and newstream holds the text output; both exist
            // only for this call.
            MemoryStream mailstream = new System.IO.MemoryStream();
            MemoryStream newstream = new System.IO.MemoryStream();
            int iRc = 0;
            int iErrStep = 0;
            sFullText = "";
            try
            {
                doLog(ID_LOG_INFO, nameClass, "DocumentConverterWorker.GetFullText_Eml", "GetFullText_Eml ");

                // The fifth flag is true in every licence call in this file. A nonzero result is
                // returned as is, before any mail is opened and while iErrStep is still 0.
                iRc = setAsposeLicense_ex(true, false, false, true, true, false);
                if (iRc != 0)
                {
                    return iRc;
                }
                iErrStep++;

                try
                {
                    // ToUpper makes the check case-insensitive: "Inbox.Eml" is read as Eml, while
                    // "a.msg" and any other extension, even ".txt", are read as Msg.
                    QuellFormat myQuellFormat = System.IO.Path.GetExtension(sInFile).ToUpper() == ".EML" ? QuellFormat.Eml : QuellFormat.Msg;
                    MailMessage mailMessage = getMailMessage(sInFile, null, myQuellFormat);

                    // DefaultMhtml options with the MHtmlFormat save type write the mail as a
                    // single MHTML stream, which Aspose.Words then opens with LoadFormat.Mhtml.
                    SaveOptions so = SaveOptions.DefaultMhtml;
                    so.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    mailMessage.Save(mailstream, so);
                    // Save leaves the position at the end of the stream, so it is rewound to let
                    // the Document constructor read from the start.
                    mailstream.Position = 0;

                    LoadOptions lo = new LoadOptions();
                    lo.LoadFormat = LoadFormat.Mhtml;
                    Document doc = new Document(mailstream, lo);
                    // The page count comes from the Words layout of the MHTML rendering; it is
                    // reported to the caller but is not compared with iMaxPageToAbort here.
                    iPageCount = doc.PageCount;
                    doc.Save(newstream, SaveFormat.Text);

                    // newstream is rewound so WriteStream2String reads the saved text from its
                    // first byte.
                    newstream.Position = 0;
                    WriteStream2String(newstream, out sFullText);

                    // Clearing the sections empties the loaded document once its text has been
                    // copied into sFullText.
                    doc.Sections.Clear();
                    newstream.Dispose();
                    
                    return 0;
                }
                catch (Exception ex)
                {
                    // Any failure in the load, render or save steps lands here. iErrStep is 1 by
                    // then, so the logged step only shows that the licence call succeeded.
                    mailstream.Dispose();
                    String sError = ex.Message;
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.GetFullText_Eml", "GetFullText_Eml ERROR: " + sError + " - " + iErrStep.ToString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.GetFullText_Eml", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorFullTextEml;
                }
            }
            catch (Exception ex)
            {
                // Reached only for exceptions outside the inner try, including any thrown by the
                // logging inside the inner catch.
                String sError = ex.Message;
                mailstream.Dispose();
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.GetFullText_Eml", "GetFullText_Eml ERROR: " + sError + " - " + iErrStep.ToString());
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.GetFullText_Eml", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorFullTextEml2;
            }
        }
        /// <summary>
        /// Extracts all text from a PDF with a TextAbsorber that visits every page, and reports the
        /// page count from doc.Pages.Count. iMaxPageToAbort, iTimeOver and quellFormat are not
        /// checked here; the first two appear only in the error log. Any exception returns
        /// ERRCODE_PDF_2FULLTEXT2.
        /// </summary>
        private int GetFullText_Pdf(String sInFile, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, QuellFormat quellFormat, out String sFullText)
        {
            Aspose.Pdf.Document doc = null;
            int iRc = 0;
            int iErrStep = 0;
            sFullText = "";
            try
            {
                doLog(ID_LOG_INFO, nameClass, "DocumentConverterWorker.GetFullText_Pdf", "GetFullText_Pdf ");

                iRc = setAsposeLicense_ex(false, false, false, false, true, false);
                if (iRc != 0)
                {
                    return iRc;
                }
                iErrStep++;

                doc = new Aspose.Pdf.Document(sInFile);
                iPageCount = doc.Pages.Count;
                TextAbsorber mTA = new TextAbsorber();
                // Accept on the page collection lets the absorber collect text from each page in
                // order, so mTA.Text holds the text of the whole document.
                doc.Pages.Accept(mTA);
                sFullText = mTA.Text;
                // The PDF is disposed once its text and page count have been read.
                doc.Dispose();
                return 0;
            }
            catch (Exception ex)
            {
                String sError = ex.Message;
                if (doc != null)
                {
                    doc.Dispose();
                }
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.GetFullText_Pdf", "GetFullText_Pdf ERROR: " + sError + " - " + iErrStep.ToString());
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.GetFullText_Pdf", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)error_code.ERRCODE_PDF_2FULLTEXT2;
            }
        }
        /// <summary>
        /// Opens the input read-only and creates or truncates the output file, then delegates to
        /// the stream overload. The using blocks close both files when that overload returns or
        /// throws.
        /// </summary>
        private int ConvertPDF2XPS_aspose(String sInFile, String sOutFile, TargetFormat xFormat, String sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, QuellFormat quellFormat)
        {
            using (Stream stFileInput = File.Open(sInFile, System.IO.FileMode.Open, FileAccess.Read))
            {
                using (Stream stFileOutput = File.Open(sOutFile, System.IO.FileMode.Create, FileAccess.Write))
                {
                    return ConvertPDF2XPS_aspose(stFileInput, stFileOutput, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver, quellFormat);
                }
            }
        }
        /// <summary>
        /// Loads a PDF from streamIn and writes it to streamOut as XPS. xFormat, iPageCount,
        /// iMaxPageToAbort and iTimeOver are not used. No exception is caught, so a failed load or
        /// save propagates to the caller. Returns the licence result, which is always 0 once the
        /// save is reached.
        /// </summary>
        private int ConvertPDF2XPS_aspose(Stream streamIn, Stream streamOut, TargetFormat xFormat, String sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, QuellFormat quellFormat)
        {
            int iRc = setAsposeLicense_ex(true, false, false, false, true, false);
            if (iRc != 0)
            {
                return iRc;
            }
            Aspose.Pdf.Document doc = new Aspose.Pdf.Document(streamIn);
            doc.Save(streamOut, Aspose.Pdf.SaveFormat.Xps);
            return iRc;
        }

        /// <summary>
        /// Validates the target, sets the licence and loads sInFile into an Aspose.Words Document.
        /// It then strips macros and smart tags, updates fields and checks the page limit. doc is
        /// set to null first, so it stays null when the target or licence check fails. After a
        /// timeout or too many pages, doc already holds the loaded document while a nonzero code is
        /// returned. Returns 0 when doc is ready to save.
        /// </summary>
        private int loadAspose(out Document doc, TargetFormat xFormat, QuellFormat quellFormat, String sInFile, DateTime iTimeOver, ref int iPageCount, int iMaxPageToAbort)
        {
            int iRc = 0;
            doc = null;
            // Only Xps, Pdf and Xod are accepted; any other target returns ERRCODE_INIT_TARGETTYPE
            // before the licence call, without logging.
            switch (xFormat)
            {
                case TargetFormat.Xps:
                case TargetFormat.Pdf:
                case TargetFormat.Xod:
                    break;
                default:
                    return (int)error_code.ERRCODE_INIT_TARGETTYPE;
            }


            iRc = setAsposeLicense_ex(true, false, false, false, true, false);
            if (iRc != 0)
            {
                return iRc;
            }
            // Plain text is not opened directly. Each line becomes its own paragraph in a new
            // document, which is saved as Doc into memory and reloaded, so the rest of the method
            // treats it like any Word file.
            if (quellFormat == QuellFormat.Txt)
            {
                DocumentBuilder builder = new DocumentBuilder();
                // Encoding.Default is the system ANSI code page, so the text is decoded with it
                // unless the file starts with a byte order mark, which this StreamReader
                // constructor detects.
                using (StreamReader sr = new StreamReader(sInFile, System.Text.Encoding.Default))
                {
                    string sLine;
                    // ReadLine strips the line breaks and Writeln adds one paragraph per line, so
                    // an empty file yields a document with no written lines.
                    while ((sLine = sr.ReadLine()) != null)
                    {
                        builder.Writeln(sLine);
                    }
                }
                using (Stream sb = new MemoryStream())
                {
                    builder.Document.Save(sb, Aspose.Words.SaveFormat.Doc);
                    sb.Position = 0;
                    doc = new Document(sb);
                }
            }
            else
            {
                doc = new Document(sInFile);
            }

            // The deadline is checked only here, after loading. The load itself is not
            // interrupted, and a deadline that had already passed before the call is noticed only
            // at this point.
            if (isTimeOver(iTimeOver))
            {
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", Format: " + xFormat.ToString() + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)error_code.ERRCODE_TIMEOUT;
            }

            // Macros and smart tags are removed and fields updated before PageCount is read, so
            // the count reflects the updated field results.
            doc.RemoveMacros();
            doc.RemoveSmartTags();
            doc.UpdateFields();
            iPageCount = doc.PageCount;
            // The limit is strict: with iMaxPageToAbort 10, a 10-page document passes and an
            // 11-page one returns ERRCODE_TOOMANYPAGES.
            if ((iPageCount) > (iMaxPageToAbort))
            {
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ERROR: Zu viele Seiten " + iPageCount.ToString() + " / " + iMaxPageToAbort.ToString());
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", Format: " + xFormat.ToString() + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)error_code.ERRCODE_TOOMANYPAGES;
            }
            return iRc;
        }

        /// <summary>
        /// Converts a word-processing or text file, loaded through loadAspose, to the requested
        /// target, optionally writing a thumbnail first. Xps and Pdf are saved straight to sOutFile
        /// and return ERRCODE_NA. Xod goes through an in-memory PDF and ConvertPDFStream2XPS, whose
        /// result is returned. Any exception returns ERRCODE_ASOPSE_2FULLTEXT2.
        /// </summary>
        private int ConvertDoc2PDF_XPS(String sInFile, String sOutFile, TargetFormat xFormat, String sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, QuellFormat quellFormat
            , String thumbnailFileName
            , int thumbX
            , int thumbY
            , int thumbQ
            , out int thumbRc
            )
        {
            MemoryStream pdfstream = new System.IO.MemoryStream();
            MemoryStream newstream = new System.IO.MemoryStream();
            int iRc = 0;
            // thumbRc stays -1 when no thumbnail is requested or when a failure comes before the
            // thumbnail step.
            thumbRc = -1;
            int iErrStep = 0;
            
            try
            {
                doLog(ID_LOG_INFO, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ConvertDoc2PDF_XPS ");
                
                iErrStep++;
                Document doc;
                // Any nonzero code from loadAspose, such as ERRCODE_TIMEOUT or
                // ERRCODE_TOOMANYPAGES, is returned unchanged.
                iRc = loadAspose(out doc, xFormat, quellFormat, sInFile, iTimeOver, ref iPageCount, iMaxPageToAbort);
                if (iRc != 0) {
                    return iRc;
                }
                iErrStep++;

                // The thumbnail is rendered from the loaded document before the main save. Its
                // result is kept only in thumbRc and does not affect iRc.
                if (thumbnailFileName != null)
                {
                    thumbRc = getThumbnailViaAsposeWords(doc, thumbnailFileName, thumbX, thumbY, thumbQ);
                }

                iErrStep++;
                // iErrStep reads 3 during the Xps save and 4 during the Pdf save, which identifies
                // the failing target in the log.
                if (xFormat == TargetFormat.Xps)
                {
                    doc.Save(sOutFile, Aspose.Words.SaveFormat.Xps);
                    doc.Sections.Clear();
                    pdfstream.Dispose();
                    newstream.Dispose();
                    return (int)error_code.ERRCODE_NA;
                }
                iErrStep++;
                if (xFormat == TargetFormat.Pdf)
                {
                    doc.Save(sOutFile, Aspose.Words.SaveFormat.Pdf);
                    doc.Sections.Clear();
                    pdfstream.Dispose();
                    newstream.Dispose();
                    return (int)error_code.ERRCODE_NA;
                }
                iErrStep++;
                // Xod output is produced from a PDF rendering held in pdfstream; iErrStep is 5
                // while this save runs.
                doc.Save(pdfstream, Aspose.Words.SaveFormat.Pdf);
                                
                // This second deadline check catches time spent on the PDF rendering before the
                // stream is handed on.
                if (isTimeOver(iTimeOver))
                {
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ERROR: Timeout aufgetreten 2 " + iTimeOver.ToLongTimeString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    pdfstream.Dispose();
                    newstream.Dispose();
                    return (int)error_code.ERRCODE_TIMEOUT;
                }

                iErrStep++;
                // ConvertPDFStream2XPS receives the same xFormat (Xod) and iPageCount by ref, and
                // its code becomes this method's result.
                iRc = ConvertPDFStream2XPS(pdfstream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                iErrStep++;

                doc.Sections.Clear();
            }
            catch (Exception ex)
            {
                // All exceptions, from loading through conversion, return
                // ERRCODE_ASOPSE_2FULLTEXT2. A logged step of 5, for example, points at the
                // in-memory PDF save.
                String sError = ex.Message;
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ConvertDoc2PDF_XPS ERROR: " + sError + " - " + iErrStep.ToString());
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertDoc2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                pdfstream.Dispose();
                newstream.Dispose();
                return (int)error_code.ERRCODE_ASOPSE_2FULLTEXT2;
            }
            pdfstream.Dispose();
            newstream.Dispose();
            return iRc;
        }
    #region Excel
        /// <summary>
        /// Converts a spreadsheet with Aspose.Cells after removing its macros. Xps is rendered
        /// directly after a page-limit check. Pdf is saved to sOutFile and its page count is read
        /// afterwards. Xod goes through an in-memory PDF and ConvertPDFStream2XPS. Any exception
        /// returns ERRCODE_EXCEL_ASPOSE after logging the step reached.
        /// </summary>
        private int ConvertXLS2PDF_XPS(String sInFile, String sOutFile, TargetFormat xFormat, String sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, QuellFormat quellFormat)
        {
            int iRc = 0;
            int iErrStep = 0;
            doLog(ID_LOG_INFO, nameClass, "DocumentConverterWorker.ConvertXLS2PDF_XPS", "ConvertXLS2PDF_XPS ");
            // Unlike in loadAspose, an unsupported target is logged before ERRCODE_INIT_TARGETTYPE
            // is returned.
            switch (xFormat)
            {
                case TargetFormat.Xps:
                case TargetFormat.Pdf:
                case TargetFormat.Xod:
                    break;
                default:
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXLS2PDF_XPS", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXLS2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)error_code.ERRCODE_INIT_TARGETTYPE;
            }
            iRc = setAsposeLicense_ex(false, true, false, false, true, false);
            if (iRc != 0)
            {
                return iRc;
            }
            iErrStep++;

            MemoryStream pdfstream = new MemoryStream();
            try
            {
                iErrStep++;
                // Loading and macro removal run with iErrStep 2, so a log ending in "- 2" points
                // at a workbook that could not be read.
                Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(sInFile);
                workbook.RemoveMacro();

                // The deadline is checked after loading, before any rendering starts.
                if (isTimeOver(iTimeOver))
                {
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXls2PDF_XPS", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXLS2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    pdfstream.Dispose();
                    return (int)error_code.ERRCODE_TIMEOUT;
                }
                // iPageCount is reset to 0 before the target-specific branches set it.
                iPageCount = 0;
                Aspose.Cells.Rendering.ImageOrPrintOptions ip = new Aspose.Cells.Rendering.ImageOrPrintOptions();
                iErrStep++;
                ip.SaveFormat = Aspose.Cells.SaveFormat.Pdf;
                // For Xps, WorkbookRender lays out all sheets with Xps options. Its PageCount is
                // checked against the limit before ToImage writes the whole workbook to sOutFile.
                if (xFormat == TargetFormat.Xps)
                {
                    iErrStep++;
                    Aspose.Cells.Rendering.ImageOrPrintOptions opt = new Aspose.Cells.Rendering.ImageOrPrintOptions();
                    opt.SaveFormat = Aspose.Cells.SaveFormat.Xps;
                    iErrStep++;
                    Aspose.Cells.Rendering.WorkbookRender pworkbook = new Aspose.Cells.Rendering.WorkbookRender(workbook, opt);
                    iErrStep++;
                    iPageCount = pworkbook.PageCount;
                    // The limit is strict: with iMaxPageToAbort 20, 20 pages pass and 21 return
                    // ERRCODE_TOOMANYPAGES before anything is written.
                    if (iPageCount > iMaxPageToAbort)
                    {
                        doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXls2PDF_XPS", "ERROR: Zu viele Seiten " + iPageCount.ToString() + " / " + iMaxPageToAbort.ToString());
                        doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXls2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                        pdfstream.Dispose();
                        return (int)error_code.ERRCODE_TOOMANYPAGES;
                    }
                    iErrStep++;
                    pworkbook.ToImage(sOutFile);
                    iErrStep++;
                    workbook.Worksheets.Clear();
                }
                // For Xod, the workbook is rendered as PDF into pdfstream and the deadline is
                // checked again. ConvertPDFStream2XPS then writes sOutFile, and its code becomes
                // the result.
                if (xFormat == TargetFormat.Xod)
                {
                    workbook.Save(pdfstream, Aspose.Cells.SaveFormat.Pdf);
                    if (isTimeOver(iTimeOver))
                    {
                        doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXls2PDF_XPS", "ERROR: Timeout aufgetreten (2) " + iTimeOver.ToLongTimeString());
                        doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXLS2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                        pdfstream.Dispose();
                        return (int)error_code.ERRCODE_TIMEOUT;
                    }
                    iErrStep++;
                    iRc = ConvertPDFStream2XPS(pdfstream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                }
                // Pdf is saved straight to sOutFile. A WorkbookRender with Tiff options is then
                // built only to read the page count, which is reported here but not compared with
                // iMaxPageToAbort.
                if (xFormat == TargetFormat.Pdf)
                {
                    iErrStep++;
                    workbook.Save(sOutFile, Aspose.Cells.SaveFormat.Pdf);
                    iErrStep++;
                    Aspose.Cells.Rendering.ImageOrPrintOptions opt = new Aspose.Cells.Rendering.ImageOrPrintOptions();
                    opt.SaveFormat = Aspose.Cells.SaveFormat.Tiff;
                    iErrStep++;
                    Aspose.Cells.Rendering.WorkbookRender pworkbook = new Aspose.Cells.Rendering.WorkbookRender(workbook, opt);
                    iErrStep++;
                    iPageCount = pworkbook.PageCount;
                }
                iErrStep++;
                workbook.Worksheets.Clear();
            }
            catch (Exception ex)
            {
                String sError = ex.Message;
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXLS2PDF_XPS", "ConvertXLS2PDF_XPS ERROR: " + sError + " - " + iErrStep.ToString());
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertXLS2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                pdfstream.Dispose();
                return (int)error_code.ERRCODE_EXCEL_ASPOSE;
            }
            pdfstream.Dispose();
            return iRc;
        }
        #endregion
        #region PPT
        /// <summary>
        /// Converts a slide file with Aspose.Slides. The slide count is checked against
        /// iMaxPageToAbort first. Pdf is then saved with pdfOptions, Xps with default settings, and
        /// Xod is rendered to an in-memory PDF for ConvertPDFStream2XPS. When anything in the try
        /// block throws, the error is logged and ConvertPPT2PDF_XPS_ex runs as a second attempt,
        /// whose code is returned.
        /// </summary>
        private int ConvertPPT2PDF_XPS(String sInFile, String sOutFile, TargetFormat xFormat, String sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            int iRc = 0;
            int iErrStep = 0;
            doLog(ID_LOG_INFO, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS", "ConvertPPT2PDF_XPS ");
            switch(xFormat)
            {
                case TargetFormat.Xps:
                case TargetFormat.Pdf:
                case TargetFormat.Xod:
                    break;
                default:
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)error_code.ERRCODE_INIT_TARGETTYPE;
            }

            iRc = setAsposeLicense_ex(false, false, true, false, true, false);
            if (iRc != 0)
            {
                return iRc;
            }
            
            iErrStep++;
            MemoryStream pdfStream = new MemoryStream();
            Presentation pres = null;
            try
            {
                iErrStep++;
                pres = new Presentation(sInFile);
                iPageCount = 0;
                // pdfOptions takes its JPEG quality from defaultJpgQuality, stores metafiles as
                // PNG, compresses text with Flate and targets PDF 1.5. Only the direct Pdf save
                // uses these options.
                PdfOptions pdfOptions = new PdfOptions();
                pdfOptions.JpegQuality					= defaultJpgQuality;
                pdfOptions.SaveMetafilesAsPng			= true;
				pdfOptions.TextCompression				= PdfTextCompression.Flate;
                pdfOptions.Compliance					= Aspose.Slides.Export.PdfCompliance.Pdf15;
                iErrStep++;
                // Slides count as pages: with iMaxPageToAbort 30, a 31-slide file returns
                // ERRCODE_TOOMANYPAGES. The fallback does not run, because this is a return and
                // not an exception.
                if (pres.Slides.Count > iMaxPageToAbort)
                {
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS", "ERROR: Zu viele Seiten " + pres.Slides.Count.ToString() + " / " + iPageCount.ToString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    pdfStream.Dispose();
                    return (int)error_code.ERRCODE_TOOMANYPAGES;
                }

                iErrStep++;
                if (xFormat == TargetFormat.Pdf)
                {
                    pres.Save(sOutFile, Aspose.Slides.Export.SaveFormat.Pdf, pdfOptions);
                    pdfStream.Dispose();
                    // The slide count is stored as the page count after a successful save.
                    iPageCount = pres.Slides.Count;
                    return iRc;
                }
                iErrStep++;
                if (xFormat == TargetFormat.Xps)
                {
                    pres.Save(sOutFile, Aspose.Slides.Export.SaveFormat.Xps);
                    pdfStream.Dispose();
                    iPageCount = pres.Slides.Count;
                    return iRc;
                }
                iErrStep++;
                // For Xod, the in-memory PDF is saved with default options, not with pdfOptions.
                pres.Save(pdfStream, Aspose.Slides.Export.SaveFormat.Pdf);
                iErrStep++;
                iRc = ConvertPDFStream2XPS(pdfStream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
            }
            catch (Exception ex)
            {
                pdfStream.Dispose();
                String sError = ex.Message;
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS", "ConvertPPT2PDF_XPS ERROR: " + sError + " - " + iErrStep.ToString());
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                // The fallback reloads sInFile from disk and repeats the conversion with its own
                // steps. Its return code, whether success or failure, replaces this method's.
                iRc = ConvertPPT2PDF_XPS_ex(sInFile, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                return iRc;
            }
            finally
            {
                if (pres != null)
                {
                    pres.Dispose();
                }
            }
            pdfStream.Dispose();

            return iRc;
        }


        /// <summary>
        /// Follows the same flow as ConvertPPT2PDF_XPS, but without pdfOptions and without a
        /// fallback. The Pdf and Xps saves use default settings, and any exception returns
        /// ERRCODE_PPPT_ASPOSE.
        /// </summary>
        private int ConvertPPTX2PDF_XPS(String sInFile, String sOutFile, TargetFormat xFormat, String sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            int iRc = 0;
            int iErrStep = 0;
            doLog(ID_LOG_INFO, nameClass, "DocumentConverterWorker.ConvertPPTX2PDF_XPS", "ConvertPPTX2PDF_XPS ");
            switch(xFormat)
            {
                case TargetFormat.Xps:
                case TargetFormat.Pdf:
                case TargetFormat.Xod:
                    break;
                default:
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPTX2PDF_XPS", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPTX2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)error_code.ERRCODE_INIT_TARGETTYPE;
            }

            iRc = setAsposeLicense_ex(false, false, true, false, true, false);
            if (iRc != 0)
            {
                return iRc;
            }
            
            iErrStep++;
            MemoryStream pdfStream = new MemoryStream();
            Presentation pres = null;

            try
            {
                iErrStep++;
                pres = new Presentation(sInFile);
                iPageCount = 0;
                iErrStep++;
                // The limit compares the slide count with iMaxPageToAbort; a count equal to the
                // limit is allowed.
                if (pres.Slides.Count > iMaxPageToAbort)
                {
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPTX2PDF_XPS", "ERROR: Zu viele Seiten " + pres.Slides.Count.ToString() + " / " + iPageCount.ToString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPTX2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    pdfStream.Dispose();
                    return (int)error_code.ERRCODE_TOOMANYPAGES;
                }
                iErrStep++;
                if (xFormat == TargetFormat.Pdf)
                {
                    pres.Save(sOutFile, Aspose.Slides.Export.SaveFormat.Pdf);
                    pdfStream.Dispose();
                    return iRc;
                }
                iErrStep++;
                if (xFormat == TargetFormat.Xps)
                {
                    pres.Save(sOutFile, Aspose.Slides.Export.SaveFormat.Xps);
                    pdfStream.Dispose();
                    return iRc;
                }
                iErrStep++;
                // iPageCount is left to ConvertPDFStream2XPS, which receives it by ref.
                pres.Save(pdfStream, Aspose.Slides.Export.SaveFormat.Pdf);
                iRc = ConvertPDFStream2XPS(pdfStream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
            }
            catch (Exception ex)
            {
                pdfStream.Dispose();
                String sError = ex.Message;
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPTX2PDF_XPS", "ConvertPPT2PDF_XPS ERROR: " + sError + " - " + iErrStep.ToString());
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPTX2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)error_code.ERRCODE_PPPT_ASPOSE;
            }
            finally
            {
                if (pres != null)
                {
                    pres.Dispose();
                }
            }
            pdfStream.Dispose();

            return iRc;
        }

        /// <summary>
        /// Second-attempt slide conversion used by ConvertPPT2PDF_XPS. It always renders the
        /// presentation to an in-memory PDF with pdfOptions first. Xps and Xod then both go through
        /// ConvertPDFStream2XPS, while Pdf copies the stream bytes to sOutFile with
        /// WriteStream2File. A failed in-memory save returns ERRCODE_PPT2STREAM, and any other
        /// exception returns ERRCODE_PPPT_ASPOSE_EX.
        /// </summary>
        private int ConvertPPT2PDF_XPS_ex(String sInFile, String sOutFile, TargetFormat xFormat, String sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            int iRc = 0;
            doLog(ID_LOG_INFO, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS_ex", "ConvertPPT2PDF_XPS_ex ");
            switch(xFormat)
            {
                case TargetFormat.Xps:
                case TargetFormat.Pdf:
                case TargetFormat.Xod:
                    break;
                default:
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS_ex", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS_ex", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)error_code.ERRCODE_INIT_TARGETTYPE;
            }

            iRc = setAsposeLicense_ex(false, false, true, false, true, false);
            if (iRc != 0)
            {
                return iRc;
            }

            MemoryStream pdfStream = new MemoryStream();
            Presentation pres = null;
            try
            {
                pres = new Presentation(sInFile);
                iPageCount = 0;
                if (pres.Slides.Count > iMaxPageToAbort)
                {
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS_ex", "ERROR: Zu viele Seiten " + pres.Slides.Count.ToString() + " / " + iPageCount.ToString());
                    doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS_ex", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    pdfStream.Dispose();
                    return (int)error_code.ERRCODE_TOOMANYPAGES;
                }

                pdfStream = new MemoryStream();
                PdfOptions pdfOptions = new PdfOptions();
                pdfOptions.JpegQuality                  = defaultJpgQuality;
                pdfOptions.SaveMetafilesAsPng            = true;
                pdfOptions.TextCompression              = PdfTextCompression.Flate;
                pdfOptions.Compliance                   = Aspose.Slides.Export.PdfCompliance.Pdf15;
                // This inner catch handles only the in-memory save: it logs through doLogForce and
                // returns ERRCODE_PPT2STREAM, so such failures never reach the outer catch.
                try
                {
                   pres.Save(pdfStream, Aspose.Slides.Export.SaveFormat.Pdf, pdfOptions);
                   doLog(ID_LOG_INFO, nameClass, "DocumentConverterWorker.ConvertPpt2PDF_XPS_ex", "PDFStream erstellt ok ");
                }
                catch (Exception eppt)
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertPpt2PDF_XPS_ex", "ERROR: Ppt-Stream konnte nicht gespeichert werden: " + eppt.Message);
                    return (int)error_code.ERRCODE_PPT2STREAM;
                }

                // Here Xps is built from the rendered PDF, unlike in ConvertPPT2PDF_XPS, which
                // saves Xps directly from the presentation.
                if ((xFormat == TargetFormat.Xps) || (xFormat == TargetFormat.Xod))
                {
                   iRc = ConvertPDFStream2XPS(pdfStream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                }
                else
                {
                   WriteStream2File(pdfStream, sOutFile);
                }
            }
            catch (Exception ex)
            {
                pdfStream.Dispose();
                String sError = ex.Message;
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS_ex", "ConvertPPT2PDF_XPS_ex ERROR: " + sError);
                doLog(ID_LOG_ERROR, nameClass, "DocumentConverterWorker.ConvertPPT2PDF_XPS_ex", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)error_code.ERRCODE_PPPT_ASPOSE_EX;
            }
            finally
            {
                if (pres != null)
                {
                    pres.Dispose();
                }
            }
            pdfStream.Dispose();

            return iRc;
        }
        #endregion
    } // class
} //namespace
