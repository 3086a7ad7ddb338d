/*
 * Converts input files to PDF, XPS, XOD or TIFF and returns an int result code instead of
 * throwing. XML input is loaded as an XSLT stylesheet and transformed with itself as the source
 * document. The resulting HTML is rendered by EvoPdf onto an A4 portrait page: PDF is saved
 * directly, while TIFF, XPS and XOD go on as in-memory PDF to further stream converters. HTML
 * files skip the transform and take the same EvoPdf path, and a second XML route hands the HTML to
 * an Aspose-based TIFF converter. Word, plain-text and spreadsheet files are rendered to TIFF with
 * Aspose.Words or Aspose.Cells, with the compression taken from one character of the convert-info
 * string.
 */
using System;
using System.IO;

using TORDEREL.Common;

using System.Xml.Xsl;
using System.Text;
using EvoPdf.HtmlToPdf.PdfDocument;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;
using System.Threading;

using Aspose.Words;
using Aspose.Words.Saving;

using Aspose.Cells;
using Aspose.Cells.Rendering;

using System.Windows.Forms;

namespace Converter.Worker
{
    public sealed partial class DocumentConverterWorker : IDisposable
    {

        /********************* Konvertieren aus dem XML-Format **************/
        private int ConvertXML2HTML_PDF_XPS(string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            // The transform writes its HTML into this in-memory buffer, which is later rewound and
            // read back as a string for EvoPdf.
            MemoryStream outputhtmlstream = new MemoryStream();
            int ret = 0;
            // step is raised before each stage and written into every error log line, so a logged
            // "Exception 7" shows roughly how far the conversion got before it failed.
            int step = 0;
            // Declared outside the try so the outer catch can close a document that was created
            // before the failure.
            EvoPdf.HtmlToPdf.PdfDocument.Document myDocument = null;

            doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.ConvertXML2HTML_PDF_XPS", "ConvertXML2HTML_PDF_XPS ");

            try
            {
                //Ungültiges Zielformat
                if ((xFormat != TargetFormat.Pdf) && (xFormat != TargetFormat.Xps) && (xFormat != TargetFormat.Xod) && (xFormat != TargetFormat.Tif))
                {
                    // Only PDF, XPS, XOD and TIFF targets are handled; any other format is
                    // rejected with ErrorTargetFormat before the input is read.
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_PDF_XPS", "ERROR: Ungültiges Zielformat " + xFormat);
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo);
                    outputhtmlstream.Dispose();
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                step = step + 1;
                // The writer wraps the HTML buffer; the transform output goes through it, and it
                // is closed only after rendering has finished.
                StreamWriter output = new StreamWriter(outputhtmlstream);

                step = step + 1;

                // These settings are shared by every reader of the input below. DTDs are parsed
                // but no resolver is set, so external DTDs and entities are not fetched; schema
                // validation is requested and insignificant whitespace is dropped.
                XmlReaderSettings xxsettings = new XmlReaderSettings();
                xxsettings.DtdProcessing = DtdProcessing.Parse;
                xxsettings.XmlResolver = null;
                xxsettings.ValidationType = ValidationType.Schema;
                xxsettings.IgnoreWhitespace = true;

                step = step + 1;
                XslCompiledTransform myXsltObj = new XslCompiledTransform();
                step = step + 1;

                string sReplacedContent = null;
                try
                {

                    // Throws an XsltException when the raw text contains "system-property(". That
                    // exception is caught by the outer catch below, so such a file is not
                    // transformed but goes to the plain-text rendering path.
                    CheckForSystemPropertyTags(sInFile, sOutFile, xFormat, sConvertInfo, step);
                    step = step + 1;

                    try
                    {
                        // The input file itself is loaded as the stylesheet, so the XML is
                        // expected to be an XSLT document; the same file is later also read as the
                        // transform's source.
                        using (XmlReader xsltReader = XmlReader.Create(sInFile, xxsettings))
                        {
                            myXsltObj.Load(xsltReader);
                        }
                    }
                    catch (System.Xml.Xsl.XsltException E)
                    {
                        // On a stylesheet error the file is reread as ISO-8859-1 text, a duplicate
                        // XML declaration is removed, and the load is retried from the string.
                        // sReplacedContent then stays non-null, which tells the transform step to
                        // read from this string instead of the file. If the retry also throws an
                        // XsltException, control goes to the plain-text catch.
                        sReplacedContent = File.ReadAllText(sInFile, Encoding.GetEncoding("iso-8859-1"));

                        sReplacedContent = removeDuplicateXmlDeclaration(sReplacedContent);

                        using (StringReader xmlReaderToLoadStylsheet = new StringReader(sReplacedContent))
                        using (XmlReader xsltReader = XmlReader.Create(xmlReaderToLoadStylsheet, xxsettings))
                        {
                            myXsltObj.Load(xsltReader);
                        }
                    }
                }
                catch (System.Xml.Xsl.XsltException E)
                {

                    // Plain-text path: the file is not treated as XML; each text line becomes a
                    // paragraph in an Aspose.Words document, which is saved straight to the target
                    // format. It returns from inside this block, so the EvoPdf code below is not
                    // reached.
                    try
                    {
                        step = step + 1;
                        // Aspose.Wordslizenz 
                        ret = setAsposeLicense_ex(true, false, false, false, false, false);
                        if (ret != 0) { return ret; }
                        step = step + 1;

                        Aspose.Words.Document awDocument;
                        System.IO.MemoryStream awMemoryStream = new System.IO.MemoryStream();
                        step = step + 1;
                        DocumentBuilder awBuilder = new DocumentBuilder();

                        // Lines are read with the system default encoding, not the ISO-8859-1 used
                        // in the retry above.
                        using (System.IO.StreamReader xsltreader = new System.IO.StreamReader(sInFile, System.Text.Encoding.Default))
                        {
                            string sLine = null;
                            while ((sLine = xsltreader.ReadLine()) != null)
                            {
                                awBuilder.Writeln(sLine);
                            }
                            xsltreader.Close();
                            xsltreader.Dispose();
                        }
                        step = step + 1;
                        // The built document is saved as DOC into memory and reopened from there,
                        // and PageCount is read from the reopened copy.
                        awBuilder.Document.Save(awMemoryStream, Aspose.Words.SaveFormat.Doc);
                        awMemoryStream.Position = 0;
                        awDocument = new Aspose.Words.Document(awMemoryStream);
                        awMemoryStream.Close();
                        awMemoryStream.Dispose();
                        step = step + 1;
                        iPageCount = awDocument.PageCount;
                        step = step + 1;
                        // The target checks are separate ifs, but because xFormat was limited to
                        // four values above, exactly one of them runs. TIFF, PDF and XPS are
                        // written directly by Aspose.Words.
                        if (xFormat == TargetFormat.Tif)
                        { awDocument.Save(sOutFile, Aspose.Words.SaveFormat.Tiff); }
                        if (xFormat == TargetFormat.Pdf)
                        { awDocument.Save(sOutFile, Aspose.Words.SaveFormat.Pdf); }
                        if (xFormat == TargetFormat.Xps)
                        { awDocument.Save(sOutFile, Aspose.Words.SaveFormat.Xps); }
                        if (xFormat == TargetFormat.Xod)
                        {
                            // For XOD the document is first rendered to PDF in memory, rewound and
                            // passed to ConvertPDFStream2XPS, whose result becomes the return
                            // value; the other three targets keep the 0 from the license call.
                            MemoryStream awOutStream = new MemoryStream();
                            awDocument.Save(awOutStream, Aspose.Words.SaveFormat.Pdf);
                            awOutStream.Position = 0;
                            ret = ConvertPDFStream2XPS(awOutStream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                            awOutStream.Dispose();
                        }
                        step = step + 1;
                        awDocument.Sections.Clear();

                        return ret;

                    }
                    catch (Exception awE)
                    {
                        // Any exception in the plain-text path, including from the license call or
                        // the save, is logged with the step reached and mapped to
                        // ErrorXML2HTML_PDF_XPS_3.
                        doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_PDF_XPS", "ERROR: Exception bei normalem XPS " + step + " : " + awE.Message);
                        doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                                ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo);
                        return (int)ConvertErrorCodes.ErrorXML2HTML_PDF_XPS_3;

                    }

                }


                step = step + 1;

                // Reached only when the stylesheet loaded. A non-null sReplacedContent means the
                // ISO-8859-1 retry succeeded, so the source is read from that corrected string;
                // otherwise the file is opened again with the same settings.
                if (sReplacedContent != null)
                {
                    using (StringReader xmlReaderToLoadStylsheet = new StringReader(sReplacedContent))
                    using (XmlReader xsltReader = XmlReader.Create(xmlReaderToLoadStylsheet, xxsettings))
                    {
                        // null means no XSLT arguments are passed to the stylesheet.
                        myXsltObj.Transform(xsltReader, null, output);
                    }
                }
                else
                {
                    using (XmlReader xsltReader = XmlReader.Create(sInFile, xxsettings))
                    {
                        myXsltObj.Transform(xsltReader, null, output);
                    }
                }

                step = step + 1;
                // Rewinds the HTML buffer so the reader below starts at its first byte.
                outputhtmlstream.Position = 0;

                step = step + 1;
                myDocument = null;

                step = step + 1;
                myDocument = new EvoPdf.HtmlToPdf.PdfDocument.Document();

                // The document-wide settings are applied before any page exists; the margins set
                // here are repeated for the page added below.
                myDocument.LicenseKey = "EVO_PDF_LICENSE_KEY_PLACEHOLDER";
                step = step + 1;
                myDocument.CompressionLevel = EvoPdf.HtmlToPdf.PdfCompressionLevel.Normal;
                myDocument.Margins = new Margins(10F, 10F, 40F, 40F);

                myDocument.DocumentInformation.Author = "Torderel e.G.";
                myDocument.ViewerPreferences.HideToolbar = false;
                myDocument.JpegCompressionEnabled = true;
                step = step + 1;
                // A single A4 portrait page is added explicitly, and the HTML element is placed on
                // it.
                PdfPage page = myDocument.Pages.AddNewPage(PageSize.A4, new Margins(10F, 10F, 40F, 40F), EvoPdf.HtmlToPdf.PdfPageOrientation.Portrait);
                step = step + 1;
                // Registers a 10-point Times New Roman font with the document.
                myDocument.Fonts.Add(new System.Drawing.Font(new System.Drawing.FontFamily("Times New Roman"), 10F, GraphicsUnit.Point));
                step = step + 1;
                float hfwidth = float.Parse("0");
                float hfheight = float.Parse("0");
                float hfhmargin = float.Parse("0");
                float hfvmargin = float.Parse("0");
                step = step + 1;

                var htmlReader = new StreamReader(outputhtmlstream);
                step = step + 1;
                // The whole transformed HTML is taken as one string for the EvoPdf element.
                string htmlString = htmlReader.ReadToEnd();
                step = step + 1;
                // The empty second argument is the base URL, so relative references in the HTML
                // have no base to resolve against.
                HtmlToPdfElement htmlToPdfElement = new HtmlToPdfElement(htmlString, "");
                step = step + 1;

                // The content is scaled to the page width; fonts are not embedded, live links are
                // not created, and scripts in the HTML are run during rendering. A null selector
                // list means no bookmarks are built from HTML elements.
                htmlToPdfElement.FitWidth = true;
                htmlToPdfElement.EmbedFonts = false;
                htmlToPdfElement.LiveUrlsEnabled = false;
                htmlToPdfElement.JavaScriptEnabled = true;
                htmlToPdfElement.PdfBookmarkOptions.HtmlElementSelectors = null;
                step = step + 1;

                page.AddElement(htmlToPdfElement);

                // For TIFF the PDF is saved into memory, its page count recorded and the rewound
                // stream passed to ConvertPDFStream2TIF. iPageCount goes by ref, so that converter
                // can change it, and its result becomes the return value.
                if (xFormat == TargetFormat.Tif)
                {
                    MemoryStream outStream = new MemoryStream();
                    step = step + 1;
                    myDocument.Save(outStream);
                    iPageCount = myDocument.Pages.Count;
                    step = step + 1;
                    outStream.Position = 0;
                    ret = ConvertPDFStream2TIF(outStream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                    step = step + 1;
                    outStream.Close();
                    outStream.Dispose();
                }
                if (xFormat == TargetFormat.Pdf)
                {
                    step = step + 1;
                    // PDF is the only target saved straight to sOutFile here; ret stays 0 on this
                    // branch.
                    myDocument.Save(sOutFile);
                    step = step + 1;
                    iPageCount = myDocument.Pages.Count;
                }
                // XPS and XOD both go through ConvertPDFStream2XPS, which also receives xFormat;
                // its result becomes the return value.
                if ((xFormat == TargetFormat.Xps) || (xFormat == TargetFormat.Xod))
                {
                    MemoryStream outStream = new MemoryStream();
                    step = step + 1;
                    myDocument.Save(outStream);
                    iPageCount = myDocument.Pages.Count;
                    step = step + 1;
                    ret = ConvertPDFStream2XPS(outStream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                    step = step + 1;
                    outStream.Close();
                    outStream.Dispose();
                }

                step = step + 1;
                // On the success path the document is closed and nulled, and then the HTML buffer
                // and its writer are closed and disposed.
                if (myDocument != null)
                { myDocument.Close(); myDocument = null; }
                step = step + 1;
                outputhtmlstream.Close();
                output.Close();
                outputhtmlstream.Dispose();
                output.Dispose();
            }
            catch (Exception E)
            {
                // Any exception outside the plain-text path, from the transform, from rendering or
                // from the called stream converters, is logged with the step number and returned
                // as ErrorXML2HTML_PDF_XPS_2.
                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_PDF_XPS", "ERROR: Exception " + step + " : " + E.Message);
                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                        ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo);
                outputhtmlstream.Dispose();
                if (myDocument != null)
                { myDocument.Close(); }
                return (int)ConvertErrorCodes.ErrorXML2HTML_PDF_XPS_2;
            }

            // ret is 0 unless ConvertPDFStream2TIF or ConvertPDFStream2XPS set it.
            return ret;
        }

        /// <summary>
        /// Scans the raw file text for the literal "system-property(" and, if found, logs at normal
        /// level and throws an XsltException; otherwise it returns with no effect. The test is a
        /// plain case-sensitive substring match, so it also fires when the text appears in a
        /// comment or in text content. iStep is only written into the log.
        /// </summary>
        public void CheckForSystemPropertyTags(string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo, int iStep)
        {
            string funcName = "DocumentConverterWorkerCheckForSystemPropertyTags";
            // The file is read whole with File.ReadAllText and its own encoding detection,
            // separately from the XML readers in the caller.
            string XSLScript = File.ReadAllText(sInFile);
            if (XSLScript.Contains("system-property("))
            {
                string XSLException = "XML contains tag 'system-property(' for information disclosure thread. No further conversion will be done.";
                doLog(WorkerLogLevels.Normal, nameClass, funcName, "ERROR: Exception bei XML " + iStep + " : " + XSLException);
                doLog(WorkerLogLevels.Normal, nameClass, funcName, "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile + ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", " + XSLException);
                throw new XsltException(XSLException);
            }
        }

        /********************* Konvertieren aus einem HTML-File **************/

        private int ConvertHTML2PDF_XPS(string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {
            // HTML route: the file is read into memory, decoded to a string and rendered with the
            // same EvoPdf settings as the XML route. PDF is saved directly, while TIFF, XPS and
            // XOD are passed on as in-memory PDF. An unreadable file returns ErrorHTML2PDF_XPS_1,
            // and any exception returns ErrorHTML2PDF_XPS_2.
            MemoryStream outputhtmlstream = new MemoryStream();
            int ret = 0;
            int step = 0;

            doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.ConvertHTML2PDF_XPS", "ConvertHTML2PDF_XPS ");

            try
            {

                //Ungültiges Zielformat
                if ((xFormat != TargetFormat.Pdf) && (xFormat != TargetFormat.Xps) && (xFormat != TargetFormat.Xod) && (xFormat != TargetFormat.Tif))
                {
                    // The same four targets as in the XML route are accepted here.
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertHTML2PDF_XPS", "ERROR: Ungültiges Zielformat " + xFormat);
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertHTML2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo);
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                step = step + 1;

                EvoPdf.HtmlToPdf.PdfDocument.Document myDocument = null;

                // A null result from ReadFile2Stream is reported as ErrorHTML2PDF_XPS_1 instead of
                // being thrown.
                outputhtmlstream = ReadFile2Stream(sInFile);

                if (outputhtmlstream == null)
                {
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertHTML2PDF_XPS", "ERROR: Exception " + step + " : File konnte nicht gelesen werden");
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertHTML2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo);
                    return (int)ConvertErrorCodes.ErrorHTML2PDF_XPS_1;
                }

                // Rewound so the StreamReader below reads the file content from its start.
                outputhtmlstream.Position = 0;

                step = step + 1;
                myDocument = new EvoPdf.HtmlToPdf.PdfDocument.Document();

                myDocument.LicenseKey = "EVO_PDF_LICENSE_KEY_PLACEHOLDER";
                step = step + 1;
                myDocument.CompressionLevel = EvoPdf.HtmlToPdf.PdfCompressionLevel.Normal;
                myDocument.Margins = new Margins(10F, 10F, 40F, 40F);

                myDocument.DocumentInformation.Author = "Torderel e.G.";
                myDocument.ViewerPreferences.HideToolbar = false;
                myDocument.JpegCompressionEnabled = true;
                step = step + 1;
                PdfPage page = myDocument.Pages.AddNewPage(PageSize.A4, new Margins(10F, 10F, 40F, 40F), EvoPdf.HtmlToPdf.PdfPageOrientation.Portrait);
                step = step + 1;
                myDocument.Fonts.Add(new System.Drawing.Font(new System.Drawing.FontFamily("Times New Roman"), 10F, GraphicsUnit.Point));
                step = step + 1;
                float hfwidth = float.Parse("0");
                float hfheight = float.Parse("0");
                float hfhmargin = float.Parse("0");
                float hfvmargin = float.Parse("0");
                step = step + 1;

                // No encoding is given, so StreamReader decodes as UTF-8 unless a byte order mark
                // says otherwise.
                var htmlReader = new StreamReader(outputhtmlstream);
                step = step + 1;
                string htmlString = htmlReader.ReadToEnd();
                step = step + 1;
                HtmlToPdfElement htmlToPdfElement = new HtmlToPdfElement(htmlString, "");
                step = step + 1;

                htmlToPdfElement.FitWidth = true;
                htmlToPdfElement.EmbedFonts = false;
                htmlToPdfElement.LiveUrlsEnabled = false;
                htmlToPdfElement.JavaScriptEnabled = true;
                htmlToPdfElement.PdfBookmarkOptions.HtmlElementSelectors = null;
                step = step + 1;

                page.AddElement(htmlToPdfElement);

                // The output branches match the XML route: TIFF, XPS and XOD get an in-memory PDF,
                // and PDF is saved to sOutFile.
                if (xFormat == TargetFormat.Tif)
                {
                    MemoryStream outStream = new MemoryStream();
                    step = step + 1;
                    myDocument.Save(outStream);
                    iPageCount = myDocument.Pages.Count;
                    step = step + 1;
                    outStream.Position = 0;
                    ret = ConvertPDFStream2TIF(outStream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                    step = step + 1;
                    outStream.Close();
                    outStream.Dispose();
                }
                if (xFormat == TargetFormat.Pdf)
                {
                    step = step + 1;

                    myDocument.Save(sOutFile);
                    step = step + 1;

                    iPageCount = myDocument.Pages.Count;
                }
                if ((xFormat == TargetFormat.Xps) || (xFormat == TargetFormat.Xod))
                {
                    MemoryStream outStream = new MemoryStream();
                    step = step + 1;
                    myDocument.Save(outStream);
                    iPageCount = myDocument.Pages.Count;
                    step = step + 1;
                    ret = ConvertPDFStream2XPS(outStream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                    step = step + 1;
                    outStream.Close();
                    outStream.Dispose();
                }

                step = step + 1;
                if (myDocument != null)
                { myDocument.Close(); }
                step = step + 1;

                outputhtmlstream.Close();
                htmlReader.Close();
                outputhtmlstream.Dispose();
                htmlReader.Dispose();


            }
            catch (Exception E)
            {
                // Any exception is logged with the step reached and mapped to ErrorHTML2PDF_XPS_2.
                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertHTML2PDF_XPS", "ERROR: Exception " + step + " : " + E.Message);
                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertHTML2PDF_XPS", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                        ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo);
                return (int)ConvertErrorCodes.ErrorHTML2PDF_XPS_2;
            }

            return ret;
        }

        private int ConvertXML2HTML_TIF(string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver)
        {

            // TIFF-only XML route: the file is parsed as the source document and loaded again as
            // the stylesheet, and the transform writes HTML into memory. ConvertHtmlStream2Tif
            // then renders that HTML to TIFF. A failure inside that call returns
            // ErrorXML2HTML_TIF_1, and any earlier failure returns ErrorXML2HTML_TIF_2.
            int ret = 0;
            int step = 0;
            MemoryStream outputhtmlstream = new MemoryStream();

            doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.ConvertXML2HTML_TIF", "ConvertXML2HTML_TIF ");

            try
            {
                // check the target format.
                if (xFormat != TargetFormat.Tif)
                {
                    // Only TIFF is accepted; the buffer is disposed before the error code is
                    // returned.
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_TIF", "ERROR: Ungültiges Zielformat " + xFormat);
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo);
                    outputhtmlstream.Dispose();
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                step = step + 1;
                XPathDocument mydochtml;
                // The source is parsed with DTD processing, no resolver and no schema validation
                // into an XPathDocument, which the transform reads from.
                XmlReaderSettings docSettings = new XmlReaderSettings();
                docSettings.DtdProcessing = DtdProcessing.Parse;
                docSettings.XmlResolver = null;
                using (XmlReader docReader = XmlReader.Create(sInFile, docSettings))
                {
                    mydochtml = new XPathDocument(docReader);
                }
                StreamWriter outputhtml = new StreamWriter(outputhtmlstream);

                step = step + 1;

                // The stylesheet reader opens the same file with schema validation requested.
                // There is no ISO-8859-1 retry or plain-text path here, so a stylesheet error goes
                // to the outer catch.
                XmlReaderSettings xxsettings = new XmlReaderSettings();
                xxsettings.DtdProcessing = DtdProcessing.Parse;
                xxsettings.XmlResolver = null;
                xxsettings.ValidationType = ValidationType.Schema;

                step = step + 1;

                XslCompiledTransform myXsltObj = new XslCompiledTransform();
                using (XmlReader xsltReader = XmlReader.Create(sInFile, xxsettings))
                {
                    myXsltObj.Load(xsltReader);
                }


                step = step + 1;

                // null means no XSLT arguments are passed.
                myXsltObj.Transform(mydochtml, null, outputhtml);

                step = step + 1;
                outputhtmlstream.Position = 0;

                // A nonzero license result disposes the buffer and is returned before
                // ConvertHtmlStream2Tif runs.
                ret = setAsposeLicense_ex(true, false, false, false, true, false);
                if (ret != 0) { outputhtmlstream.Dispose(); return ret; }

                try
                {
                    // ret is whatever ConvertHtmlStream2Tif returns; iPageCount is passed by ref,
                    // so that converter can set it.
                    ret = ConvertHtmlStream2Tif(outputhtmlstream, sOutFile, xFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, iTimeOver);
                }
                catch (Exception E)
                {
                    outputhtmlstream.Dispose();
                    string ExceptionMessage = E.Message;

                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_TIF", "ConvertXML2HTML_TIF ERROR: " + ExceptionMessage + " - " + step);
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                    ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    return (int)ConvertErrorCodes.ErrorXML2HTML_TIF_1;
                }

                step = step + 1;
                outputhtmlstream.Close();
                outputhtml.Close();
                outputhtmlstream.Dispose();
                outputhtml.Dispose();
            }
            catch (Exception E)
            {
                // ErrorXML2HTML_TIF_2 covers failures in parsing, stylesheet loading, the
                // transform and the license call.
                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_TIF", "ERROR: Exception " + step + " : " + E.Message);
                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXML2HTML_TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                        ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo);

                outputhtmlstream.Dispose();
                return (int)ConvertErrorCodes.ErrorXML2HTML_TIF_2;
            }

            return ret;
        }
        /********************* Konvertieren aus einem DOC **************/

        private int ConvertDoc2TIF(string sInFile, string sOutFile, TargetFormat xFormat
                                    , string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, QuellFormat quellFormat)
        {
            // Renders a Word document, or a plain-text file when quellFormat is Txt, to TIFF with
            // Aspose.Words. After loading it checks the deadline, removes macros, updates fields
            // and checks the page limit before writing. The TIFF compression comes from the second
            // character of sConvertInfo, and any exception maps to ErrorDOC2TIFF.
            int ret = 0;
            int step = 0;

            // Holds the in-memory DOC built from text input; it is disposed before each return in
            // this method.
            MemoryStream msEmptyDocumentAw = new MemoryStream();
            
            try
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ConvertDoc2TIF ");

                //Ungültiges Zielformat
                if (xFormat != TargetFormat.Tif)
                {
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ERROR: Ungültiges Zielformat " + xFormat);
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    msEmptyDocumentAw.Dispose();

                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                ret = setAsposeLicense_ex(true, false, false, false, false, false);
                if (ret != 0) {
                    msEmptyDocumentAw.Dispose();
                    return ret; }

                step = step + 1;


                Aspose.Words.Document myAw;
                // Text input becomes a Word document line by line, read with the system default
                // encoding, and is saved as DOC into the memory stream and reopened. Any other
                // source format is opened by Aspose.Words directly from the file.
                if (quellFormat == QuellFormat.Txt)
                {
                    DocumentBuilder myBuilderAw = new DocumentBuilder();

                    using (StreamReader xsltreader = new StreamReader(sInFile, System.Text.Encoding.Default))
                    {
                        string sLine = null;
                        while ((sLine = xsltreader.ReadLine()) != null)
                        {
                            myBuilderAw.Writeln(sLine);
                        }
                    }

                    myBuilderAw.Document.Save(msEmptyDocumentAw, Aspose.Words.SaveFormat.Doc);
                    msEmptyDocumentAw.Position = 0;
                    myAw = new Aspose.Words.Document(msEmptyDocumentAw);

                }
                else
                {
                    myAw = new Aspose.Words.Document(sInFile);
                }
                step = step + 1;

                // The deadline is checked only here, after loading and before macro removal, the
                // field update and the save.
                if (isTimeOver(iTimeOver))
                {
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    msEmptyDocumentAw.Dispose();

                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                // Macros are removed and fields are updated before PageCount is read, so the count
                // reflects the updated field values.
                myAw.RemoveMacros();
                myAw.UpdateFields();
                iPageCount = myAw.PageCount;

                // Example: with iMaxPageToAbort 20, a 20-page document is saved, while a 21-page
                // one returns ErrorTooManyPages without writing sOutFile. iPageCount still holds
                // the counted pages for the caller.
                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ERROR: Zu viele Seiten " + iPageCount + " / " + iMaxPageToAbort);
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    msEmptyDocumentAw.Dispose();

                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }

                step = step + 1;
                // Pages are rendered as 24-bit RGB TIFF, with the compression chosen by
                // SetWordCompressionType from sConvertInfo.
                Aspose.Words.Saving.ImageSaveOptions saveOptions = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff);
                Aspose.Words.Saving.TiffCompression aoCompMode = SetWordCompressionType(sConvertInfo);
                saveOptions.TiffCompression = aoCompMode;
                saveOptions.PixelFormat = Aspose.Words.Saving.ImagePixelFormat.Format24BppRgb;
                myAw.Save(sOutFile, saveOptions);

                step = step + 1;
                myAw.Sections.Clear();

            }
            catch (Exception E)
            {
                string ExceptionMessage = E.Message;

                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ConvertDoc2TIF ERROR: " + ExceptionMessage + " - " + step);
                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertDoc2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                        ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                msEmptyDocumentAw.Dispose();
                return (int)ConvertErrorCodes.ErrorDOC2TIFF;
            }

            msEmptyDocumentAw.Dispose();
            return ret;

        }

        /// <summary>
        /// Picks the Aspose.Words TIFF compression from the character at index 1 of s: 0 is CCITT3,
        /// 1 is CCITT4, 2 is LZW, 3 is none, 4 is RLE, and anything else is LZW. A null or
        /// one-character string becomes a single space and so falls through to LZW. Example: "A1"
        /// yields "1" and Ccitt4, while "X" yields LZW. Each choice is logged.
        /// </summary>
        private Aspose.Words.Saving.TiffCompression SetWordCompressionType(string s)
        {
            if (s == null) { s = " "; }
            if (s.Length >= 2)
            {
                s = s.Substring(1, 1);
            }
            else
            {
                s = " ";
            }

            doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetWordCompressionType", "Start mit " + s);
            if (s.StartsWith("0"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetWordCompressionType", "Return mit CCITT3");
                return Aspose.Words.Saving.TiffCompression.Ccitt3;
            }
            if (s.StartsWith("1"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetWordCompressionType", "Return mit CCITT4");
                return Aspose.Words.Saving.TiffCompression.Ccitt4;
            }
            if (s.StartsWith("2"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetWordCompressionType", "Return mit LZW");
                return Aspose.Words.Saving.TiffCompression.Lzw;
            }
            if (s.StartsWith("3"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetWordCompressionType", "Return mit None");
                return Aspose.Words.Saving.TiffCompression.None;
            }
            if (s.StartsWith("4"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetWordCompressionType", "Return mit RLE");
                return Aspose.Words.Saving.TiffCompression.Rle;
            }

            doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetWordCompressionType", "Return mit Default LZW");
            return Aspose.Words.Saving.TiffCompression.Lzw;
        }

        /********************* Konvertieren aus einem XLS **************/

        private int ConvertXls2TIF(string sInFile, string sOutFile, TargetFormat xFormat, string sConvertInfo, ref int iPageCount, int iMaxPageToAbort, DateTime iTimeOver, QuellFormat quellFormat)
        {
            // Renders a workbook to TIFF with Aspose.Cells. It loads the file, removes macros,
            // checks the deadline, counts the rendered pages against iMaxPageToAbort and then
            // writes the image file. Any exception maps to ErrorXLS2TIFF.
            int ret = 0;
            int step = 0;

            try
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ConvertXls2TIF ");

                if (xFormat != TargetFormat.Tif)
                {
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ERROR: Ungültiges Zielformat " + xFormat);
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    return (int)ConvertErrorCodes.ErrorTargetFormat;
                }

                ret = setAsposeLicense_ex(false, true, false, false, false, false);
                if (ret != 0) { return ret; }

                step = step + 1;


                // Macros are removed right after loading, before the deadline check.
                Workbook myAw = new Workbook(sInFile);
                myAw.RemoveMacro();

                if (isTimeOver(iTimeOver))
                {
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ERROR: Timeout aufgetreten " + iTimeOver.ToLongTimeString());
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    return (int)ConvertErrorCodes.ErrorTimeOut;
                }

                step = step + 1;
                // The render options carry the TIFF format and the compression read from the
                // character at index 2 of sConvertInfo.
                ImageOrPrintOptions imgOptions = new ImageOrPrintOptions();
                step = step + 1;
                imgOptions.ImageFormat = System.Drawing.Imaging.ImageFormat.Tiff;

                Aspose.Cells.Rendering.TiffCompression aoCompMode = SetExcelCompressionType(sConvertInfo);
                imgOptions.TiffCompression = aoCompMode;

                step = step + 1;
                WorkbookRender wr = new WorkbookRender(myAw, imgOptions);

                // The count comes from the renderer built with these options, so it is the number
                // of rendered pages. Example: with a limit of 10, 11 rendered pages return
                // ErrorTooManyPages before any file is written.
                iPageCount = wr.PageCount;

                if (iPageCount > iMaxPageToAbort)
                {
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ERROR: Zu viele Seiten " + iPageCount + " / " + iMaxPageToAbort);
                    doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                            ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                    return (int)ConvertErrorCodes.ErrorTooManyPages;
                }

                step = step + 1;
                // Writes the rendered output to sOutFile.
                wr.ToImage(sOutFile);

                step = step + 1;
                myAw.Worksheets.Clear();

            }
            catch (Exception E)
            {
                string ExceptionMessage = E.Message;

                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ConvertXls2TIF ERROR: " + ExceptionMessage + " - " + step);
                doLog(WorkerLogLevels.Warning, nameClass, "DocumentConverterWorker.ConvertXls2TIF", "ERRORINFO: InFile: " + sInFile + ", OutFile: " + sOutFile +
                        ", Format: " + xFormat.ToString() + ", ConvertInfo: " + sConvertInfo + ", iMaxPage: " + iMaxPageToAbort + ", iTimeOver: " + iTimeOver);
                // Any exception, including from loading or rendering, becomes ErrorXLS2TIFF with
                // the step reached in the log.
                return (int)ConvertErrorCodes.ErrorXLS2TIFF;
            }

            // ret is 0 here, since its only assignment is the license result, which already
            // returned if it was nonzero.
            return ret;
        }

        /// <summary>
        /// Uses the same digit mapping as SetWordCompressionType, but for Aspose.Cells and reading
        /// index 2 instead of index 1. Example: for "x03" the Word path reads '0' and gets CCITT3,
        /// while this method reads '3' and gets no compression. A null string or one shorter than
        /// three characters yields LZW.
        /// </summary>
        private Aspose.Cells.Rendering.TiffCompression SetExcelCompressionType(string s)
        {
            if (s == null) { s = " "; }

            if (s.Length >= 3)
            {
                s = s.Substring(2, 1);
            }
            else
            {
                s = " ";
            }

            doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetExcelCompressionType", "Start mit " + s);

            if (s.StartsWith("0"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetExcelCompressionType", "Return mit CCITT3");
                return Aspose.Cells.Rendering.TiffCompression.CompressionCCITT3;
            }
            if (s.StartsWith("1"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetExcelCompressionType", "Return mit CCITT4");
                return Aspose.Cells.Rendering.TiffCompression.CompressionCCITT4;
            }
            if (s.StartsWith("2"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetExcelCompressionType", "Return mit LZW");
                return Aspose.Cells.Rendering.TiffCompression.CompressionLZW;
            }
            if (s.StartsWith("3"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetExcelCompressionType", "Return mit None");
                return Aspose.Cells.Rendering.TiffCompression.CompressionNone;
            }
            if (s.StartsWith("4"))
            {
                doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetExcelCompressionType", "Return mit RLE");
                return Aspose.Cells.Rendering.TiffCompression.CompressionRle;
            }

            doLog(WorkerLogLevels.Normal, nameClass, "DocumentConverterWorker.SetExcelCompressionType", "Return mit Default LZW");
            return Aspose.Cells.Rendering.TiffCompression.CompressionLZW;
        }
    }

}
