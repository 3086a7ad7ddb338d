/*
 * Converts archive input documents to target formats and reports the outcome as an integer code,
 * where zero means success. E-mails are loaded with Aspose.Email and saved as MHTML into memory.
 * Aspose.Words then lays them out and either saves PDF or XPS directly, or renders an in-memory
 * PDF that PDFTron turns into XOD. PDF files go to XPS or XOD through PDFTron, optionally with a
 * JPEG thumbnail of page one, or to TIFF through Aspose.Pdf; XPS files become PDF through
 * Aspose.Pdf. Each path checks the target format, sets the Aspose license, then tests the caller's
 * deadline and page limit between the heavy library calls, handing the page count back by ref.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Converter.Worker
{
    public sealed partial class DocumentConverterWorker : IDisposable
    {

        /// <summary>
        /// Convert MSG or EML to XPS, XOD or PDF by way of an MHTML stream
        /// </summary>
        private int ConvertMSG2PDF_XPS(
            string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo
            , ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {

            // The code that the nested MHTML conversion hands back; it is returned unchanged when
            // no exception occurs in this method.
            int retval = 0;


            // Raised before each stage and appended to the exception log, so the log shows how far
            // the method got; both increments come before the try body's first call, so the catch
            // here always logs 2.
            int checkPoint = 0;


            // In-memory buffer for the MHTML form of the mail; this method owns it and disposes it
            // on every return path, including the early ones before the try.
            MemoryStream quellschonMal = new MemoryStream();

            int asposeEmailLic = 0;


            checkPoint++;
            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertMSG2PDF_XPS", "ConvertMSG2PDF_XPS ");


            // Only Xps, Pdf, PdfOhneAttach and Xod are accepted; anything else returns 12 before
            // any license or file work is done.
            switch (xFormat)
            {
                case TargetFormat.Xps:
                case TargetFormat.Pdf:
                case TargetFormat.PdfOhneAttach:
                case TargetFormat.Xod:
                    // OK!
                    break;

                default:

                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertMSG2PDF_XPS", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertMSG2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorTargetFormat;
            }

            // The e-mail conversion passes a different flag set than the PDF-only paths; a
            // non-zero result is logged and returned as this method's result code.
            asposeEmailLic = setAsposeLicense_ex(true, false, false, true, true, false);
            if (asposeEmailLic != 0)
            {
                doLog(3, nameClass, "DocumentConverterWorker.ConvertMSG2PDF_XPS", "ERROR: Aspose Lizenzierung für E-Mail fehlgeschlagen: " + asposeEmailLic);
                quellschonMal.Dispose();
                return asposeEmailLic;
            }

            try
            {

                checkPoint++;

                QuellFormat srcFormat;

                // The extension check ignores case because of ToUpper: "Mail.Eml" is read as EML,
                // while ".msg" and any other or missing extension fall through to MSG.
                if (Path.GetExtension(sInFile).ToUpper() == ".EML")
                {
                    srcFormat = QuellFormat.Eml;
                }
                else
                {
                    srcFormat = QuellFormat.Msg;
                }

               
                Aspose.Email.MailMessage msgOrEML;

                msgOrEML = getMailMessage(sInFile, null, srcFormat);


                // Saves the message as mhtml
                Aspose.Email.SaveOptions saveOptions = Aspose.Email.SaveOptions.DefaultMhtml;

                // MHTML keeps the body and embedded resources in one stream, which the next method
                // loads with LoadFormat.Mhtml.
                saveOptions.MailMessageSaveType = Aspose.Email.MailMessageSaveType.MHtmlFormat;

                msgOrEML.Save(quellschonMal, saveOptions);
                // Saving leaves the position at the end of the data; rewinding to 0 lets
                // Aspose.Words read the MHTML from its start instead of an empty remainder.
                quellschonMal.Position = 0;

                
                // The page count, page limit and deadline are passed through, so the time-out and
                // page-limit codes 14 and 13 reach the caller from the nested conversion.
                retval = ConvertHtmlStream2PDF_XPS(quellschonMal, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);

            }
            catch (Exception e)
            {
                string errortext = e.Message;

                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertMSG2PDF_XPS", "ConvertMSG2PDF_XPS ERROR: " + errortext + " - " + checkPoint);
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertMSG2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                quellschonMal.Dispose();

                // Any exception while reading the mail or writing MHTML yields 7; exceptions
                // inside the nested conversion are caught there and come back as its own codes.
                return (int)ConvertErrorCodes.ErrorMSG2PDF_XPS;
            }

            quellschonMal.Dispose();

            return retval;
        }


        /// <summary>
        /// Loads an MHTML stream with Aspose.Words and writes PDF or XPS straight from that layout;
        /// for XOD it first renders a PDF into memory and hands it to ConvertPDFStream2XPS. The
        /// input stream must be positioned at its start and stays owned by the caller.
        /// </summary>
        private int ConvertHtmlStream2PDF_XPS(
            MemoryStream sInStream, 
            string sOutFile, 
            TargetFormat xFormat, 
            string sConvertInfo, 
            ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {

            int retval = 0;


            int checkPoint = 0;


            // Holds the intermediate PDF for the XOD path only; the two direct-save paths dispose
            // it without ever writing to it.
            MemoryStream quellschonMal = new MemoryStream();



            try
            {
                // Load the MHTML stream
                Aspose.Words.LoadOptions loadOptions = new Aspose.Words.LoadOptions();

                loadOptions.LoadFormat = Aspose.Words.LoadFormat.Mhtml;
                // Create Document instance
                Aspose.Words.Document doc = new Aspose.Words.Document(sInStream, loadOptions);


                // The deadline is tested only after the document has been loaded, so a slow load
                // is not cut short, only detected afterwards.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2PDF_XPS", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2PDF_XPS", "ERRORINFO: InStream: Stream , OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }


                // PageCount makes Aspose.Words lay out the whole document; the value reaches the
                // caller's variable before the limit check, so a caller that gets 13 still sees
                // the count.
                iPageCount = doc.PageCount;

                checkPoint++;

                // Equality passes: with iMaxPageToAbort 20, a 20-page mail converts and a 21-page
                // mail returns 13.
                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2PDF_XPS", "ERROR: Zu viele Seiten " + iPageCount + " / " + iMaxPageToAbort);
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2PDF_XPS", "ERRORINFO: InStream: Stream , OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }


                checkPoint++;

                // SPECIAL CASE PDF
                // forward directly to aspose
                if (xFormat == TargetFormat.Pdf || xFormat == TargetFormat.PdfOhneAttach)
                {
                    // PdfOhneAttach is saved exactly like Pdf here; both go straight from the
                    // Aspose.Words layout to the output file.
                    doc.Save(sOutFile, Aspose.Words.SaveFormat.Pdf);
                    quellschonMal.Dispose();

                    return 0;
                }

                checkPoint++;

                // SPECIAL CASE XPS
                if (xFormat == TargetFormat.Xps)
                {
                    doc.Save(sOutFile, Aspose.Words.SaveFormat.Xps);
                    quellschonMal.Dispose();
                    return 0;
                }

                checkPoint++;

                // For XOD the layout is rendered as PDF into the memory stream, because the
                // PDFTron step that produces XOD takes a PDF as its input.
                doc.Save(quellschonMal, Aspose.Words.SaveFormat.Pdf);

                // A second deadline check after PDF rendering keeps the PDFTron step from starting
                // once time has run out.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2PDF_XPS", "ERROR: Timeout aufgetreten (2) " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2PDF_XPS", "ERRORINFO: InStream: Stream , OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                // That call counts pages again with PDFTron and overwrites iPageCount, and its
                // code (12, 13, 14, 9 or a license code) becomes this method's result.
                retval = ConvertPDFStream2XPS(quellschonMal, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);


            }
            catch (Exception e)
            {
                string errortext = e.Message;

                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2PDF_XPS", "ConvertHtmlStream2PDF_XPS ERROR: " + errortext + " - " + checkPoint);
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertHtmlStream2PDF_XPS", "ERRORINFO: InStream - Stream: , OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                quellschonMal.Dispose();

                // 36 covers load, layout and save exceptions raised in this method, including a
                // failure to parse the intermediate PDF in the call above.
                return (int)ConvertErrorCodes.ErrorHTMLStream2PDF_XPS;
            } 
           

            quellschonMal.Dispose();

            return retval;

        }


        /// <summary>
        /// Converts an XPS file to PDF with Aspose.Pdf's XPS loader. PDF is the only accepted
        /// target, so any other format returns 12, and exceptions yield 50.
        /// </summary>
        private int ConvertXps2PDF(
            string sInFile,
            string sOutFile,
            TargetFormat xFormat,
            string sConvertInfo,
            ref int iPageCount,
            int iMaxPageToAbort,
            DateTime iTimeOver
        )

        {
 
            int checkPoint = 0;
            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertXps2PDF", "ConvertXps2PDF ");

            if (xFormat != TargetFormat.Pdf)
            {
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXps2PDF", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXps2PDF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                return (int)ConvertErrorCodes.ErrorTargetFormat;
            }
            //ENDIF

            checkPoint++;
            // Uses the same license flags as the other PDF paths; a non-zero code is returned
            // without logging here.
            int asposeLiz  = setAsposeLicense_ex(false, false, false, false, true, false);
            if ( asposeLiz != 0 ){
                return asposeLiz;
            }

            checkPoint++;

            try
            {



                // Only one deadline check is made, before loading; the load and save that follow
                // run to completion.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXps2Pdf", "ERROR: Timeout aufgetreten (2) " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXps2PDF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }


                // XpsLoadOptions makes Aspose.Pdf parse the input as XPS and build a PDF document
                // model from it.
                Aspose.Pdf.LoadOptions xpsLoadOptions = new Aspose.Pdf.XpsLoadOptions();
                checkPoint++;

                Aspose.Pdf.Document pdfInverted = new Aspose.Pdf.Document(sInFile, xpsLoadOptions);
                checkPoint++;

                // The count comes from the converted document model and is handed back by ref,
                // also when the limit check below returns 13.
                iPageCount = pdfInverted.Pages.Count;
                checkPoint++;

                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXps2PDF", "ERROR: Zu viele Seiten " + iPageCount + " / " + iMaxPageToAbort);
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXps2PDF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                    pdfInverted.Dispose();

                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }


                checkPoint++;
                pdfInverted.Save(sOutFile);
                pdfInverted.Dispose();

            }
            catch (Exception e)
            {
                string errortext = e.Message;

                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXps2PDF", "ConvertPDF2XPS ERROR: " + errortext + " - " + checkPoint);
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXps2PDF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                return (int)ConvertErrorCodes.ErrorXPS2PDF;
            }
           

            return 0;

        }


        /// <summary>
        /// Converts a PDF file to XPS or XOD with PDFTron and can write a JPEG thumbnail of page
        /// one along the way. thumbRc reports the thumbnail outcome separately from the return
        /// value.
        /// </summary>
        private int ConvertPDF2XPS(
            string sInFile, 
            string sOutFile, 
            TargetFormat xFormat, 
            string sConvertInfo,
            ref int iPageCount, 
            int iMaxPageToAbort, 
            DateTime iTimeOver,

            uint iDPI
            , String thumbnailFileName
            , int thumbX
            , int thumbY
            , int thumbQ
            , out int thumbRc
        )
        {
            // -1 means no thumbnail was attempted; early refusals copy the return code into it (12
            // or the license code), and a render leaves whatever getThumbnailViaPdfTron returned.
            thumbRc = -1;

            pdftron.PDF.PDFDoc pdfDoc;


            int checkPoint = 0;

            if ( xFormat != TargetFormat.Xps
                && xFormat != TargetFormat.Xod
            )
            {
                thumbRc = (int)ConvertErrorCodes.ErrorTargetFormat;
                return (int)ConvertErrorCodes.ErrorTargetFormat;
            }
            //ENDIF

            checkPoint++;
            int asposeLiz = setAsposeLicense_ex(false, false, false, false, true, false);
            if (asposeLiz != 0)
            {
                thumbRc = asposeLiz;
                return asposeLiz;
            }


            checkPoint++;

            // Both branches make the same Initialize call, so PDFNet is set up the same way for
            // XPS and XOD.
            if (xFormat == TargetFormat.Xps)
            {
                pdftron.PDFNet.Initialize(sPDFTronLicKey);
            }
            else
            {
                // Assume XOD
                pdftron.PDFNet.Initialize(sPDFTronLicKey);
            }


            checkPoint++;


            int rc;
            // The using block disposes the PDFTron document on every return inside it, so the
            // early returns for timeout and page limit need no explicit cleanup.
            using ( pdfDoc = openPdfTron(sInFile, out rc) )
            {
                // openPdfTron returns null when the file can't be opened and has already logged
                // the reason; its rc is not used, this method reports 86 and thumbRc stays -1.
                if (pdfDoc == null)
                {

                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    return (int)ConvertErrorCodes.Error_ConvertPDF2XPS_1;
                }

                checkPoint++;

                try
                {
                    // The thumbnail is made before the deadline and page-limit checks, so a
                    // thumbnail file can exist even when the conversion returns 13 or 14; a null
                    // file name skips it.
                    if (thumbnailFileName != null)
                    {
                        thumbRc = getThumbnailViaPdfTron(pdfDoc, thumbnailFileName, thumbX, thumbY, thumbQ);
                    }

                    if (isTimeOver(iTimeOver))
                    {
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2XPS", "ERROR: Timeout aufgetreten (2) " + iTimeOver.ToLongTimeString());
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                        return (int)ConvertErrorCodes.ErrorTimeOut;
                    }

                    checkPoint++;

                    iPageCount = pdfDoc.GetPageCount();

                    checkPoint++;

                    // Same rule as elsewhere: a count equal to iMaxPageToAbort still converts, one
                    // page more returns 13.
                    if (iPageCount > iMaxPageToAbort)
                    {
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2XPS", "ERROR: Zu viele Seiten " + iPageCount + " / " + iMaxPageToAbort);
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                        return (int)ConvertErrorCodes.ErrorTooManyPages;
                    }

                    checkPoint++;

                    
                    // ALSO SET DPI

                    if (0 >= iDPI || iDPI > 1000)
                    {
                        // iDPI is unsigned, so the first test only catches zero; 0 or anything
                        // above 1000 falls back to 96, e.g. 0 and 1200 become 96 while 300 is
                        // kept.
                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2XPS", "Default DPI 96 eingestellt ");

                        iDPI = 96; //Set a default.  Higher DPI values
                        //  result in less image compression and more
                        //  fidelity to the original file.
                    }

                    
                    if (xFormat == TargetFormat.Xps)
                    {
                        checkPoint++;
                        pdftron.PDF.Convert.XPSOutputOptions options = new pdftron.PDF.Convert.XPSOutputOptions();
                        options.SetDPI((uint)iDPI);

                        pdftron.PDF.Convert.ToXps(pdfDoc, sOutFile, options);

                        // Polls the output until it can be opened for reading: up to 20000 tries
                        // 50 ms apart, at most about 1000 seconds, stopping at the first success.
                        // An IOException means the file is still locked or absent; if it never
                        // opens, the loop ends quietly.
                        for (var i = 0; i < 20000; i++)
                        {
                            try
                            {
                                using (Stream iput = File.OpenRead(sOutFile))
                                {
                                    // meanwile we could open the file
                                    break;
                                }
                            }
                            catch (IOException)
                            {
                                System.Threading.Thread.Sleep(50);
                            }
                        }
                    }
                    else
                    {
                        checkPoint++;
                        // XOD uses the same DPI; the source passed to ToXod is the path sInFile,
                        // so PDFTron reads the file again rather than using the opened pdfDoc.
                        pdftron.PDF.Convert.XODOutputOptions options = new pdftron.PDF.Convert.XODOutputOptions();
                        options.SetDPI((uint)iDPI);
                        options.SetSilverlightTextWorkaround(true);
                        options.SetElementLimit(1);

                        pdftron.PDF.Convert.ToXod(sInFile, sOutFile, options);
                    }
                    ///ENDIFELSE
                    checkPoint++;

                }
                catch (Exception e)
                {
                    string errortext = e.Message;

                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2XPS", "ConvertPDF2XPS ERROR: " + errortext + " - " + checkPoint);
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                    // 8 covers thumbnail, page-count and conversion exceptions; the using block
                    // still disposes pdfDoc on the way out.
                    return (int)ConvertErrorCodes.ErrorPDF2XPS;
                }
            }

            return 0;

        }

        /// <summary>
        /// Opens a PDF file with PDFTron without throwing: any exception is logged and yields null
        /// with rc 100, otherwise the document with rc 0. The caller owns the returned document and
        /// disposes it; ConvertPDF2XPS calls this only after PDFNet.Initialize.
        /// </summary>
        private pdftron.PDF.PDFDoc openPdfTron(string sInFile, out int rc)
        {
            pdftron.PDF.PDFDoc pdfDoc = null;

            try
            {
                pdfDoc = new pdftron.PDF.PDFDoc(sInFile);
                }
            catch (Exception e)
            {
                String exc = e.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2XPS", "Failed to open " + sInFile + ": " + exc);

                rc =  (int)ConvertErrorCodes.Error_PdfTronOpen;
                return null ;
            }

            rc = 0;
            return pdfDoc;
        }

        /// <summary>
        /// Renders page 1 of an open PDFTron document into a resX by resY image and writes it as
        /// JPEG through saveBitmapSource, whose result is returned. PDFTron numbers pages from 1,
        /// so GetPage(1) is the first page; pdfDoc stays owned by the caller.
        /// </summary>
        private int getThumbnailViaPdfTron(pdftron.PDF.PDFDoc pdfDoc, string sOutFile, int resX, int resY, int thumbQ)
        {
            using (pdftron.PDF.PDFDraw pdfDraw = new pdftron.PDF.PDFDraw())
            {
                pdfDraw.SetImageSize(resX, resY);

                using (FileStream fs = File.Create(sOutFile))
                {
                    return saveBitmapSource(TargetFormat.Jpg, pdfDraw.GetBitmapSource(pdfDoc.GetPage(1)), fs, thumbQ);
                }
            }
        }

        /// <summary>
        /// Draws the first page of an Aspose.Words document onto a resX by resY bitmap with a white
        /// background and centring offsets, then writes it as JPEG. It always returns 0 and lets
        /// exceptions propagate; Aspose.Words numbers pages from 0 here.
        /// </summary>
        private int getThumbnailViaAsposeWords(Aspose.Words.Document doc, string sOutFile, int resX, int resY, int thumbQ)
        {

            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(resX, resY))
            {
                using System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(bitmap);

                // not clear why this needs to be this complicated: https://forum.aspose.com/t/how-to-render-document-of-unequal-sizes-of-width-and-height-to-a-bitmap/57654/3
                float fltAdjWeTest = 0f;
                float fltAdjHeTest = 0f;

                // Ratios are width over height: an A4 page of 595 by 842 points gives about 0.707,
                // and a 200 by 100 thumbnail gives 2.0.
                float srcAspectHt = doc.GetPageInfo(0).HeightInPoints;
                float srcAspectRat = doc.GetPageInfo(0).WidthInPoints / srcAspectHt;
                float trgAspectRat = (float)resX / (float)resY;

                // Wider target: with the numbers above, nowWe is 200 × 0.707 / 2 ≈ 70.7, so the
                // horizontal offset is (200 − 70.7) / 2 ≈ 64.7 pixels, leaving equal margins left
                // and right.
                if (trgAspectRat > srcAspectRat)
                {
                    // target gets wider
                    float nowWe = ((float)resX) * (srcAspectRat / trgAspectRat);
                    fltAdjWeTest = ((float)resX - nowWe) / 2f;
                }

                // Taller target: a 100 by 200 thumbnail (ratio 0.5) of a landscape page with ratio
                // 1.414 gives nowHe ≈ 70.7 and a vertical offset of about 64.6. Equal ratios leave
                // both offsets at 0.
                if (srcAspectRat > trgAspectRat)
                {
                    // target gets taller
                    float nowHe = ((float)resY) * (trgAspectRat / srcAspectRat);
                    fltAdjHeTest = ((float)resY - nowHe) / 2f;
                }

                using (System.Drawing.Region backgroundRegion = new Region(new System.Drawing.Rectangle(0, 0, resX, resY)))
                using (System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White)) // for borders being white
                {
                    // The whole bitmap is painted white first, so the margins left by the offsets
                    // come out white in the JPEG instead of the bitmap's initially transparent
                    // pixels.
                    gr.FillRegion(blackBrush, backgroundRegion);
                }

                // The page is drawn at the computed offsets, and Flush pushes pending drawing into
                // the bitmap before it is saved.
                doc.RenderToSize(0, gr, fltAdjWeTest, fltAdjHeTest, resX, resY);
                gr.Flush();

                using (Stream output = File.Create(sOutFile))
                {
                    saveBitmapAsJpg(bitmap, output, thumbQ);
                }
            }

            return 0;
        }

  


        /// <summary>
        /// Converts an in-memory PDF to XPS or XOD with PDFTron; the mail path uses it for XOD.
        /// Codes: 12 for a bad format, a license code, 13 for too many pages, 14 for the deadline
        /// and 9 for an exception in the try.
        /// </summary>
        private int ConvertPDFStream2XPS(
            MemoryStream sInStream,
            string sOutFile,
            TargetFormat xFormat,
            string sConvertInfo,
            ref int iPageCount,
            int iMaxPageToAbort,
            DateTime iTimeOver
        )
        {

            String tempOutXODFile = null;

            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDFStream2XPS", "ConvertPDFStream2XPS ");


            int checkPoint = 0;

            if ( 
                xFormat != TargetFormat.Xps
                && xFormat != TargetFormat.Xod
            )
            {
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDFStream2XPS", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDFStream2XPS", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                return (int)ConvertErrorCodes.ErrorTargetFormat;
            }
            //ENDIF

            int asposeLiz = setAsposeLicense_ex(false, false, false, false, true, false);
            if (asposeLiz != 0)
            {
                return asposeLiz;
            }

            checkPoint++;

            if (xFormat == TargetFormat.Xps)
            {
                pdftron.PDFNet.Initialize(sPDFTronLicKey);
            }
            else
            {
                // Assume XOD
                pdftron.PDFNet.Initialize(sPDFTronLicKey);
            }

            checkPoint++;


            // PDFTron is handed the stream's internal buffer from GetBuffer, so the stream's
            // position is irrelevant. Parsing happens outside the try, so a parse exception
            // propagates to the caller.
            pdftron.PDF.PDFDoc pdfInverted = new pdftron.PDF.PDFDoc(sInStream.GetBuffer(), (int)sInStream.GetBuffer().Length);
 
            try
            {
                checkPoint++;

                checkPoint++;
                // Deadline check before counting pages; the document is disposed on this and every
                // later return.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdfStream2XPS", "ERROR: Timeout aufgetreten (2) " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDFStream2XPS", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    pdfInverted.Dispose();
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }
                checkPoint++;

                
                // The count from PDFTron replaces any count the caller stored earlier.
                iPageCount = pdfInverted.GetPageCount();

                checkPoint++;

                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDFStream2XPS", "ERROR: Zu viele Seiten " + iPageCount + " / " + iMaxPageToAbort);
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDFStream2XPS", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    pdfInverted.Dispose();

                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }

                if (xFormat == TargetFormat.Xps)
                {
                    checkPoint++;

                    pdftron.PDF.Convert.ToXps(pdfInverted, sOutFile);
                    // Same polling as in ConvertPDF2XPS: up to 20000 read attempts 50 ms apart,
                    // stopping at the first open that succeeds.
                    for (var i = 0; i < 20000; i++)
                    {
                        try
                        {
                            using (Stream iput = File.OpenRead(sOutFile))
                            {
                                // meanwile we could open the file
                                break;
                            }
                        }
                        catch (IOException)
                        {
                            System.Threading.Thread.Sleep(50);
                        }
                    }

                }
                else
                {
                    // workaround: write the stream to a file - to then output xod
                    tempOutXODFile = Path.GetTempFileName();
                    // GetTempFileName creates an empty file with a unique name; WriteStream2File
                    // puts the PDF bytes into it before the rename.
                    WriteStream2File(sInStream, tempOutXODFile);

                    // temp name has to end in .pdf - otherwise the output file type is unrecognized
                    File.Move(tempOutXODFile, tempOutXODFile + ".pdf");
                    // From here the variable names the renamed file, which is the one converted
                    // and deleted; the original temp name no longer exists after the move.
                    tempOutXODFile += ".pdf";
                    // ToXod reads the PDF from that file path; the in-memory document is used only
                    // for the page count.
                    pdftron.PDF.Convert.ToXod(tempOutXODFile, sOutFile);
                    File.Delete(tempOutXODFile);

                    checkPoint++;

                    pdfInverted.Dispose();

                    // The XOD branch disposes and returns here; the XPS branch falls through to
                    // the shared dispose at the end.
                    return 0;

                }
                checkPoint++;

            }
            catch (Exception e)
            {
                pdfInverted.Dispose();
                try
                {
                    if (tempOutXODFile != null)
                    {
                        File.Delete(tempOutXODFile);
                    }
                }
                catch (Exception)
                {
                }
                string errortext = e.Message;

                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDFStream2XPS", "ConvertPDFStream2XPS ERROR: " + errortext + " - " + checkPoint);
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDFStream2XPS", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                return (int)ConvertErrorCodes.ErrorPDFStream2XPS;
            }

            pdfInverted.Dispose();
            return 0;

        }


        /// <summary>
        /// Renders a PDF file to TIFF with Aspose.Pdf's PdfConverter facade. Codes: 12 bad format,
        /// a license code, 14 at three deadline checks, 28 bind failure, 13 too many pages, 24
        /// count or convert failure, 18 anything else.
        /// </summary>
        private int ConvertPDF2TIF(
            string sInFile,
            string sOutFile,
            TargetFormat xFormat,
            string sConvertInfo,
            ref int iPageCount,
            int iMaxPageToAbort,
            DateTime iTimeOver
        )
        {

           
            MemoryStream quellschonMal = new MemoryStream();
            // retval first holds the license result; once that check passes it is 0, which is what
            // the method returns on success.
            int retval = 0;
            int checkPoint = 0;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "ConvertPdf2Tiff ");

                if (xFormat != TargetFormat.Tif)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                retval = setAsposeLicense_ex(false, false, false, false, true, false);
                if (retval != 0)
                {
                    quellschonMal.Dispose();
                    return retval;
                }

                checkPoint++;

                // check for timeout
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                checkPoint++;

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "New PDFObject ");

                // The facade is driven in order: BindPdf loads the file, PageCount is read,
                // DoConvert renders, SaveAsTIFF writes the output.
                using Aspose.Pdf.Facades.PdfConverter inversionImage = new Aspose.Pdf.Facades.PdfConverter();

                checkPoint++;

                try
                {

                    // A bind failure returns 28 with its own message, labelled in the log as an
                    // encryption check, kept apart from the general 18.
                    inversionImage.BindPdf(sInFile);

                }
                catch (Exception e1)
                {
                    string errortext1 = e1.Message;
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2TIF", "ConvertPDF2TIF Check Encryption ERROR: " + errortext1 + " - " + checkPoint);
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPDF2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    quellschonMal.Dispose();
                    return (int)ConvertErrorCodes.ErrorPDF2TIFF4;
                }

                checkPoint++;


                // Second deadline check, after binding and before any rendering work.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Timeout II aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }
                //ENDIF


                try
                {
                    checkPoint++;

                    // The count is read before DoConvert, so an over-long PDF is refused before
                    // any page is rendered; e.g. 51 pages against a limit of 50 returns 13.
                    iPageCount = inversionImage.PageCount;
                    if (iPageCount > iMaxPageToAbort)
                    {
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Too many Pages " + iPageCount);
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                        quellschonMal.Dispose();

                        return (int)ConvertErrorCodes.ErrorTooManyPages;
                    }

                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "Start Convert ");

                    // Exceptions from counting or DoConvert return 24, separate from bind (28) and
                    // save (18) failures.
                    inversionImage.DoConvert();
                }
                catch (Exception e)
                {
                    string errortext = e.Message;

                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: bei Passwort-Workaround aufgetreten " + errortext + " - " + checkPoint);
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorPDF2TIFF2;
                }

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "Conversion done ");


                checkPoint++;

                // Third deadline check, between rendering and writing the TIFF.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Timeout III aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                    quellschonMal.Dispose();

                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }
                //ENDIF

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "vor SetPDFCompressionType ");
                // The TIFF compression is derived from sConvertInfo by SetPDFCompressionType and
                // applied when saving.
                Aspose.Pdf.Devices.CompressionType ct = SetPDFCompressionType(sConvertInfo);
                
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "vor SaveAsTiff ");
                inversionImage.SaveAsTIFF(sOutFile, ct);

                checkPoint++;
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "PageCount = " + iPageCount);

            }
            catch (Exception e)
            {
                string errortext = e.Message;

                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ConvertPdf2Tiff ERROR: " + errortext + " - " + checkPoint);
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);

                quellschonMal.Dispose();

                // 18 catches everything the inner blocks don't handle, including exceptions while
                // writing the TIFF.
                return (int)ConvertErrorCodes.ErrorPDF2TIFF;
            }


            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "Ende ");
            quellschonMal.Dispose();
            return retval;
        }


    }

}
