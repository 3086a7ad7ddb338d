/*
 * Renders PDFs to multi-page TIFF through Aspose.PDF (from a memory stream) or GdPicture (from a
 * file). It also turns TIFF-like image files into JPEG or PNG and a PDF's first page into PNG via
 * GdPicture, and re-encodes JPEG, TIFF, GIF or BMP pictures with WPF imaging while optionally
 * writing a scaled JPEG thumbnail. Each conversion checks the requested target format first, then
 * licensing, the deadline and the page limit, and reports its outcome as an integer code. The
 * file-based image wrappers open FileStreams and all funnel into
 * convertImgStream2ImgStreamAndCreateThumbnail, which decodes the first frame once and hands it to
 * saveBitmapSource for each requested output.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Imaging;

using System.IO;

namespace Converter.Worker
{
    sealed public partial class DocumentConverterWorker : IDisposable
    {
        #region ConvertFile2Img
        /// <summary>
        /// Converts the PDF held in msInFile to a TIFF file at sOutFile with Aspose.PDF. It returns
        /// 0 on success, 12 for a target other than Tif, 14 when the deadline has passed before
        /// binding or after conversion, and 13 when the page count exceeds iMaxPageToAbort. It
        /// returns 24 when reading the page count or converting throws, 18 for any other exception,
        /// or the license setter's nonzero code. iPageCount is written as soon as the count is
        /// read, so callers see it even on the 13 return.
        /// </summary>
        int ConvertPDFStream2TIF(MemoryStream msInFile, string sOutFile,
              TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            #region tif-Conversion - uses Aspose.Pdf - InMemory
            int ret = 0;
            // iStep counts completed stages and is written into error logs to show how far the
            // method got. For example, 3 in the outer error log means the converter was created
            // but BindPdf threw, while the inner catch always logs at least 5.
            int iStep = 0;
            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "ConvertPdf2Tiff ");
                // Only TargetFormat.Tif is served here, and the check comes before licensing, so a
                // misrouted call returns 12 without touching Aspose.
                if (xFormat != TargetFormat.Tif)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                // Aspose is licensed before the converter is created; a nonzero result is passed
                // straight back without logging here.
                ret = setAsposeLicense_ex(false, false, false, false, true, false);
                if (ret != 0)
                {
                    return ret;
                }

                iStep++;

                // The first deadline check happens before the PDF is parsed, so an already expired
                // job costs no conversion work.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTimeOut;   // Zeit um
                }

                iStep++;

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "New PDFObject ");

                using Aspose.Pdf.Facades.PdfConverter aspPDF = new Aspose.Pdf.Facades.PdfConverter();

                iStep++;

                // BindPdf sits outside the inner try, so an exception while binding ends in the
                // outer catch with 18, not 24.
                aspPDF.BindPdf(msInFile);

                iStep++;

                // The inner try covers reading the page count and DoConvert; any exception there
                // is reported as 24, which the log text ties to the password workaround, rather
                // than the generic 18.
                try
                {
                    iStep++;
                    iPageCount = aspPDF.PageCount;
                    // A count equal to the limit passes. With iMaxPageToAbort 50, a 50-page PDF
                    // converts and a 51-page one returns 13 before DoConvert runs.
                    if (iPageCount > iMaxPageToAbort)
                    {
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Too many Pages " + iPageCount.ToString());
                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                             + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                        return (int)ConvertErrorCodes.ErrorTooManyPages;  // too much Pages
                    }

                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "Start Convert ");

                    // The order BindPdf, DoConvert, SaveAsTIFF is kept: the converter is bound
                    // first, conversion is started here, and the TIFF is written afterwards.
                    aspPDF.DoConvert();
                }
                catch (Exception ex0)
                {
                    //Workaround weil Bug in aspPDF.BindPdf
                    string msg = ex0.Message;
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: bei Passwort-Workaround aufgetreten " + msg + " - " + iStep.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorPDF2TIFF2; // "incorrect Password/Workaround";
                }

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "Conversion done ");

                iStep++;

                // The second deadline check comes after conversion, so a job that ran past the
                // deadline returns 14 and SaveAsTIFF is never reached.
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERROR: Timeout III aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTimeOut;   // Zeit um
                }

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "vor SetPDFCompressionType ");

                // sConvertInfo selects the TIFF compression through SetPDFCompressionType.
                Aspose.Pdf.Devices.CompressionType xCompressionType = SetPDFCompressionType(sConvertInfo);

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "vor SaveAsTiff ");

                // Writes all pages into one TIFF at sOutFile; an exception here is caught by the
                // outer handler and gives 18.
                aspPDF.SaveAsTIFF(sOutFile, xCompressionType);

                iStep++;

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "PageCount = " + iPageCount.ToString());
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ConvertPdf2Tiff ERROR: " + msg + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff", "ERRORINFO: OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                     + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorPDF2TIFF;
            }
            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF", "Ende ");
            // ret still holds the license result, which is 0 on this path.
            return ret;
            #endregion
        }

        /// <summary>
        /// Converts a PDF file to an LZW-compressed TIFF with GdPicture's viewer. It returns 12 for
        /// a target other than TifGdPicture, 14 on an expired deadline, the license code on license
        /// failure, 2 when the loaded document is not a PDF, and 13 when pages exceed
        /// iMaxPageToAbort. Any exception gives 25; otherwise the save's GdPictureStatus is cast to
        /// int and returned.
        /// </summary>
        int ConvertPDF2TIF_ex(string sInFile, string sOutFile,
          TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            #region tif-Conversion - uses GdPicture
            int iStep = 0;
            int tifQualityParsed;

            // The viewer is created outside the try so the catch block can still call
            // CloseDocument on it.
            GdPicture14.GdViewer viewer = new GdPicture14.GdViewer();
            GdPicture14.GdPictureImaging aspImaging = new GdPicture14.GdPictureImaging();

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF_ex", "ConvertPdf2Tiff via GdPicture");
                if (xFormat != TargetFormat.TifGdPicture)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                iStep++;

                // Programm-Steuerung
                if (isTimeOver(iTimeOver))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                    return (int)ConvertErrorCodes.ErrorTimeOut;   // Zeit um
                }

                iStep++;

                doLog(1, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF_ex", "Set GdPicture License ");

                // Licensing comes after the deadline check; a failure is logged with doLogForce
                // and its code is returned without loading the file.
                int nLicRetcode = setGdPictureLicense();
                if (nLicRetcode != 0)
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertPDF2TIF_ex", "ERROR bei GdPicture-Lizenzsetzen Rc: " + nLicRetcode.ToString());
                    return nLicRetcode;
                }

                iStep++;

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF_ex", "LoadFromFile ");

                // DisplayFromFile loads the document. The type check afterwards rejects inputs
                // that load but are not PDFs, and the document is closed before 2 is returned.
                viewer.DisplayFromFile(sInFile);
                if (viewer.GetDocumentType() != GdPicture14.DocumentType.DocumentTypePDF)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERROR: File ist nicht vom Typ PDF ");
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());

                    viewer.CloseDocument();
                    return (int)ConvertErrorCodes.FormatNotRecognized; // Keine PDF-Datei
                }

                iStep++;

                // Same limit rule as the Aspose path: a count equal to iMaxPageToAbort passes, and
                // iPageCount is set even when 13 is returned.
                iPageCount = viewer.PageCount;
                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERROR: Too many Pages " + iPageCount.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());

                    viewer.CloseDocument();
                    return (int)ConvertErrorCodes.ErrorTooManyPages;  // too many Pages
                }

                iStep++;

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF_ex", "Schleife über Seiten ");

                // An empty or whitespace sConvertInfo becomes "0", which the next check maps to
                // 200. A non-numeric value makes int.Parse throw, which lands in the catch and
                // returns 25.
                if (sConvertInfo.Trim() == "") sConvertInfo = "0";
                tifQualityParsed = int.Parse(sConvertInfo.Trim());
                // Values outside 100 to 400 fall back to 200; for example, 300 stays while 50 and
                // 500 become 200.
                if (tifQualityParsed.Equals(0) || tifQualityParsed < 100 || tifQualityParsed > 400)
                    tifQualityParsed = 200;

                // All pages go into a single LZW TIFF. The status is not checked here; it is
                // returned as an int after the document is closed.
                GdPicture14.GdPictureStatus statSaveAsTIF = viewer.SaveDocumentToTIFF(sOutFile, GdPicture14.TiffCompression.TiffCompressionLZW);
                iStep++;

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF_ex", "Close Document ");

                viewer.CloseDocument();

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPDF2TIFF_ex", "Ende ");

                return (int)statSaveAsTIF;

            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                // Closing in the catch releases the loaded document even when loading, counting or
                // saving threw.
                viewer.CloseDocument();
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ConvertPdf2Tiff_ex ERROR: " + msg + " - " + iStep.ToString());
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Tiff_ex", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                     + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort.ToString() + ", iTimeOver: " + iTimeOver.ToString());
                return (int)ConvertErrorCodes.ErrorPDF2TIFF3;   // GdPicture Exception?
            }
            #endregion
        }

        /// <summary>
        /// Re-encodes an image file into sOutFile with no thumbnail and returns convRes from the
        /// shared stream routine. The output file is created before the input is opened, and
        /// exceptions from either FileStream constructor reach the caller, because only the shared
        /// routine catches.
        /// </summary>
        private int convertImg2Img(string sInFile, string sOutFile,
          QuellFormat sourceFormat, TargetFormat xFormat,
           string sConvertInfo, ref int iPageCount)
        {
            using (System.IO.FileStream fileOutStream = new System.IO.FileStream(sOutFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                using (Stream fileInStream = new System.IO.FileStream(sInFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    int thumbRes, convRes;
                    // A null thumbnail stream makes the shared routine skip thumbnail work, so
                    // thumbRes stays 0 and only convRes matters.
                    convertImgStream2ImgStreamAndCreateThumbnail(fileInStream, fileOutStream, sourceFormat, xFormat,
                                                                  null, 0, 0, 0,
                                                                  out thumbRes, out convRes);

                    return convRes;
                }
            }
        }

        /// <summary>
        /// Writes only a JPEG thumbnail of sInFile, scaled to thumbX by thumbY at JPEG quality
        /// thumbQ. TargetFormat.NotSpecified has no effect because the null conversion stream means
        /// no conversion is saved.
        /// </summary>
        private int createThumbnailForImg(String sInFile, QuellFormat sourceFormat,
          String thumbnailOutFile, int thumbX, int thumbY, int thumbQ)
        {
            using (System.IO.FileStream thumbOutStream = new System.IO.FileStream(thumbnailOutFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                using (Stream fileInStream = new System.IO.FileStream(sInFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    int thumbRes, convRes;
                    convertImgStream2ImgStreamAndCreateThumbnail(fileInStream, null, sourceFormat, TargetFormat.NotSpecified,
                                                                  thumbOutStream, thumbX, thumbY, thumbQ,
                                                                  out thumbRes, out convRes);

                    return thumbRes;
                }
            }
        }

        /// <summary>
        /// Opens the input once and chooses which outputs to create: conversion plus thumbnail,
        /// conversion only, or thumbnail only, so one decode serves both. When conversionOutFile is
        /// null, thumbnailOutFile must be non-null, or the FileStream constructor throws before any
        /// out value is assigned.
        /// </summary>
        private void convertAndCreateThumbnailForImg(string sInFile, string conversionOutFile, string sConvertInfo,
          QuellFormat sourceFormat, TargetFormat xFormat,
           string thumbnailOutFile, int thumbX, int thumbY, int thumbQ,
            ref int iPageCount, out int thumbRes, out int convRes)
        {
            using (Stream fileInStream = new System.IO.FileStream(sInFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                if (conversionOutFile != null)
                {
                    using (System.IO.FileStream fileOutStream = new System.IO.FileStream(conversionOutFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        if (thumbnailOutFile != null)
                        {
                            using (System.IO.FileStream thumbOutStream = new System.IO.FileStream(thumbnailOutFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                            {
                                convertImgStream2ImgStreamAndCreateThumbnail(fileInStream, fileOutStream, sourceFormat, xFormat,
                                                                              thumbOutStream, thumbX, thumbY, thumbQ,
                                                                              out thumbRes, out convRes);
                            }
                        }
                        else
                        {
                            convertImgStream2ImgStreamAndCreateThumbnail(fileInStream, fileOutStream, sourceFormat, xFormat,
                                                                          null, thumbX, thumbY, thumbQ,
                                                                          out thumbRes, out convRes);
                        }
                    }
                }
                else
                {
                    using (System.IO.FileStream thumbOutStream = new System.IO.FileStream(thumbnailOutFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        convertImgStream2ImgStreamAndCreateThumbnail(fileInStream, null, sourceFormat, xFormat,
                                                                      thumbOutStream, thumbX, thumbY, thumbQ,
                                                                      out thumbRes, out convRes);
                    }
                }
            }
        }

        /// <summary>
        /// Stream overload that writes only the thumbnail and returns thumbRes; the caller keeps
        /// ownership of both streams.
        /// </summary>
        private int createThumbnailForImg(System.IO.Stream imageStreamSource, QuellFormat sourceFormat,
            string sConvertInfo, ref int iPageCount,
             System.IO.Stream thumbnailOutStream, int thumbX, int thumbY, int thumbQ)

        {
            int convRes, thumbRes;
            convertImgStream2ImgStreamAndCreateThumbnail(imageStreamSource, null, sourceFormat, TargetFormat.NotSpecified,
                                                          thumbnailOutStream, thumbX, thumbY, thumbQ,
                                                          out thumbRes, out convRes);

            return thumbRes;
        }

        /// <summary>
        /// Stream overload that writes only the conversion and returns convRes; the caller keeps
        /// ownership of both streams.
        /// </summary>
        private int convertImgStream2ImgStream(System.IO.Stream imageStreamSource, System.IO.Stream conversionOutStream,
            QuellFormat sourceFormat, TargetFormat conversionTargetFormat,
             string sConvertInfo, ref int iPageCount)
        {
            int convRes, thumbRes;
            convertImgStream2ImgStreamAndCreateThumbnail(imageStreamSource, conversionOutStream, sourceFormat, conversionTargetFormat,
                                                           null, 0, 0, 0,
                                                           out thumbRes, out convRes);

            return convRes;
        }

        /// <summary>
        /// Decodes the first frame of the source once, then saves a scaled JPEG thumbnail if
        /// thumbnailOutStream is set and a re-encoding in conversionTargetFormat if
        /// conversionOutStream is set. Each result is 0 on success and 12 from saveBitmapSource for
        /// an unsupported target. Both are 10 when no output is requested, when the source format
        /// is not Jpg, Tif, Gif or Bmp, or when anything throws, even if one output was already
        /// written.
        /// </summary>
        private void convertImgStream2ImgStreamAndCreateThumbnail(System.IO.Stream imageStreamSource,
          System.IO.Stream conversionOutStream, QuellFormat sourceFormat, TargetFormat conversionTargetFormat,
           System.IO.Stream thumbnailOutStream, int thumbX, int thumbY, int thumbQ,
            out int thumbRes, out int convRes)
        {
            try
            {
                // Both out values start at 0, so an output that is not requested reports success.
                thumbRes = 0;
                convRes = 0;
                if (conversionOutStream == null && thumbnailOutStream == null)
                {
                    convRes = (int)ConvertErrorCodes.ErrorIMG2JPG;
                    thumbRes = (int)ConvertErrorCodes.ErrorIMG2JPG;
                    return;
                }

                BitmapSource bitmapSource;
                // With BitmapCacheOption.None the decoder reads from the stream when pixels are
                // needed, so imageStreamSource must stay open until every save finishes. The file
                // wrappers ensure this by saving inside their using blocks.
                BitmapCacheOption cacheFlag = BitmapCacheOption.None;
                if (conversionOutStream != null && thumbnailOutStream != null) cacheFlag = BitmapCacheOption.Default;

                BitmapDecoder bitmapDecoder;

                // The decoder is picked from the declared sourceFormat, not from the stream's
                // content. A stream that does not match makes the decoder throw, which ends in the
                // catch with 10.
                if (sourceFormat == QuellFormat.Jpg)
                {
                    // PreservePixelFormat keeps the source pixel format instead of converting it
                    // while decoding.
                    bitmapDecoder = new JpegBitmapDecoder(imageStreamSource,
                                                           BitmapCreateOptions.PreservePixelFormat, cacheFlag);
                }
                else if (sourceFormat == QuellFormat.Tif)
                {
                    bitmapDecoder = new TiffBitmapDecoder(imageStreamSource,
                                                           BitmapCreateOptions.PreservePixelFormat, cacheFlag);
                }
                else if (sourceFormat == QuellFormat.Gif)
                {
                    bitmapDecoder = new GifBitmapDecoder(imageStreamSource,
                                                           BitmapCreateOptions.PreservePixelFormat, cacheFlag);
                }
                else if (sourceFormat == QuellFormat.Bmp)
                {
                    bitmapDecoder = new BmpBitmapDecoder(imageStreamSource,
                                                           BitmapCreateOptions.PreservePixelFormat, cacheFlag);
                }
                else
                {
                    convRes = (int)ConvertErrorCodes.ErrorIMG2JPG;
                    thumbRes = (int)ConvertErrorCodes.ErrorIMG2JPG;
                    return;
                }

                // Only the first frame is used, so a multi-page TIFF or an animated GIF produces a
                // single-image output.
                bitmapSource = bitmapDecoder.Frames[0];

                if (thumbnailOutStream != null)
                {
                    // The thumbnail is always JPEG and is stretched to exactly thumbX by thumbY.
                    // For example, 800x600 into 200x200 is distorted rather than letterboxed;
                    // thumbQ is the JPEG quality.
                    thumbRes = saveBitmapSource(TargetFormat.Jpg, scaleBitmap(bitmapSource, thumbX, thumbY), thumbnailOutStream, thumbQ);
                }

                if (conversionOutStream != null)
                {
                    // The conversion uses defaultJpgQuality, which saveBitmapSource applies only
                    // to Jpg targets.
                    convRes = saveBitmapSource(conversionTargetFormat, bitmapSource, conversionOutStream, defaultJpgQuality);
                }
            }
            catch (Exception)
            {
                // Both results are set to 10 because the out parameters must be assigned on every
                // path and the failing stage is not tracked.
                convRes = (int)ConvertErrorCodes.ErrorIMG2JPG;
                thumbRes = (int)ConvertErrorCodes.ErrorIMG2JPG;
            }
        }

        /// <summary>
        /// Encodes one frame into outStream as JPEG, PNG or TIFF and returns 0, or returns 12
        /// without writing for any other format. quality is applied only to JPEG, where WPF accepts
        /// 1 to 100. A value outside that range throws, which the calling routine turns into 10.
        /// </summary>
        private static int saveBitmapSource(TargetFormat xFormat, BitmapSource bitmapSource, System.IO.Stream outStream, int quality)
        {
            BitmapEncoder encoder;
            if (xFormat == TargetFormat.Jpg)
            {
                encoder = new JpegBitmapEncoder { QualityLevel = quality };
            }
            else if (xFormat == TargetFormat.Png)
            {
                encoder = new PngBitmapEncoder();
            }
            else if (xFormat == TargetFormat.Tif)
            {
                encoder = new TiffBitmapEncoder();
            }
            else
            {
                return (int)ConvertErrorCodes.ErrorTargetFormat;
            }

            // BitmapFrame.Create wraps the source so the encoder accepts it, and only this single
            // frame is written.
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            encoder.Save(outStream);
            // Flush pushes buffered bytes to the underlying stream; the stream is left open for
            // the caller to dispose.
            outStream.Flush();

            return 0;
        }

        /// <summary>
        /// GDI+ path that writes a System.Drawing.Bitmap as JPEG, passing the quality as a single
        /// Quality encoder parameter built with the long overload.
        /// </summary>
        private static void saveBitmapAsJpg(System.Drawing.Bitmap bitmap, System.IO.Stream outStream, int quality)
        {
            System.Drawing.Imaging.Encoder myEncoder;
            EncoderParameters jpegEncoderParameters;
            EncoderParameter jpegEncodingParameter;
            myEncoder = System.Drawing.Imaging.Encoder.Quality;
            jpegEncoderParameters = new EncoderParameters(1);

            jpegEncodingParameter = new EncoderParameter(myEncoder, (long)quality);
            jpegEncoderParameters.Param[0] = jpegEncodingParameter;

            bitmap.Save(outStream, GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg), jpegEncoderParameters);
        }

        /// <summary>
        /// Scans the codec list returned by GetImageDecoders and returns the first entry whose
        /// FormatID equals the format's Guid, or null if none matches.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {
            System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();

            foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a TransformedBitmap that scales source to targetX by targetY pixels with
        /// independent horizontal and vertical factors, so the aspect ratio is not kept. For
        /// example, a 1000x500 source with 200x200 gives scaleX 0.2 and scaleY 0.4. A target of 0
        /// gives a factor of 0.
        /// </summary>
        private static BitmapSource scaleBitmap(BitmapSource source, int targetX, int targetY)
        {
            double scaleX = ((double)targetX) / ((double)source.PixelWidth);
            double scaleY = ((double)targetY) / ((double)source.PixelHeight);

            // Source and Transform must be set between BeginInit and EndInit for the
            // TransformedBitmap to use them.
            TransformedBitmap trBitmap = new TransformedBitmap();
            trBitmap.BeginInit();
            trBitmap.Source = source;

            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(new ScaleTransform(scaleX, scaleY));
            trBitmap.Transform = transformGroup;
            trBitmap.EndInit();

            return trBitmap;
        }

        /// <summary>
        /// Converts an image file to JPEG or PNG through GdPicture. It returns 0 on success, 12 for
        /// any other target, the license code on license failure, and 31 when saving or releasing
        /// reports a non-OK status or anything throws. The input type is not checked here.
        /// </summary>
        int ConvertTif2JPG(string sInFile, string sOutFile,
          TargetFormat xFormat, string sConvertInfo, ref int iPageCount)
        {
            #region tif2JPG conversion
            int step = 0;

            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertTif2JPG", "ConvertTif2JPG ");
            try
            {
                //Ausführung gemäß Parameter unterscheiden 
                if ((xFormat != TargetFormat.Jpg) && (xFormat != TargetFormat.Png))
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertTif2JPG", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertTif2JPG", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo);
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                step++;

                int iImagingObj;
                GdPicture14.GdPictureStatus statConvert;
                GdPicture14.GdPictureImaging aspImaging = new GdPicture14.GdPictureImaging();

                int nLicRetcode = setGdPictureLicense();
                if (nLicRetcode != 0)
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertEMailAndAttach2PDF", "ERROR bei GdPicture-Lizenzsetzen Rc: " + nLicRetcode.ToString());
                    return nLicRetcode;
                }

                step++;

                // CreateGdPictureImageFromFile returns an integer image handle that the save and
                // release calls below refer to.
                iImagingObj = aspImaging.CreateGdPictureImageFromFile(sInFile);

                step++;

                if (xFormat == TargetFormat.Jpg)
                {
                    statConvert = aspImaging.SaveAsJPEG(iImagingObj, sOutFile);
                }
                else
                {
                    statConvert = aspImaging.SaveAsPNG(iImagingObj, sOutFile);
                }

                step++;

                // Release runs only after an OK save, and its own status then decides between 0
                // and 31.
                if (statConvert == GdPicture14.GdPictureStatus.OK)
                {
                    statConvert = aspImaging.ReleaseGdPictureImage(iImagingObj);
                }
                if (statConvert != GdPicture14.GdPictureStatus.OK)
                {
                    return (int)ConvertErrorCodes.ErrorTiff2JPG2;
                }
            }
            catch (Exception ex)
            {
                // step tells the failing stage: 1 means licensing threw, 2 means loading, 3 means
                // saving and 4 means releasing.
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertTif2JPG", "ERROR: Exception " + step.ToString() + " : " + ex.Message);
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertTif2JPG", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                     + ", ConvertInfo: " + sConvertInfo);
                return (int)ConvertErrorCodes.ErrorTiff2JPG2;
            }
            return 0;
            #endregion
        }

        /// <summary>
        /// Renders only page 1 of a PDF file to a 24-bit RGB PNG at iDPI through GdPicture. It
        /// returns 0, 12 for a target other than Png, the license code, the first failing
        /// GdPictureStatus cast to int, or 49 on an exception.
        /// </summary>
        int ConvertPdf2PNG(string sInFile, string sOutFile,
          TargetFormat xFormat, string sConvertInfo, ref int iPageCount, uint iDPI)
        {
            #region Pdf2Png conversion
            int step = 0;

            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertPdf2Png", "ConvertPdf2Png ");
            try
            {
                //Ausführung von Parameter (Header) gesteuert 
                if (xFormat != TargetFormat.Png)
                {
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Png", "ERROR: Ungültiges Zielformat " + xFormat.ToString());
                    doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Png", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                         + ", ConvertInfo: " + sConvertInfo+", DPI: "+iDPI.ToString());
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                step++;

                // A DPI of 0 falls back to 200 with a warning; any other value is used as given.
                if (iDPI == 0)
                {
                    iDPI = 200;
                    doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.ConvertPdf2Png", "Warning: DPI auf Default 200 gesetzt ");
                }

                int iImagingObj;
                GdPicture14.GdPictureStatus statConvert;
                GdPicture14.GdPictureImaging aspImaging = new GdPicture14.GdPictureImaging();
                GdPicture14.GdPicturePDF aspPDF = new GdPicture14.GdPicturePDF();

                int nLicRetcode = setGdPictureLicense();
                if (nLicRetcode != 0)
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertEMailAndAttach2PDF", "ERROR bei GdPicture-Lizenzsetzen Rc: " + nLicRetcode.ToString());
                    return nLicRetcode;
                }

                step++;

                statConvert = aspPDF.LoadFromFile(sInFile, false);
                step++;

                // From here statConvert carries each stage's status, and every step runs only if
                // the previous one left OK, so the first failure's status is the one returned.
                if (statConvert == GdPicture14.GdPictureStatus.OK)
                {
                    if (aspPDF.SelectPage(1) == GdPicture14.GdPictureStatus.OK)
                    {
                        // Rendering happens only after page 1 is selected. A failed selection sets
                        // the handle to 0, which the next check turns into Win32Error.
                        iImagingObj = aspPDF.RenderPageToGdPictureImageEx(iDPI, true);
                    }
                    else
                    {
                        iImagingObj = 0;    //error
                    }
                    if (iImagingObj != 0)
                    {
                        // Converting to 24 bpp RGB leaves no alpha channel in the image before the
                        // PNG is written.
                        statConvert = aspImaging.ConvertTo24BppRGB(iImagingObj);
                    }
                    else
                    {
                        statConvert = GdPicture14.GdPictureStatus.Win32Error;
                    }

                    if (statConvert == GdPicture14.GdPictureStatus.OK)
                    {
                        statConvert = aspImaging.SaveAsPNG(iImagingObj, sOutFile);
                        // iPageCount becomes 1 once the save is attempted, even if SaveAsPNG
                        // returns a failure status.
                        iPageCount = 1;
                    }

                    step++;

                    if (statConvert == GdPicture14.GdPictureStatus.OK)
                    {
                        statConvert = aspImaging.ReleaseGdPictureImage(iImagingObj);
                    }
                }
                // The document is closed only when every earlier stage was OK; for example, if
                // SelectPage fails, Win32Error cast to int is returned.
                if (statConvert == GdPicture14.GdPictureStatus.OK)
                {
                    statConvert = aspPDF.CloseDocument();
                }
                if (statConvert != GdPicture14.GdPictureStatus.OK)
                {
                    return (int)statConvert;
                }
            }
            catch (Exception ex)
            {
                // step tells the failing stage: 1 means licensing threw, 2 means loading, 3 means
                // selecting, rendering, converting or saving, and 4 means releasing or closing.
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Png", "ERROR: Exception " + step.ToString() + " : " + ex.Message);
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.ConvertPdf2Png", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString()
                                     + ", ConvertInfo: " + sConvertInfo);
                return (int)ConvertErrorCodes.ErrorPdf2Png;
            }
            return 0;
            #endregion
        }

        /// <summary>
        /// Strips a second XML declaration from a string. The input is trimmed first, and empty or
        /// declaration-free input comes back trimmed. The search starts at index 1, so a
        /// declaration at the very start is kept and only the first later one, from "&lt;?xml " up
        /// to the next "&gt;", is removed. For example, "&lt;?xml a?&gt;&lt;r/&gt;&lt;?xml b?&gt;"
        /// becomes "&lt;?xml a?&gt;&lt;r/&gt;".
        /// </summary>
        string removeDuplicateXmlDeclaration(string input)
        {
            input = input.Trim();
            if (input.Length == 0)
            {
                return input;
            }

            // Starting at 1 skips the leading declaration. For a one-character input the start
            // index equals the length, which IndexOf allows and answers with -1.
            int firstIndex = input.IndexOf("<?xml ", 1, StringComparison.OrdinalIgnoreCase);
            if (firstIndex == -1)
            {
                return input;
            }

            int closeIndex = input.IndexOf(">", firstIndex, StringComparison.OrdinalIgnoreCase);
            // If no ">" follows, IndexOf returns -1 and the input is returned unchanged.
            if (closeIndex <= firstIndex)
            {
                return input;
            }

            // Removes from "<" through ">" inclusive, hence the +1. In the example above,
            // firstIndex 13 and closeIndex 21 remove 9 characters.
            return input.Remove(firstIndex, closeIndex - firstIndex + 1);
        }
        #endregion
    }
}
