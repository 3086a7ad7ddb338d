/*
 * Converts input bytes into PDF streams with Aspose.Cells, Aspose.Slides, Aspose.Email with
 * Aspose.Words, or GdPicture, chosen by the private method for the source format. It also builds a
 * one-page PDF around a given text and extracts plain text from document files on disk. Every
 * method catches its own exceptions and reports failure as a numeric code rather than throwing,
 * with 0 meaning success (except the image methods, which can return a GdPicture status). The
 * byte-array methods share ReadByteArray2MemoryStream. The full-text methods share one sequence:
 * set the license, load the file, check the deadline, check the page limit, save as text, then
 * read the text back (presentations collect the text of their text frames instead).
 */
using System;
using System.IO;
using System.Text;

namespace Converter.Worker
{
    public sealed partial class DocumentConverterWorker : IDisposable
    {
        #region "Konvertierung von Stream in PDF-Stream"

        /// <summary>
        /// Loads a workbook from the bytes and saves it as PDF into mPdfStream. Codes: 0 ok, 69
        /// empty input, 72 CSV load failed, 73 workbook load failed, 71 PDF save failed, 70 any
        /// other exception. mPdfStream stays null for every code except 0 and 71.
        /// </summary>
        private int ConvertXls2PDFStream(byte[] sInFileAsByteArray, DocumentConverterWorker.QuellFormat quellFormat, out MemoryStream mPdfStream)
        {
            int iLen;
            // iStep only counts progress for the log messages, so a failure can be placed within
            // the method; it never changes the flow.
            int iStep = 0;
            MemoryStream mXlsStream;
            mPdfStream = null;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "Start mit Quellformat : " + quellFormat.ToString());

                Aspose.Cells.Workbook docWorkbook = null;
                // The position is reset to 0 so that the Workbook constructor reads from the first
                // byte. A null array makes byteArray.Length throw inside the helper, which then
                // returns a null stream with iLen 0, so this method returns 69.
                mXlsStream = ReadByteArray2MemoryStream(sInFileAsByteArray, out iLen, true);
                iStep++;

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "Stream-Länge: " + iLen.ToString());
                if (iLen > 0)
                {
                    // CSV has no binary signature, so it is loaded with text load options; every
                    // other source format goes to the plain constructor.
                    if (quellFormat == DocumentConverterWorker.QuellFormat.Csv)
                    {
                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "Verarbeitung von CSV ");

                        Aspose.Cells.TxtLoadOptions Opt1 = new Aspose.Cells.TxtLoadOptions();
                        iStep++;
                        try
                        {
                            docWorkbook = new Aspose.Cells.Workbook(mXlsStream, Opt1);
                        }
                        catch (Exception exc)
                        {
                            doLogForce(nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "ERROR: CSV-Stream kann nicht als Workbook angelegt werden " + exc.Message + ": " + iStep.ToString());
                            return (int)ConvertErrorCodes.Error_ConvertXls2PDFStream_4;
                        }
                    }
                    else
                    {
                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "Verarbeitung von XLS ");
                        iStep++;
                        try
                        {
                            docWorkbook = new Aspose.Cells.Workbook(mXlsStream);
                        }
                        catch (Exception exc)
                        {
                            doLogForce(nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "ERROR: Excel-Stream kann nicht als Workbook angelegt werden " + exc.Message + ": " + iStep.ToString());
                            return (int)ConvertErrorCodes.Error_ConvertXls2PDFStream_5;
                        }
                    }

                    // Macros are removed before saving, so the PDF is produced from a workbook
                    // without macro content.
                    docWorkbook.RemoveMacro();
                }
                else
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "ERROR: Excel-Stream hat 0 Byte Länge! ");
                    return (int)ConvertErrorCodes.Error_ConvertXls2PDFStream_1;
                }

                ///---- Konvertierung ----
                iStep++;
                // The PDF stream is created only after loading has succeeded, so all load-failure
                // codes leave mPdfStream null.
                mPdfStream = new MemoryStream();

                try
                {
                    // The stream is not rewound after saving; a caller that reads mPdfStream must
                    // reset its position first.
                    docWorkbook.Save(mPdfStream, Aspose.Cells.SaveFormat.Pdf);
                    iStep++;

                    // Clearing the worksheets after the save drops the workbook's content while
                    // the method still holds the object.
                    docWorkbook.Worksheets.Clear();

                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "Ende ok ");
                    return 0;
                }
                catch (Exception exc)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "ERROR Save XLS as PDF " + exc.Message + ": " + iStep.ToString());
                    // This catch handles only save failures, so 71 separates a failed PDF export
                    // from a failed load (72/73) or another exception (70).
                    return (int)ConvertErrorCodes.Error_ConvertXls2PDFStream_3;
                }
            }
            catch (Exception exc)
            {
                doLogForce(nameClass, "DocumentConverterWorker.ConvertXls2PDFStream", "EXCEPTION: " + exc.Message + ", bei Step: " + iStep.ToString());
                return (int)ConvertErrorCodes.Error_ConvertXls2PDFStream_2;
            }
        }

        /// <summary>
        /// Loads a presentation from the bytes and saves it as PDF. Codes: 0 ok, 74 empty input, 76
        /// save failed, 75 any other exception, including a failed load in the Presentation
        /// constructor.
        /// </summary>
        private int ConvertPpt2PDFStream(byte[] sInFileAsByteArray, DocumentConverterWorker.QuellFormat quellFormat, out MemoryStream mPdfStream)
        {
            int iLen;
            int iStep = 0;
            MemoryStream mPptStream;
            mPdfStream = null;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPpt2PDFStream", "Start mit Quellformat : " + quellFormat.ToString());

                Aspose.Slides.Presentation prsPresentation = null;
                mPptStream = ReadByteArray2MemoryStream(sInFileAsByteArray, out iLen, true);
                iStep++;

                if (iLen > 0)
                {
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPpt2PDFStream", "Stream-Länge: " + iLen.ToString());
                    // A constructor failure here is not caught locally, so it reaches the outer
                    // catch and returns 75.
                    prsPresentation = new Aspose.Slides.Presentation(mPptStream);
                }
                else
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertPpt2PDFStream", "ERROR: Ppt-Stream hat 0 Byte Länge! ");
                    return (int)ConvertErrorCodes.Error_ConvertPpt2PDFStream_1;
                }

                ///---- Konvertierung ----
                mPdfStream = new MemoryStream();
                iStep++;
                // The export options are the same as in ConvertPptx2PDFStream: JPEG quality from
                // defaultJpgQuality, metafiles rendered as PNG, Flate text compression and PDF 1.5
                // compliance.
                var pdfOpt = new Aspose.Slides.Export.PdfOptions();
                pdfOpt.JpegQuality = defaultJpgQuality;
                pdfOpt.SaveMetafilesAsPng = true;
                pdfOpt.TextCompression = Aspose.Slides.Export.PdfTextCompression.Flate;
                pdfOpt.Compliance = Aspose.Slides.Export.PdfCompliance.Pdf15;
                iStep++;
                // Only the save is wrapped separately, so code 76 always means the presentation
                // loaded but could not be written as PDF.
                try
                {
                    prsPresentation.Save(mPdfStream, Aspose.Slides.Export.SaveFormat.Pdf, pdfOpt);
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPpt2PDFStream", "Ende ok ");
                    return 0;
                }
                catch (Exception exc)
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertPpt2PDFStream", "ERROR: Ppt-Stream konnte nicht gespeichert werden: " + exc.Message);
                    return (int)ConvertErrorCodes.Error_ConvertPpt2PDFStream_3;
                }
                finally
                {
                    prsPresentation.Dispose();
                }
            }
            catch (Exception exc)
            {
                doLogForce(nameClass, "DocumentConverterWorker.ConvertPpt2PDFStream", "EXCEPTION: " + exc.Message + ", bei Step: " + iStep.ToString());
                return (int)ConvertErrorCodes.Error_ConvertPpt2PDFStream_2;
            }
        }

        /// <summary>
        /// Works like ConvertPpt2PDFStream with the same export options, but has a single catch.
        /// Any exception, whether from loading or saving, returns 78, and an empty input returns
        /// 77.
        /// </summary>
        private int ConvertPptx2PDFStream(byte[] sInFileAsByteArray, DocumentConverterWorker.QuellFormat quellFormat, out MemoryStream mPdfStream)
        {
            int iLen;
            int iStep = 0;
            MemoryStream mPptxStream;
            mPdfStream = null;
            Aspose.Slides.Presentation prsPresentation = null;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPptX2PDFStream", "Start mit Quellformat : " + quellFormat.ToString());

                mPptxStream = ReadByteArray2MemoryStream(sInFileAsByteArray, out iLen, true);
                iStep++;

                if (iLen > 0)
                {
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPptX2PDFStream", "Stream-Länge: " + iLen.ToString());
                    prsPresentation = new Aspose.Slides.Presentation(mPptxStream);
                }
                else
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertPptX2PDFStream", "ERROR: PptX-Stream hat 0 Byte Länge! ");
                    return (int)ConvertErrorCodes.Error_ConvertPptX2PDFStream_1;
                }

                ///---- Konvertierung ----
                mPdfStream = new MemoryStream();
                iStep++;
                var pdfOpt = new Aspose.Slides.Export.PdfOptions();
                pdfOpt.JpegQuality = defaultJpgQuality;
                pdfOpt.SaveMetafilesAsPng = true;
                pdfOpt.TextCompression = Aspose.Slides.Export.PdfTextCompression.Flate;
                pdfOpt.Compliance = Aspose.Slides.Export.PdfCompliance.Pdf15;
                // When this save throws, mPdfStream has already been assigned and may hold partial
                // output, although the method returns 78.
                prsPresentation.Save(mPdfStream, Aspose.Slides.Export.SaveFormat.Pdf, pdfOpt);

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPptX2PDFStream", "Ende ok ");
                return 0;
            }
            catch (Exception exc)
            {
                doLogForce(nameClass, "DocumentConverterWorker.ConvertPptX2PDFStream", "EXCEPTION: " + exc.Message + ", bei Step: " + iStep.ToString());
                return (int)ConvertErrorCodes.Error_ConvertPptX2PDFStream_2;
            }
            finally
            {
                if (prsPresentation != null)
                {
                    prsPresentation.Dispose();
                }
            }
        }

        /// <summary>
        /// Converts an e-mail to PDF in two stages: the message is saved as HTML into a memory
        /// stream, and that stream is then loaded by Aspose.Words and saved as PDF. Codes: 0 ok, 79
        /// empty input, 80 any exception from either stage.
        /// </summary>
        private int ConvertMsgEml2PDFStream(byte[] sInFileAsByteArray, DocumentConverterWorker.QuellFormat quellFormat, out MemoryStream mPdfStream)
        {
            int iLen;
            int iStep = 0;
            MemoryStream mMsgEmlStream;
            mPdfStream = null;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertMsgEml2PDFStream", "Start mit Quellformat : " + quellFormat.ToString());

                MemoryStream mHtmlStream = new MemoryStream();

                mMsgEmlStream = ReadByteArray2MemoryStream(sInFileAsByteArray, out iLen, true);
                iStep++;

                if (iLen > 0)
                {
                    // getMailMessage receives the stream and the source format and returns the
                    // parsed message; the empty first argument is passed as it stands.
                    Aspose.Email.MailMessage message = getMailMessage("", mMsgEmlStream, quellFormat);

                    Aspose.Email.SaveOptions msgOptions = Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat);
                    message.Save(mHtmlStream, msgOptions);
                    iStep++;
                    // Rewinding is required because saving the message leaves the position at the
                    // end; without it the Aspose.Words load would start at the end of the data and
                    // find nothing.
                    mHtmlStream.Position = 0;

                    Aspose.Words.LoadOptions lo = new Aspose.Words.LoadOptions();
                    // The load format is set explicitly, so Aspose.Words does not detect the
                    // format of the intermediate stream from its content.
                    lo.LoadFormat = Aspose.Words.LoadFormat.Html;
                    iStep++;

                    Aspose.Words.Document doc = new Aspose.Words.Document(mHtmlStream, lo);
                    iStep++;
                    mPdfStream = new MemoryStream();
                    // mPdfStream is assigned only on this path, so a failure in any earlier step
                    // leaves it null when code 80 is returned.
                    doc.Save(mPdfStream, Aspose.Words.SaveFormat.Pdf);
                }
                else
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertMsgEml2PDFStream", "ERROR: MsgEml-Stream hat 0 Byte Länge! ");
                    return (int)ConvertErrorCodes.Error_ConvertMsgEml2PDFStream_1;
                }
                iStep++;

                return 0;
            }
            catch (Exception exc)
            {
                doLogForce(nameClass, "DocumentConverterWorker.ConvertMsgEml2PDFStream", "EXCEPTION: " + exc.Message + ", bei Step: " + iStep.ToString());
                return (int)ConvertErrorCodes.Error_ConvertMsgEml2PDFStream_2;
            }

        }


        /// <summary>
        /// Converts an image to PDF with GdPicture. TIF input takes its own path that adds every
        /// page to one PDF; all other formats are saved directly as a single PDF. The return value
        /// is either the numeric GdPicture status of the final save, with its text in sConvertInfo,
        /// or 82 (TIF exception), 83 (other-format exception) or 84 (outer exception), with the
        /// exception message in sConvertInfo.
        /// </summary>
        private int ConvertImage2PDFStream(byte[] sInFileAsByteArray, DocumentConverterWorker.QuellFormat quellFormat, out MemoryStream mPdfStream, string sFileName, out string sConvertInfo)
        {
            // mPdfStream starts as null, so any exception before a stream is created leaves the
            // caller with null.
            mPdfStream = null;
            int iImageID;
            int iStep = 0;

            try
            {
                ///---- Verarbeitung von TIF als Spezialfall ----

                if (quellFormat.Equals(DocumentConverterWorker.QuellFormat.Tif))
                {
                    try
                    {
                        ///---- Start TIF ----

                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream 1", "Start mit Quellformat : " + quellFormat.ToString() + " Name: " + sFileName);

                        // The TIF path works on the raw byte array directly and does not call
                        // ReadByteArray2MemoryStream.
                        GdPicture14.GdPictureImaging gdImage = new GdPicture14.GdPictureImaging();
                        iStep++;
                        sConvertInfo = "";

                        GdPicture14.GdPictureStatus gdStatus = GdPicture14.GdPictureStatus.OK;

                        iStep++;
                        GdPicture14.GdPicturePDF gdPdf = new GdPicture14.GdPicturePDF();

                        iStep++;
                        // Anzahl der Seiten lesen
                        iImageID = gdImage.CreateGdPictureImageFromByteArray(sInFileAsByteArray);
                        iStep++;
                        // The image handle returned by the library is used for all later page
                        // calls; GetPageCount gives the number of pages that the loop walks
                        // through.
                        int iMaxPage = gdImage.GetPageCount(iImageID);

                        iStep++;
                        // Pages are counted from 1 here. With three pages, pages 1, 2 and 3 are
                        // selected in turn and each is added to the same PDF.
                        for (int i = 1; i <= iMaxPage; i++)
                        {
                            gdImage.TiffSelectPage(iImageID, i);
                            //##### Wichtig für mehrseitige Bilder
                            gdImage.GifCreateMultiFrameFromGdPictureImage(iImageID);

                            // The PDF document is created only once, at the first page, so all
                            // later pages are appended to that same document.
                            if (i == 1)
                            {
                                gdStatus = gdPdf.NewPDF();

                            }

                            // Each call adds the currently selected page of the image handle as a
                            // new page of the PDF.
                            gdPdf.AddImageFromGdPictureImage(iImageID, false, true);
                        }
                        iStep++;
                        mPdfStream = new MemoryStream();
                        iStep++;
                        // The save status becomes both the return value and sConvertInfo, so a
                        // save that completes without an exception but reports a non-OK status
                        // still reaches the caller.
                        gdStatus = gdPdf.SaveToStream(mPdfStream);
                        iStep++;
                        sConvertInfo = gdStatus.ToString();
                        gdImage.ReleaseGdPictureImage(iImageID);
                        gdPdf.Dispose();
                        gdImage.Dispose();

                        return (int)gdStatus;
                    }
                    catch (Exception exc)
                    {
                        doLogForce(nameClass, "DocumentConverterWorker.ConvertImage2PDFStream 1", "EXCEPTION: " + exc.Message + ", bei Step: " + iStep.ToString());
                        sConvertInfo = exc.Message;
                        // 82 marks an exception on the TIF path, separate from 83 for the other
                        // formats.
                        return (int)ConvertErrorCodes.Error_ConvertImage2PDFStream_2;
                    }
                }

                ///---- normaler Ablauf für alle anderen Bildformate ----

                try
                {

                    // Steps of the non-TIF path start at 10, so the logged step number shows which
                    // path failed.
                    iStep = 10;

                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream 2", "Start mit Quellformat : " + quellFormat.ToString() + " Name: " + sFileName);

                    GdPicture14.GdPictureImaging gdImage = new GdPicture14.GdPictureImaging();

                    sConvertInfo = "";
                    iStep++;

                    iImageID = gdImage.CreateGdPictureImageFromByteArray(sInFileAsByteArray);
                    iStep++;
                    mPdfStream = new MemoryStream();
                    iStep++;
                    // The image handle is written straight into mPdfStream as a PDF. The metadata
                    // arguments are these fixed literal strings, not values taken from the file.
                    GdPicture14.GdPictureStatus gdStatus = gdImage.SaveAsPDF(iImageID, mPdfStream, false, "Title", "Author", "Subject", "Keys", "Creator");

                    iStep++;


                    sConvertInfo = gdStatus.ToString();
                    gdImage.ReleaseGdPictureImage(iImageID);
                    gdImage.Dispose();

                    iStep++;

                    // As on the TIF path, the GdPicture status is returned as an int instead of
                    // one of this class's own codes.
                    return (int)gdStatus;
                }
                catch (Exception exc)
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertImage2PDFStream 2", "EXCEPTION: " + exc.Message + ", bei Step: " + iStep.ToString());
                    sConvertInfo = exc.Message;
                    return (int)ConvertErrorCodes.Error_ConvertImage2PDFStream_3;
                }
            }
            catch (Exception exc)
            {
                doLogForce(nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "EXCEPTION: " + exc.Message + ", bei Step: " + iStep.ToString());
                sConvertInfo = exc.Message;
                // The outer catch gets only what the two inner blocks did not handle; each inner
                // block has its own catch, so this is the last fallback, with code 84.
                return (int)ConvertErrorCodes.Error_ConvertImage2PDFStream_4;
            }
        }

        /// <summary>
        /// Builds a PDF page by page through GdPicturePDF: it creates an empty PDF, loads it back,
        /// then for each image page inserts a page of the image's size in inches and draws the
        /// image onto it. It counts good and bad pages. Codes: 85 PDF setup failed, 81 no image
        /// handle, 84 no page succeeded or an exception occurred, 83 final save failed, 0
        /// otherwise.
        /// </summary>
        private int ConvertImage2PDFStream_deprecated(byte[] sInFileAsByteArray, DocumentConverterWorker.QuellFormat quellFormat, out MemoryStream mPdfStream, string sFileName, out string sConvertInfo)
        {
            mPdfStream = null;
            int iLen;
            int iStep = 0;
            MemoryStream mImgStream;
            int iImageID;
            int iCountOk = 0;
            int iCountErr = 0;
            double iWidth = 0;
            double iHeight = 0;
            string sResource = "";
            int iPage = 0;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "Start mit Quellformat : " + quellFormat.ToString() + " Name: " + sFileName);

                sConvertInfo = "";

                GdPicture14.GdPictureStatus gdStatus;
                GdPicture14.GdPictureImaging gdImage = new GdPicture14.GdPictureImaging();
                GdPicture14.GdPicturePDF gdPdf = new GdPicture14.GdPicturePDF();

                iStep++;

                // The image bytes are copied into a rewound stream; iLen is only logged here and
                // does not stop an empty input.
                mImgStream = ReadByteArray2MemoryStream(sInFileAsByteArray, out iLen, true);
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "Stream-Länge: " + iLen.ToString());
                mPdfStream = new MemoryStream();
                iStep++;

                // Each step runs only while the previous status is OK, so the first failing call
                // determines the status that is reported with code 85.
                gdStatus = gdPdf.NewPDF();
                if (gdStatus == GdPicture14.GdPictureStatus.OK)
                {
                    gdStatus = gdPdf.SaveToStream(mPdfStream);
                }

                if (gdStatus == GdPicture14.GdPictureStatus.OK)
                {
                    gdStatus = gdPdf.LoadFromStream(mPdfStream);
                }
                if (gdStatus != GdPicture14.GdPictureStatus.OK)
                {
                    sConvertInfo = gdStatus.ToString();
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "ERROR: PDF von Stream laden " + gdStatus.ToString());
                    return (int)ConvertErrorCodes.Error_ConvertImage2PDFStream_5;
                }

                mImgStream.Position = 0;
                iStep++;

                // The image stream is rewound first, because this call reads from the current
                // position.
                iImageID = gdImage.CreateGdPictureImageFromStream(mImgStream);
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "Image-ID: " + iImageID.ToString());

                // A handle of 0 or less is taken to mean the image could not be created, which
                // returns 81.
                if (iImageID > 0)
                {
                    int iMaxPage;
                    iMaxPage = gdImage.TiffGetPageCount(iImageID);
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "Anzahl Seiten: " + iMaxPage.ToString());
                    for (int i = 1; i <= iMaxPage; i++)
                    {
                        iStep++;
                        gdPdf.SelectPage(i);
                        if (quellFormat == DocumentConverterWorker.QuellFormat.Tif)
                        {
                            // Only TIF input selects an image page per pass; for other formats
                            // gdStatus keeps the value from the previous step.
                            gdStatus = gdImage.TiffSelectPage(iImageID, i);
                        }
                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "Status nach SelectTiffPage: " + gdStatus.ToString());
                        if (gdStatus == GdPicture14.GdPictureStatus.OK)
                        {

                            iWidth = gdImage.GetWidthInches(iImageID);
                            iHeight = gdImage.GetHeightInches(iImageID);
                            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "Width/Height: " + iWidth.ToString() + " / " + iHeight.ToString());
                            iPage++;
                            iStep++;
                            try
                            {
                                // The image is registered as a resource of the PDF, and the
                                // returned name is used later by DrawImage to place it.
                                sResource = gdPdf.AddImageFromGdPictureImage(iImageID, false, false);

                                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "Res-Name: " + sResource + "!");
                                // An empty resource name means nothing can be drawn, so the status
                                // is set to a non-OK value and the page counts as failed.
                                if (sResource.Equals(""))
                                {
                                    gdStatus = GdPicture14.GdPictureStatus.NoPageSpecified;
                                    doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "WARNING: Kein Res-Name gesetzt " + iStep.ToString());
                                }
                            }
                            catch (Exception exc)
                            {
                                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "ERROR: Res-Name konnte nicht gesetzt werden: " + exc.Message + ": " + iStep.ToString());
                                gdStatus = GdPicture14.GdPictureStatus.GenericError;
                            }
                        }

                        if (gdStatus == GdPicture14.GdPictureStatus.OK)
                        {
                            iStep++;
                            // The unit and origin are set so that the inch sizes from
                            // GetWidthInches/GetHeightInches and the 0,0 position of DrawImage
                            // refer to the page's top-left corner in inches.
                            gdPdf.SetMeasurementUnit(GdPicture14.PdfMeasurementUnit.PdfMeasurementUnitInch);
                            gdPdf.SetOrigin(GdPicture14.PdfOrigin.PdfOriginTopLeft);
                            iStep++;
                            // iPage grows only for pages whose selection succeeded, so inserted
                            // PDF pages are numbered 1, 2, 3 … without gaps.
                            gdStatus = gdPdf.InsertPage((float)iWidth, (float)iHeight, iPage);
                            GdPicture14.GdPictureStatus selectPageStatus;
                            selectPageStatus = gdPdf.SelectPage(iPage);
                            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "SelectPage RC = " + selectPageStatus.ToString());
                            iStep++;
                            if (selectPageStatus == GdPicture14.GdPictureStatus.OK)
                            {
                                gdStatus = gdPdf.DrawImage(sResource, 0, 0, (float)iWidth, (float)iHeight);
                            }
                            else
                            {
                                gdStatus = GdPicture14.GdPictureStatus.GeneralError;
                                doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "WARNING: Pdf-SelectPage fehlgeschlagen " + iStep.ToString());
                            }
                        }
                        // Every pass counts as either OK or failed; sConvertInfo keeps only the
                        // status text of the most recent failure.
                        if (gdStatus == GdPicture14.GdPictureStatus.OK)
                        {
                            iCountOk++;
                        }
                        else
                        {
                            iCountErr++;
                            sConvertInfo = gdStatus.ToString();
                        }
                    }
                    iStep++;
                    // A failed release is only logged as a warning and does not change the result.
                    gdStatus = gdImage.ReleaseGdPictureImage(iImageID);
                    if (gdStatus != GdPicture14.GdPictureStatus.OK)
                    {
                        doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "WARNING: ReleaseGdPictureImage fehlgeschlagen " + iStep.ToString() + ": " + gdStatus.ToString());
                    }
                }
                else
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "ERROR: keine Image-ID gesetzt! ");
                    return (int)ConvertErrorCodes.Error_ConvertImage2PDFStream_1;
                }

                iStep = 100;
                // The document is saved only if at least one page succeeded. With 3 good and 1 bad
                // TIF page it is saved and the method returns 0; with 0 good pages it returns 84.
                if (iCountOk == 0)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "ERROR: Nur fehlerhafte Seiten ok/fail: " + iCountOk.ToString() + "/" + iCountErr.ToString());
                    return (int)ConvertErrorCodes.Error_ConvertImage2PDFStream_4;
                }
                else
                {
                    mPdfStream = new MemoryStream();
                    gdStatus = gdPdf.SaveToStream(mPdfStream);
                    if (gdStatus != GdPicture14.GdPictureStatus.OK)
                    {
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "ERROR: PDFSaveToStream Rc = " + gdStatus.ToString());
                        return (int)ConvertErrorCodes.Error_ConvertImage2PDFStream_3;
                    }

                }

                iStep++;
                // A failed close is only logged; code 0 is still returned, because the PDF was
                // already written to the stream.
                gdStatus = gdPdf.CloseDocument();
                if (gdStatus != GdPicture14.GdPictureStatus.OK)
                {
                    doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "WARNING: CloseDocument fehlgeschlagen " + iStep.ToString() + ": " + gdStatus.ToString());
                }


                return 0;
            }
            catch (Exception exc)
            {
                doLogForce(nameClass, "DocumentConverterWorker.ConvertImage2PDFStream", "EXCEPTION: " + exc.Message + ", bei Step: " + iStep.ToString());
                sConvertInfo = exc.Message;
                return (int)ConvertErrorCodes.Error_ConvertImage2PDFStream_2;
            }
        }

        /// <summary>
        /// Copies the whole array into a new MemoryStream and returns its length through iCount. If
        /// the copy throws, for example because byteArray is null, the result is a null stream with
        /// iCount 0, which callers treat as empty input.
        /// </summary>
        private MemoryStream ReadByteArray2MemoryStream(byte[] byteArray, out int iCount, bool resetPosition)
        {
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ReadByteArray2MemoryStream", "Start mit ResetPosition: " + resetPosition.ToString());

                memoryStream.Write(byteArray, 0, byteArray.Length);
                iCount = (int)memoryStream.Length;
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ReadByteArray2MemoryStream", "Stream-Länge: " + iCount.ToString());
                if (resetPosition)
                {
                    // Callers pass true, so the returned stream can be read from its start right
                    // away; with false the position stays at the end of the written data.
                    memoryStream.Position = 0;
                }
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ReadByteArray2MemoryStream", "Ende ok");
                return memoryStream;

            }
            catch (Exception exc)
            {
                doLogForce(nameClass, "DocumentConverterWorker.ReadByteArray2MemoryStream", "EXCEPTION: " + exc.Message);
                memoryStream = null;
                iCount = 0;
                return memoryStream;
            }
        }

        /// <summary>
        /// Builds a new Aspose.Words document containing only the given text, with an icon in front
        /// if requested, and returns its PDF bytes and their length in iLen. Any exception returns
        /// null and sets iLen to 0.
        /// </summary>
        private byte[] CreateEmptyPagePdf(string sErrorText, out long iLen, bool bInsertIcon)
        {
            byte[] pdf;

            MemoryStream pdfStream = new MemoryStream();
            Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder();
            int iStep = 0;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.CreateEmptyPagePdf", "Start Erstellung ");

                // The icon is inserted only when the flag is set and the icon file exists relative
                // to the current working directory; otherwise the page holds only the text.
                if (bInsertIcon == true && File.Exists("Quanetro402.ico") == true) { builder.InsertImage(@"Quanetro402.ico"); }
                builder.Write(sErrorText);
                iStep++;
                builder.Document.Save(pdfStream, Aspose.Words.SaveFormat.Pdf);
                // The stream is rewound after saving, so the following Read copies the PDF from
                // its first byte.
                pdfStream.Position = 0;
                iStep++;

                iLen = pdfStream.Length;
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.CreateEmptyPagePdf", "Mail-Body-Länge: " + iLen.ToString());
                pdf = new byte[iLen];
                iStep++;
                // A single Read is enough for a MemoryStream, which returns all requested bytes
                // that are available; the array has exactly the stream length.
                pdfStream.Read(pdf, 0, (int)iLen);

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.CreateEmptyPagePdf", "Ende ok: ");
                return pdf;
            }
            catch (Exception exc)
            {
                iLen = 0;
                pdf = null;
                doLogForce(nameClass, "DocumentConverterWorker.CreateEmptyPagePdf", "EXCEPTION: " + exc.Message);
                return pdf;
            }
        }


        /// <summary>
        /// Loads a word-processing file or a plain-text file from disk with Aspose.Words, enforces
        /// the deadline and page limit, and returns the text in sFullText. Codes: 0 ok, the nonzero
        /// license result unchanged, 14 timeout, 13 too many pages, 42 any exception.
        /// </summary>
        private int GetFullText_Doc(string sInFile, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, DocumentConverterWorker.QuellFormat quellFormat, out string sFullText)
        {
            MemoryStream mPdfDocStream = new MemoryStream();
            MemoryStream mPdfDocStreamTemp = new MemoryStream();
            int iResult = 0;
            int iStep = 0;
            sFullText = "";

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.GetFullText_Doc", "GetFullText_Doc ");

                // A nonzero license result is returned as it is, before the file is opened, so the
                // caller receives the license code instead of a code from this method.
                iResult = setAsposeLicense_ex(true, false, false, false, true, false);
                if (iResult != 0) { return iResult; }
                iStep++;

                Aspose.Words.Document doc;
                // Text files are not loaded directly: each line is read with the system's default
                // ANSI code page and written into a new document. That document is saved as DOC
                // into a temporary stream and reloaded, so the encoding is set here and not
                // detected by Aspose.Words.
                if (quellFormat == DocumentConverterWorker.QuellFormat.Txt)
                {
                    //--- Bei Textdateien ggf. Basic-Encoding übergeben
                    var builder = new Aspose.Words.DocumentBuilder();
                    using (StreamReader sr = new StreamReader(sInFile, Encoding.Default))
                    {
                        string line;

                        while ((line = sr.ReadLine()) != null)
                        {
                            builder.Writeln(line);
                        }
                    }
                    builder.Document.Save(mPdfDocStreamTemp, Aspose.Words.SaveFormat.Doc);
                    //--- Ende Encoding

                    mPdfDocStreamTemp.Position = 0;
                    doc = new Aspose.Words.Document(mPdfDocStreamTemp);
                }
                else
                {
                    doc = new Aspose.Words.Document(sInFile);
                }
                iStep++;

                // The deadline is checked only once, after loading has finished, so a slow load is
                // never interrupted; only the later steps are skipped.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Doc", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Doc", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    mPdfDocStream.Dispose();
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                // iPageCount is a ref parameter and is set before the limit check, so the caller
                // gets the real page count even when 13 is returned; on a timeout it keeps the
                // caller's value.
                iPageCount = doc.PageCount;

                // Only a count above the limit aborts: with a limit of 10, a 10-page document
                // passes and an 11-page document returns 13.
                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Doc", "ERROR: Zu viele Seiten " + iPageCount.ToString() + " / " + iMaxPageToAbort.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Doc", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    mPdfDocStream.Dispose();
                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }
                iStep++;

                // The document is saved as plain text and the stream is rewound, so
                // WriteStream2String reads the full text from the start.
                doc.Save(mPdfDocStream, Aspose.Words.SaveFormat.Text);
                mPdfDocStream.Position = 0;
                WriteStream2String(mPdfDocStream, out sFullText);
                doc.Sections.Clear();
                mPdfDocStream.Dispose();

                return 0;
            }
            catch (Exception exc)
            {
                var sMsg = exc.Message;
                mPdfDocStream.Dispose();
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Doc", "GetFullText_Doc: " + sMsg + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Doc", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                // 42 stands for any exception in the Word path, separate from 43 for workbooks and
                // 44 for presentations.
                return (int)ConvertErrorCodes.ErrorFullTextDoc;
            }
        }

        /// <summary>
        /// Does the same for workbooks with Aspose.Cells: license, load from the path, deadline
        /// check, then export as tab-separated text into sFullText. Codes: 0 ok, license code, 14
        /// timeout, 13 page limit, 43 any exception.
        /// </summary>
        private int GetFullText_Xls(string sInFile, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, DocumentConverterWorker.QuellFormat quellFormat, out string sFullText)
        {
            MemoryStream mPdfDdsStream = new MemoryStream();
            MemoryStream mPdfDdsStreamTemp = new MemoryStream();
            int iResult = 0;
            int iStep = 0;
            sFullText = "";

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.GetFullText_Xls", "GetFullText_Xls ");

                iResult = setAsposeLicense_ex(false, true, false, false, true, false);
                if (iResult != 0) { return iResult; }
                iStep++;

                Aspose.Cells.Workbook dds = new Aspose.Cells.Workbook(sInFile);
                iStep++;

                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Xls", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Xls", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    mPdfDdsStream.Dispose();
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                // The page count is always set to 1, so the limit check below fails only when
                // iMaxPageToAbort is below 1.
                iPageCount = 1;

                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Xls", "ERROR: Zu viele Seiten " + iPageCount.ToString() + " / " + iMaxPageToAbort.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Xls", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    mPdfDdsStream.Dispose();
                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }
                iStep++;

                // Tab-delimited export turns the workbook's cell contents into plain text, which
                // WriteStream2String then reads from the rewound stream.
                dds.Save(mPdfDdsStream, Aspose.Cells.SaveFormat.TabDelimited);
                mPdfDdsStream.Position = 0;
                WriteStream2String(mPdfDdsStream, out sFullText);
                dds.Worksheets.Clear();
                mPdfDdsStream.Dispose();

                return 0;
            }
            catch (Exception exc)
            {
                var sMsg = exc.Message;
                mPdfDdsStream.Dispose();
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Xls", "GetFullText_Xls ERROR: " + sMsg + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Xls", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorFullTextXls;
            }
        }

        /// <summary>
        /// Does the same for presentations with Aspose.Slides, using the slide count as the page
        /// count, but collects the text of every text frame, masters included, instead of saving a
        /// text file. Codes: 0 ok, license code, 14 timeout, 13 too many slides, 44 any exception.
        /// </summary>
        private int GetFullText_Ppt(string sInFile, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, DocumentConverterWorker.QuellFormat quellFormat, out string sFullText)
        {
            MemoryStream mPdfDsStream = new MemoryStream();
            MemoryStream mPdfDsStreamTemp = new MemoryStream();
            int iResult = 0;
            int iStep = 0;
            sFullText = "";

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.GetFullText_Ppt", "GetFullText_Ppt ");

                iResult = setAsposeLicense_ex(false, false, true, false, true, false);
                if (iResult != 0) { return iResult; }
                iStep++;

                Aspose.Slides.Presentation ds = new Aspose.Slides.Presentation(sInFile);
                iStep++;

                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Ppt", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Ppt", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    mPdfDsStream.Dispose();
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                // Slides count as pages, so a 25-slide presentation with a limit of 20 returns 13
                // and the caller's iPageCount holds 25.
                iPageCount = (ds.Slides).Count;

                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Ppt", "ERROR: Zu viele Seiten " + iPageCount.ToString() + " / " + iMaxPageToAbort.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Ppt", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    mPdfDsStream.Dispose();
                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }
                iStep++;

                StringBuilder sbText = new StringBuilder();
                foreach (Aspose.Slides.ITextFrame tf in Aspose.Slides.Util.SlideUtil.GetAllTextFrames(ds, true)) { sbText.AppendLine(tf.Text); }
                sFullText = sbText.ToString();
                mPdfDsStream.Dispose();

                return 0;
            }
            catch (Exception exc)
            {
                var sMsg = exc.Message;
                mPdfDsStream.Dispose();
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Ppt", "GetFullText_Ppt ERROR: " + sMsg + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.GetFullText_Ppt", "ERRORINFO: InFile: " + sInFile + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorFullTextPpt;
            }
        }

        #endregion
    }
}
