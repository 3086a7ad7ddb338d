/*
 * Wraps a UBI document handle, hObj, in typed calls, each passing its arguments, with fixed
 * defaults for any omitted ones, to one UBIDoc_* entry point and turning the outcome into a return
 * value or an exception. The text-returning calls (the region reads and the reference UID) share a
 * two-step buffer scheme: a StringBuilder is first sized from defaultBufferSize, and it is rebuilt
 * once at the length the call reports when the first attempt fails and asks for more room. Every
 * method follows the same error path: any exception raised during the call becomes a
 * UBIRTException carrying the original's text, and a return code other than ERR_OK becomes a
 * UBIRCException carrying ErrText(). The many overloads differ only in which arguments they fix to
 * 0, "" or 300, so a shorter overload always behaves like the longest one called with those
 * defaults.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace Com.Quavilin.UBI
{
    /// <summary>
    /// UBI document interface
    /// </summary>
    /// <remarks>
    /// <para>The diagram below illustrates the relationship between UBI-classes Documents, Pages, ResultParts:</para>
    /// <img src="./csharp_images/document.png" alt="documents" />
    /// <para>Every UBIDocument has one or several pages. Scanned images can be added as pages.
    /// For example, Microsoft Word documents can be converted to Documents with pages of scanned images.
    /// All results (like PDF, HTML) that were produced by editing or converting the document are covered
    /// in the UBIDocument(*) object. </para>
    /// </remarks>
    /// <example>
    /// The following C# example creates a document and add an existing file as page.
    /// <code lang="cs">
    /// Document document = Engine.CreateDocument();
    /// document.AppendPage("d:\\work\\test.doc");
    /// </code>
    /// Another example shows how to use a PrintImage to increase the
    /// download speed. The print image includes all the pages of a document that are
    /// merged into one single JPEG image.
    /// The grey arrows in the figure indicate the different working branches of thread 1
    /// and 2 that are running at the same time. The execution order numbers 1, 2 and 3 are given to all
    /// execution blocks. The numbers at the beginning of the execution blocks indicate the order in
    /// which the different tasks are started. The numbers at the end of the blocks indicate the order in
    /// which the different tasks are finished.
    /// <img src="./csharp_images/UBIExample1.gif" alt="UBIExample1" />
    /// <code lang="cs">
    /// using System;
    /// using Com.Quavilin.UBI;
    /// using System.Diagnostics;
    /// using System.IO;
    /// 
    /// public class UBIExample1 : UBIDownload
    /// {
    ///     // Empty constructor
    ///     public UBIExample1(UBIHandler handler)
    ///         : base(handler) { }
    /// 
    ///     // Print image  a part of the  the displayed document from UBIServer.
    ///     public void PrintImage(string id, string folderID, string serverName,
    ///         long x, long y, long wx, long wy, string fileImage, string printingName)
    ///     {
    ///         Document document = null;
    /// 
    ///         Stopwatch stopWatch = new Stopwatch();
    ///         stopWatch.Start();
    /// 
    ///         try
    ///         {
    ///             document = Engine.GetFolder("GLOBAL").GetDocument(id);
    ///             if (document == null)
    ///                 throw (new UBIRTException(100, "UBIExample1:PrintImage", "Couldn't find document."));
    ///             document.OpenServer(this, serverName, username, password);
    /// 
    ///             document.PrintImage(printingName);
    ///             document.Holder.Download(fileImage, false);
    ///         }
    ///         catch (Exception e)
    ///         {
    ///             Console.WriteLine(e.StackTrace);
    ///             Console.WriteLine("There is a problem with the UBIServer: " + serverName + "\n " + e);
    /// 
    ///         }
    ///         finally
    ///         {
    ///             if (document != null)
    ///             {
    ///                 // Close and release the resources of all open document.
    ///                 document.Close();
    ///             }
    ///         }
    ///     } // Method PrintImage
    /// } // class UBIExample 1
    /// </code>
    /// In the next example, it is described how to OCR a document page. First step is
    /// acquiring the document and upload it. Second step is acquiring the page of the
    /// document, this can be done by using the method getCurrentPage() or GetPage()(with the
    /// page number as parameter), after doing this an OCR thread with the parameters XRectStart,
    /// YRectStart, XRectEnd and YRectEnd can be started. The method waitOCR() is used to wait
    /// for the execution of the OCR. The method getTextOCR() is used to obtain the result of the
    /// OCR.
    /// <code lang="cs">
    /// using Com.Quavilin.UBI;
    /// using System.Text;
    /// 
    /// public class UBIExam2 : UBIDownload
    /// {
    ///     public UBIExam2(UBIHandler handler)
    ///         : base(handler) { }
    /// 
    /// 
    ///     public string OcrText(string DocumentName, int pageNum, int x, int y, int wx, int wy)
    ///     {
    ///         Document document = Engine.GetFolder("GLOBAL").GetDocument(DocumentName);
    ///         Page page = document.GetPage(pageNum);
    ///         page.OCR(x, y, wx, wy); // x, y. Start point of selection and wx, wy end point of the selection
    ///         // Do something while the ocr is perfomed. This takes a while!
    ///         page.WaitOCR(); // Waits until OCR is perfomed
    ///         StringBuilder sb = new StringBuilder(page.GetText());
    ///         return sb.ToString();
    ///     } // Method OcrText
    ///     
    /// } // class UBIExample2
    /// </code>
    /// </example>
    public partial class Document : UBIObject
    {
        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="filter">Kind of filter to reduce background artifacts in images
        /// <list type="bullet">
        /// <item>0 - no filter</item>
        /// <item>1 - no filter even optimized for bitonal images</item>
        /// <item>2 - smoothing with 8-connectivity</item>
        /// <item>3 - smoothing with 4-connectivity</item>
        /// <item>4 - smoothing with 8-connectivity optimized for bitonal images</item>
        /// <item>5 - smoothing with 4-connectivity optimized for bitonal images</item>
        /// </list>
        /// </param>
        /// <param name="gapFill">Switch filling function on or off
        /// <list type="bullet">
        /// <item>0 - off (no function)</item>
        /// <item>(n&gt;0) - on, value of gap string to close</item>
        /// <item>-(n&gt;0) - on, with OR combined with one after one line</item>
        /// </list>
        /// </param>
        /// <param name="markWords">
        /// <list type="bullet">
        /// <item>true - used by browser; keep spaces and new lines to mark text dimensions</item>
        /// <item>false - used by UBI API</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(
            int x, int y, int wx, int wy, 
            int type, int rotate, 
            int filter, int gapFill, bool markWords)
        {
            // Starting capacity for the result text; defaultBufferSize seeds every buffered read
            // in this class, so changing it changes the first attempt of all OCR, OCRBarcode and
            // GetReferenceUID overloads at once.
            int bufSize = defaultBufferSize;
            // bufSize is passed right next to this builder as its size, so the two are kept equal
            // here and again after any rebuild below.
            StringBuilder txt = new StringBuilder(bufSize);
            // Receives the length the call reports for the result; it is compared with bufSize to
            // decide whether a second, larger attempt is needed.
            int txtSize = 0;
            // Preset only so the variable is definitely assigned; every path that reaches the
            // check after the try block has overwritten it with a real call result, because a
            // throwing call leaves through the catch.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Everything that can throw during the native exchange sits inside this block, so
            // callers see only UBIRTException for such failures, never the underlying exception
            // type.
            try
            {
                // markWords travels as 1 or 0; the argument after it and the final argument are 0
                // in every OCR overload in this file, so only the coordinates, type, rotate,
                // filter, gapFill and markWords ever vary.
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, type, rotate, 
                    filter, gapFill, (markWords ? 1 : 0), 
                    0, txt, bufSize, out txtSize, 0);

                // A second attempt happens only when both hold: the call failed and the length it
                // reported exceeds the buffer. With a default of 1024 and a reported txtSize of
                // 3000 on a failing code, the buffer is rebuilt at 3000; a success with any
                // txtSize, or a failure with txtSize at or below bufSize, goes straight to the
                // return-code check.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Adopt the size the call asked for, keeping the size argument and the new
                    // builder's capacity in step.
                    bufSize = txtSize;
                    // A fresh builder replaces the first one, so nothing written during the failed
                    // attempt carries over into the returned text.
                    txt = new StringBuilder(bufSize);
                    // Same arguments as the first attempt; only the buffer and its size differ.
                    // There is no third attempt, so if this one fails too, its code is what the
                    // check below reports.
                    rc = UBIDoc_OCR(
                        hObj, x, y, wx, wy, type, rotate,
                        filter, gapFill, (markWords ? 1 : 0), 
                        0, txt, bufSize, out txtSize, 0);
                }
            }
            catch (Exception e)
            {
                // The original exception's type is not kept; only its ToString text, message and
                // stack trace included, travels inside the UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // This check sits outside the try block on purpose, so the UBIRCException it raises is
            // not caught above and rewrapped as a UBIRTException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Reached only with rc equal to ERR_OK, from either the first attempt or the single
            // retry.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="filter">Kind of filter to reduce background artifacts in images
        /// <list type="bullet">
        /// <item>0 - off (no filter)</item>
        /// <item>(n&gt;0) - 8-connectivity</item>
        /// <item>-(n&gt;0) - 4-connectivity</item>
        /// </list>
        /// </param>
        /// <param name="markWords">
        /// <list type="bullet">
        /// <item>true - used by browser; keep spaces and new lines to mark text dimensions</item>
        /// <item>false - used by UBI API</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy, int type, int rotate, int filter, bool markWords)
        {
            // Same two-step buffer scheme as the fullest OCR overload: start at defaultBufferSize
            // and grow at most once.
            int bufSize = defaultBufferSize;
            // Initial builder; it is replaced, not resized, if the call reports that it needs more
            // room.
            StringBuilder txt = new StringBuilder(bufSize);
            // Set by the call; only meaningful to the retry decision below.
            int txtSize = 0;
            // Overwritten by the first call; a thrown exception leaves before the value is ever
            // read.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Both attempts share one try block, so an exception from either the first call or the
            // retry ends in the same UBIRTException.
            try
            {
                // gapFill is fixed at 0 here while type, rotate and filter pass through unchanged.
                // For example, OCR(10, 20, 300, 40, 0, 90, 2, true) sends 10, 20, 300, 40, 0, 90,
                // 2, then 0 for gapFill and 1 for markWords.
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, type, rotate, 
                    filter, 0, (markWords ? 1 : 0),
                    0, txt, bufSize, out txtSize, 0);

                // Retry only on a failing code whose reported length is larger than the buffer; a
                // failure that fits is reported as is.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Take the reported length as the new size so the size argument matches the
                    // new builder.
                    bufSize = txtSize;
                    // New builder at the requested capacity; the text from the first attempt is
                    // dropped.
                    txt = new StringBuilder(bufSize);
                    // Repeat with identical OCR parameters, still with gapFill 0; whatever this
                    // returns is final.
                    rc = UBIDoc_OCR(
                        hObj, x, y, wx, wy, type, rotate,
                        filter, 0, (markWords ? 1 : 0),
                        0, txt, bufSize, out txtSize, 0);
                }
            }
            catch (Exception e)
            {
                // Any exception from either attempt is flattened into UBIRTException text.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so this exception escapes unchanged instead of being caught and
            // wrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only after a call reported ERR_OK.
            return txt.ToString();
        }


        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="markWords">
        /// <list type="bullet">
        /// <item>true - used by browser; keep spaces and new lines to mark text dimensions</item>
        /// <item>false - used by UBI API</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy, int type, int rotate, bool markWords)
        {
            // Buffer sizing starts from the shared default, as in every OCR overload.
            int bufSize = defaultBufferSize;
            // Result buffer for the recognized text; may be replaced by a larger one below.
            StringBuilder txt = new StringBuilder(bufSize);
            // Reported text length, used only to decide on the retry.
            int txtSize = 0;
            // Definite-assignment placeholder; the call below sets the real code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // The call and its possible retry are guarded together.
            try
            {
                // Filter and gapFill are both sent as 0 here, so only type, rotate and markWords
                // add to the rectangle. OCR(0, 0, 100, 50, 1, 180, false) sends type 1, rotate
                // 180, filter 0, gapFill 0, markWords 0.
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, type, rotate, 
                    0, 0, (markWords ? 1 : 0),
                    0, txt, bufSize, out txtSize, 0);

                // Grow once, and only when the call both failed and reported a length above the
                // current buffer size.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Match the size argument to the length the call reported.
                    bufSize = txtSize;
                    // Allocate the larger builder the retry will write into.
                    txt = new StringBuilder(bufSize);
                    // Second and last attempt with the same defaults of 0 for filter and gapFill.
                    rc = UBIDoc_OCR(
                        hObj, x, y, wx, wy, type, rotate, 
                        0, 0, (markWords ? 1 : 0),
                        0, txt, bufSize, out txtSize, 0);
                }
            }
            catch (Exception e)
            {
                // Wraps any thrown exception so the caller sees one exception type for call
                // failures.
                throw new UBIRTException(e.ToString());
            }

            // A failing code from the last attempt made ends here as UBIRCException with
            // ErrText().
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Success path only; the text comes from whichever builder the successful call filled.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="markWords">
        /// <list type="bullet">
        /// <item>true - used by browser; keep spaces and new lines to mark text dimensions</item>
        /// <item>false - used by UBI API</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy, int type, bool markWords)
        {
            // Start at the default buffer size like the other region reads.
            int bufSize = defaultBufferSize;
            // First buffer for the recognized text.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length reported by the call; compared with bufSize below.
            int txtSize = 0;
            // Placeholder so rc is assigned before the try; always replaced by the call's result.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Exceptions from either attempt are caught by the one handler below.
            try
            {
                // Rotation, filter and gapFill are all fixed at 0 here; only type and markWords
                // are taken from the caller. OCR(5, 5, 200, 80, 1, true) sends 5, 5, 200, 80, 1,
                // 0, 0, 0, 1.
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, type, 0, 
                    0, 0, (markWords ? 1 : 0),
                    0, txt, bufSize, out txtSize, 0);

                // The second call happens only when the first failed and said it needs more than
                // bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // New size taken straight from the call's report.
                    bufSize = txtSize;
                    // Replacement builder with the reported capacity.
                    txt = new StringBuilder(bufSize);
                    // Same fixed zeros for rotate, filter and gapFill as the first attempt.
                    rc = UBIDoc_OCR(
                        hObj, x, y, wx, wy, type, 0, 
                        0, 0, (markWords ? 1 : 0),
                        0, txt, bufSize, out txtSize, 0);
                }
            }
            catch (Exception e)
            {
                // Original exception text kept inside UBIRTException; its type is not.
                throw new UBIRTException(e.ToString());
            }

            // Kept outside the try so the return-code exception is not converted into
            // UBIRTException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Only reached after ERR_OK.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="markWords">
        /// <list type="bullet">
        /// <item>true - used by browser; keep spaces and new lines to mark text dimensions</item>
        /// <item>false - used by UBI API</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy, bool markWords)
        {
            // Buffered read with the usual default starting size.
            int bufSize = defaultBufferSize;
            // Builder for the first attempt.
            StringBuilder txt = new StringBuilder(bufSize);
            // Size the call reports for its result.
            int txtSize = 0;
            // Assigned here only to satisfy definite assignment; the call sets it.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Covers both attempts with one handler.
            try
            {
                // Only the rectangle and markWords come from the caller; type, rotate, filter and
                // gapFill are all 0, so OCR(x, y, wx, wy, false) sends the same values as OCR(x,
                // y, wx, wy).
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, 0, 0, 
                    0, 0, (markWords ? 1 : 0),
                    0, txt, bufSize, out txtSize, 0);

                // Same two-condition retry rule as every OCR overload: failing code and a reported
                // length above bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Resize to the reported length.
                    bufSize = txtSize;
                    // Fresh builder, discarding anything from the first attempt.
                    txt = new StringBuilder(bufSize);
                    // Repeat with the same all-zero options and the same markWords value.
                    rc = UBIDoc_OCR(
                        hObj, x, y, wx, wy, 0, 0, 
                        0, 0, (markWords ? 1 : 0), 
                        0, txt, bufSize, out txtSize, 0);

                }
            }
            catch (Exception e)
            {
                // Call exceptions are surfaced as UBIRTException with the original text.
                throw new UBIRTException(e.ToString());
            }

            // Raised outside the try so it is not caught by the handler above.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Text from the successful attempt.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="filter">Kind of filter to reduce background artifacts in images
        /// <list type="bullet">
        /// <item>0 - no filter</item>
        /// <item>1 - no filter even optimized for bitonal images</item>
        /// <item>2 - smoothing with 8-connectivity</item>
        /// <item>3 - smoothing with 4-connectivity</item>
        /// <item>4 - smoothing with 8-connectivity optimized for bitonal images</item>
        /// <item>5 - smoothing with 4-connectivity optimized for bitonal images</item>
        /// </list>
        /// </param>
        /// <param name="gapFill">Switch filling function on or off
        /// <list type="bullet">
        /// <item>0 - off (no function)</item>
        /// <item>(n&gt;0) - on, value of gap string to close</item>
        /// <item>-(n&gt;0) - on, with OR combined with one after one line</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy, int type, int rotate, int filter, int gapFill)
        {
            // Buffered read that starts at the shared default size.
            int bufSize = defaultBufferSize;
            // First result buffer; may be replaced on retry.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length the call reports for its text.
            int txtSize = 0;
            // Placeholder value, replaced by the call's return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // One handler for the first call and any retry.
            try
            {
                // markWords is sent as 0 in this overload; passing true or false as the eighth
                // argument picks a markWords overload instead, so an int in that position lands
                // here as gapFill. OCR(0, 0, 400, 60, 0, 0, 4, 2) sends filter 4 and gapFill 2.
                rc = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate, filter, gapFill, 0, 0, txt, bufSize, out txtSize, 0);
                // Retry only when the call failed and reported more text than bufSize can hold.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Adopt the reported size.
                    bufSize = txtSize;
                    // Larger builder for the retry.
                    txt = new StringBuilder(bufSize);
                    // Repeat with the same type, rotate, filter and gapFill and markWords still 0.
                    rc = UBIDoc_OCR(hObj, x, y, wx, wy, type, rotate,
                        filter, gapFill, 0,
                        0, txt, bufSize, out txtSize, 0);
                }
            }
            catch (Exception e)
            {
                // All call exceptions leave as UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so this UBIRCException is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only on ERR_OK.
            return txt.ToString();
        }


        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="filter">Kind of filter to reduce background artifacts in images
        /// <list type="bullet">
        /// <item>0 - off (no filter)</item>
        /// <item>(n&gt;0) - 8-connectivity</item>
        /// <item>-(n&gt;0) - 4-connectivity</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy, int type, int rotate, int filter)
        {
            // Starts with the default buffer size like its siblings.
            int bufSize = defaultBufferSize;
            // Builder the first call writes into.
            StringBuilder txt = new StringBuilder(bufSize);
            // Reported result length.
            int txtSize = 0;
            // Preset for definite assignment; set by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Shared handler for both attempts.
            try
            {
                // gapFill and markWords are both sent as 0; type, rotate and filter come from the
                // caller. OCR(0, 0, 400, 60, 0, 270, 3) sends 0, 270, 3, then 0 and 0.
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, type, rotate, filter,
                    0, 0, 0, txt, bufSize, out txtSize, 0);

                // A single retry when the call failed and asked for more room than bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // New size from the call's report.
                    bufSize = txtSize;
                    // Builder with the larger capacity.
                    txt = new StringBuilder(bufSize);
                    // Same arguments again, including the two fixed zeros.
                    rc = UBIDoc_OCR(
                        hObj, x, y, wx, wy, type, rotate, 
                        filter, 0, 0, 0, txt, bufSize, out txtSize, 0);
                }
            }
            catch (Exception e)
            {
                // Exception text is carried into UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try, so a return-code failure is reported as UBIRCException rather than
            // UBIRTException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Success path returns the filled text.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle</param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy, int type, int rotate)
        {
            // Initial buffer size, the same for all region reads here.
            int bufSize = defaultBufferSize;
            // First builder for the OCR text.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length the call reports.
            int txtSize = 0;
            // Placeholder overwritten by the call below.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // The handler covers both attempts.
            try
            {
                // Filter, gapFill and markWords are all 0, leaving type and rotate as the only
                // options. OCR(0, 0, 300, 100, 0, 90) sends rotate 90 with everything else at 0.
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, type, rotate, 
                    0, 0, 0, 0, txt, bufSize, out txtSize, 0);
                // Grow once if the call failed and its reported length exceeds bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Use the reported length as the new size.
                    bufSize = txtSize;
                    // Replacement builder with that capacity.
                    txt = new StringBuilder(bufSize);
                    // Second attempt with the same zero defaults; no further retries follow.
                    rc = UBIDoc_OCR(
                        hObj, x, y, wx, wy, type, rotate,
                        0, 0, 0, 0, txt, bufSize, out txtSize, 0);

                }
            }
            catch (Exception e)
            {
                // Wrap any exception from the call.
                throw new UBIRTException(e.ToString());
            }

            // Raised after the try so the handler above does not catch it.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Text of the successful attempt.
            return txt.ToString();
        }


        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy, int type)
        {
            // Usual default size for the first attempt.
            int bufSize = defaultBufferSize;
            // Result builder for the first call.
            StringBuilder txt = new StringBuilder(bufSize);
            // Reported text length.
            int txtSize = 0;
            // Assigned before the try; replaced by the call's code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // One handler for the call and its retry.
            try
            {
                // Only type is taken beyond the rectangle; rotate, filter, gapFill and markWords
                // are sent as 0. OCR(10, 10, 50, 50, 1) sends type 1 and zeros for the rest.
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, type, 0, 
                    0, 0, 0, 0, txt, bufSize, out txtSize, 0);

                // Retry when the call failed and reported needing more than bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Set the size argument to the reported length.
                    bufSize = txtSize;
                    // Builder sized to match.
                    txt = new StringBuilder(bufSize);
                    // Same zero defaults as the first attempt.
                    rc = UBIDoc_OCR(
                        hObj, x, y, wx, wy, type, 0, 
                        0, 0, 0, 0, txt, bufSize, out txtSize, 0);

                }
            }
            catch (Exception e)
            {
                // Exception text preserved in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Kept out of the try so it is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Only reached on ERR_OK.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <returns>Optical recognized text</returns>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public string OCR(int x, int y, int wx, int wy)
        {
            // Simplest region read: starts at the default buffer size.
            int bufSize = defaultBufferSize;
            // First result builder.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length the call reports back.
            int txtSize = 0;
            // Preset value; the call sets the real code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Shared handler for both attempts.
            try
            {
                // Every option after the rectangle is 0: type, rotate, filter, gapFill, markWords
                // and the two trailing arguments.
                rc = UBIDoc_OCR(
                    hObj, x, y, wx, wy, 0, 0, 
                    0, 0, 0, 0, txt, bufSize, out txtSize, 0);

                // Grow once, only when a failing call reports a length above bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // New size from the reported length.
                    bufSize = txtSize;
                    // Replacement builder with that capacity.
                    txt = new StringBuilder(bufSize);
                    // Repeat with all options still 0; this is the final attempt.
                    rc = UBIDoc_OCR(hObj, x, y, wx, wy, 0, 0,
                        0, 0, 0, 0,
                        txt, bufSize, out txtSize, 0);
                }
            }
            catch (Exception e)
            {
                // Any call exception becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so a failing code is not turned into UBIRTException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only after a successful attempt.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="filter">Kind of filter to reduce background artifacts in images
        /// <list type="bullet">
        /// <item>0 - no filter</item>
        /// <item>1 - no filter even optimized for bitonal images</item>
        /// <item>2 - smoothing with 8-connectivity</item>
        /// <item>3 - smoothing with 4-connectivity</item>
        /// <item>4 - smoothing with 8-connectivity optimized for bitonal images</item>
        /// <item>5 - smoothing with 4-connectivity optimized for bitonal images</item>
        /// </list>
        /// </param>
        /// <param name="gapFill">1. Switch filling function on or off
        /// <list type="bullet">
        /// <item>0 - off (no function)</item>
        /// <item>(n&gt;0) - on, value of gap string to close</item>
        /// <item>-(n&gt;0) - on, with OR combined with one after one line</item>
        /// </list>
        /// </param>
        /// <param name="search">
        /// <list type="bullet">
        /// <item>true - Mark barcode in browser (draw a cresent around the barcode)</item>
        /// <item>false - Just read barcode</item>
        /// </list></param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, int type, int rotate, int filter, int gapFill, bool search)
        {
            // Barcode reads reuse the same buffer scheme as the text reads, starting from
            // defaultBufferSize.
            int bufSize = defaultBufferSize;
            // Builder for the decoded barcode text.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length the barcode call reports.
            int txtSize = 0;
            // Placeholder so rc is assigned before use.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // The call and its possible retry share this handler.
            try
            {
                // search is sent as 1 or 0 right after gapFill; unlike the text reads, the barcode
                // call takes no extra arguments after the size.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, type, rotate,
                    filter, gapFill, (search ? 1 : 0),
                    txt, bufSize, out txtSize);
                // Retry only when the barcode call failed and reported a length larger than the
                // buffer; a failure that fits is reported at once.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Adopt the reported length as the new size.
                    bufSize = txtSize;
                    // New builder at that capacity; the first buffer is discarded.
                    txt = new StringBuilder(bufSize);
                    // Same barcode options and search flag; this is the last attempt.
                    rc = UBIDoc_OCRBarcode(
                        hObj, x, y, wx, wy, type, rotate,
                        filter, gapFill, (search ? 1 : 0), 
                        txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // The original exception's text is carried in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so the handler does not convert this exception.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Decoded text from the successful attempt.
            return txt.ToString();
        }


        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="filter">Kind of filter to reduce background artifacts in images
        /// <list type="bullet">
        /// <item>0 - off (no filter)</item>
        /// <item>(n&gt;0) - 8-connectivity</item>
        /// <item>-(n&gt;0) - 4-connectivity</item>
        /// </list>
        /// </param>
        /// <param name="search">
        /// <list type="bullet">
        /// <item>true - Mark barcode in browser (draw a cresent around the barcode)</item>
        /// <item>false - Just read barcode</item>
        /// </list></param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, int type, int rotate, int filter, bool search)
        {
            // Same starting size as the other barcode reads.
            int bufSize = defaultBufferSize;
            // First builder for the barcode text.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length reported by the call.
            int txtSize = 0;
            // Definite-assignment placeholder.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Handler covering both barcode attempts.
            try
            {
                // gapFill is fixed at 0; type, rotate, filter and the search flag come from the
                // caller. OCRBarcode(0, 0, 200, 50, 0, 0, 2, true) sends filter 2, gapFill 0,
                // search 1.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, type, rotate,
                    filter, 0, (search ? 1 : 0), txt, bufSize, out txtSize);
                // Same two-condition retry rule: failing code and a reported length above bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Reported length becomes the new size.
                    bufSize = txtSize;
                    // Larger builder for the retry.
                    txt = new StringBuilder(bufSize);
                    // Repeat with gapFill still 0.
                    rc = UBIDoc_OCRBarcode(hObj, x, y, wx, wy, type, rotate,
                        filter, 0, (search ? 1 : 0), txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // Exceptions are surfaced as UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it stays a UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only after ERR_OK.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="search">
        /// <list type="bullet">
        /// <item>true - Mark barcode in browser (draw a cresent around the barcode)</item>
        /// <item>false - Just read barcode</item>
        /// </list></param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, int type, int rotate, bool search)
        {
            // Barcode read starting from the default buffer size.
            int bufSize = defaultBufferSize;
            // Initial builder for the result.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length the call reports.
            int txtSize = 0;
            // Preset value replaced by the call's return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Both attempts are guarded together.
            try
            {
                // filter and gapFill are both 0 here; only type, rotate and search are taken from
                // the caller.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, type, rotate,
                    0, 0, (search ? 1 : 0), txt, 
                    bufSize, out txtSize);

                // Grow once when the call failed and reported more than bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // New size taken from the report.
                    bufSize = txtSize;
                    // Builder sized for the retry.
                    txt = new StringBuilder(bufSize);
                    // Same arguments again with the same fixed zeros.
                    rc = UBIDoc_OCRBarcode(
                        hObj, x, y, wx, wy, type, rotate,
                        0, 0, (search ? 1 : 0), txt,
                        bufSize, out txtSize);

                }
            }
            catch (Exception e)
            {
                // Wraps any exception from the call.
                throw new UBIRTException(e.ToString());
            }

            // Kept after the try so the handler does not catch it.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Text of the successful attempt.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="search">
        /// <list type="bullet">
        /// <item>true - Mark barcode in browser (draw a cresent around the barcode)</item>
        /// <item>false - Just read barcode</item>
        /// </list></param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, int type, bool search)
        {
            // Default starting size, as for all barcode reads.
            int bufSize = defaultBufferSize;
            // First result builder.
            StringBuilder txt = new StringBuilder(bufSize);
            // Reported barcode text length.
            int txtSize = 0;
            // Placeholder for definite assignment.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Handler for the call and any retry.
            try
            {
                // rotate, filter and gapFill are 0; only type and search vary. OCRBarcode(0, 0,
                // 120, 40, 1, false) sends type 1 and search 0.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, type, 0, 
                    0, 0, (search ? 1 : 0),
                    txt, bufSize, out txtSize);
                // Retry only on failure with a reported length larger than bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Size follows the reported length.
                    bufSize = txtSize;
                    // Replacement builder with the larger capacity.
                    txt = new StringBuilder(bufSize);
                    // Second and final attempt with the same defaults.
                    rc = UBIDoc_OCRBarcode(
                        hObj, x, y, wx, wy, type, 0, 0, 0, 
                        (search ? 1 : 0), txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // Exception text travels inside UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so the return-code exception is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Only reached on success.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="search">
        /// <list type="bullet">
        /// <item>true - Mark barcode in browser (draw a cresent around the barcode)</item>
        /// <item>false - Just read barcode</item>
        /// </list></param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, bool search)
        {
            // Barcode read with the usual default buffer size.
            int bufSize = defaultBufferSize;
            // First builder.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length the call reports.
            int txtSize = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Shared handler for both attempts.
            try
            {
                // Everything except the rectangle and the search flag is 0: type, rotate, filter
                // and gapFill.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, 0, 0, 
                    0, 0, (search ? 1 : 0),
                    txt, bufSize, out txtSize);

                // A failing call that reports more than bufSize gets exactly one retry.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Take over the reported length.
                    bufSize = txtSize;
                    // Builder with that capacity.
                    txt = new StringBuilder(bufSize);
                    // Same zeros and search flag as the first attempt.
                    rc = UBIDoc_OCRBarcode(
                        hObj, x, y, wx, wy, 0, 0, 0, 0,
                        (search ? 1 : 0), txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // Any exception from the call becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try, so this stays a UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Decoded text returned only after ERR_OK.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="filter">Kind of filter to reduce background artifacts in images
        /// <list type="bullet">
        /// <item>0 - no filter</item>
        /// <item>1 - no filter even optimized for bitonal images</item>
        /// <item>2 - smoothing with 8-connectivity</item>
        /// <item>3 - smoothing with 4-connectivity</item>
        /// <item>4 - smoothing with 8-connectivity optimized for bitonal images</item>
        /// <item>5 - smoothing with 4-connectivity optimized for bitonal images</item>
        /// </list>
        /// </param>
        /// <param name="gapFill">Switch filling function on or off
        /// <list type="bullet">
        /// <item>0 - off (no function)</item>
        /// <item>(n&gt;0) - on, value of gap string to close</item>
        /// <item>-(n&gt;0) - on, with OR combined with one after one line</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, int type, int rotate, int filter, int gapFill)
        {
            // Barcode read starting from the default size.
            int bufSize = defaultBufferSize;
            // Initial result builder.
            StringBuilder txt = new StringBuilder(bufSize);
            // Reported barcode text length.
            int txtSize = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Handler for both attempts.
            try
            {
                // search is sent as 0 in this overload; an int as the eighth argument lands here
                // as gapFill, while a bool there selects the overload with search. OCRBarcode(0,
                // 0, 300, 80, 0, 0, 4, 1) sends filter 4, gapFill 1, search 0.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, type, rotate,
                    filter, gapFill, 0,
                    txt, bufSize, out txtSize);
                // Grow once when the call failed and its reported length exceeds bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // New size equals the reported length.
                    bufSize = txtSize;
                    // Larger builder for the retry.
                    txt = new StringBuilder(bufSize);
                    // Repeat with the same options and search still 0.
                    rc = UBIDoc_OCRBarcode(hObj, x, y, wx, wy, type, rotate,
                        filter, gapFill, 0, txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // Exceptions are surfaced as UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so the handler above does not catch it.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only on success.
            return txt.ToString();
        }


        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <param name="filter">Kind of filter to reduce background artifacts in images
        /// <list type="bullet">
        /// <item>0 - no filter</item>
        /// <item>1 - no filter even optimized for bitonal images</item>
        /// <item>2 - smoothing with 8-connectivity</item>
        /// <item>3 - smoothing with 4-connectivity</item>
        /// <item>4 - smoothing with 8-connectivity optimized for bitonal images</item>
        /// <item>5 - smoothing with 4-connectivity optimized for bitonal images</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, int type, int rotate, int filter)
        {
            // Same starting buffer size as the other barcode reads.
            int bufSize = defaultBufferSize;
            // First builder for the barcode text.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length reported by the call.
            int txtSize = 0;
            // Placeholder so rc is assigned.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // The call and the retry share one handler.
            try
            {
                // gapFill and search are both 0; type, rotate and filter come from the caller.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, type, rotate, 
                    filter, 0, 0, txt, bufSize, out txtSize);
                // Single retry when the call failed and reported more than bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Reported length becomes the size argument.
                    bufSize = txtSize;
                    // Builder of matching capacity.
                    txt = new StringBuilder(bufSize);
                    // Same arguments, including gapFill and search at 0.
                    rc = UBIDoc_OCRBarcode(
                        hObj, x, y, wx, wy, type, rotate,
                        filter, 0, 0, txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // Original exception text kept in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // After the try so a failing code is not turned into UBIRTException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Text from the successful attempt.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <param name="rotate">Rotation angle of the OCR rectangle: <c>0,90,180,270</c></param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, int type, int rotate)
        {
            // Default buffer size for the first barcode attempt.
            int bufSize = defaultBufferSize;
            // Initial builder.
            StringBuilder txt = new StringBuilder(bufSize);
            // Reported length.
            int txtSize = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Both attempts are guarded by one handler.
            try
            {
                // filter, gapFill and search are all 0; only type and rotate extend the rectangle.
                // OCRBarcode(0, 0, 250, 90, 0, 180) sends rotate 180 with zeros after it.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, type, rotate,
                    0, 0, 0, txt, bufSize, out txtSize);

                // Retry once if the call failed and asked for more than bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // New size from the report.
                    bufSize = txtSize;
                    // Builder with the larger capacity.
                    txt = new StringBuilder(bufSize);
                    // Final attempt with the same zeros.
                    rc = UBIDoc_OCRBarcode(hObj, x, y, wx, wy, type, rotate,
                        0, 0, 0, txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // Call exceptions are wrapped as UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it is raised as is.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Only reached after ERR_OK.
            return txt.ToString();
        }


        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <param name="type">Image type
        /// <list type="bullet">
        /// <item> 0: white background, black text</item>
        /// <item> 1: black background, white text</item>
        /// </list>
        /// </param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy, int type)
        {
            // Barcode read starting at the default size.
            int bufSize = defaultBufferSize;
            // First builder for the result.
            StringBuilder txt = new StringBuilder(bufSize);
            // Length the call reports.
            int txtSize = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Shared handler for both attempts.
            try
            {
                // Only type is taken beyond the rectangle; rotate, filter, gapFill and search are
                // all 0.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, type, 
                    0, 0, 0, 0, txt, bufSize, out txtSize);

                // Grow once when a failing call reports a length above bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // Adopt the reported length.
                    bufSize = txtSize;
                    // Replacement builder at that capacity.
                    txt = new StringBuilder(bufSize);
                    // Repeat with the same fixed zeros.
                    rc = UBIDoc_OCRBarcode(hObj, x, y, wx, wy, type,
                        0, 0, 0, 0,
                        txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // Any exception from the call becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try, so it reaches the caller as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only on success.
            return txt.ToString();
        }

        /// <summary>
        /// Perform OCR (Optical Character Recognition) on a region of the document to read the barcode
        /// </summary>
        /// <param name="x">Upper left x-coordinate of the OCR rectangle</param>
        /// <param name="y">Upper left y-coordinate of the OCR rectangle</param>
        /// <param name="wx">Width of the OCR rectangle</param>
        /// <param name="wy">Height of the OCR rectangle</param>
        /// <returns>Optical recognized barcoded text</returns>
        public string OCRBarcode(int x, int y, int wx, int wy)
        {
            // Simplest barcode read; starts at the default buffer size.
            int bufSize = defaultBufferSize;
            // First result builder.
            StringBuilder txt = new StringBuilder(bufSize);
            // Reported text length.
            int txtSize = 0;
            // Preset value overwritten by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // One handler for both attempts.
            try
            {
                // Every option after the rectangle is 0, search included, so no barcode is marked
                // and only its text is read.
                rc = UBIDoc_OCRBarcode(
                    hObj, x, y, wx, wy, 0, 0,
                    0, 0, 0,
                    txt, bufSize, out txtSize);

                // Single retry when the call failed and reported more than bufSize.
                if ((txtSize > bufSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // New size from the reported length.
                    bufSize = txtSize;
                    // Builder with that capacity.
                    txt = new StringBuilder(bufSize);
                    // Last attempt with all options at 0.
                    rc = UBIDoc_OCRBarcode(
                        hObj, x, y, wx, wy, 0, 0, 0, 0, 0,
                        txt, bufSize, out txtSize);
                }
            }
            catch (Exception e)
            {
                // Wraps any exception from the call.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so the handler does not rewrap it.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Decoded text after a successful attempt.
            return txt.ToString();
        }

        #region Document Methods

        /// <summary>
        /// Retrieve the ID of the page
        /// </summary>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>ID of the page</returns>
        public int GetPageID()
        {
            // Overwritten through the out argument; the value is returned only when the call
            // reports ERR_OK.
            int pageID = 0;
            // Placeholder replaced by the call's return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // The call is guarded so that any exception surfaces as UBIRTException.
            try
            {
                // A single call with no buffer: the page ID comes back directly as an int.
                rc = UBIDoc_getPageID(hObj, out pageID);
            }
            catch (Exception e)
            {
                // Original exception text kept in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so a failing code is reported as UBIRCException, not UBIRTException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Only reached on ERR_OK, so a 0 returned here comes from the call itself.
            return pageID;
        }

        /// <summary>
        /// Sub-ID for pages of a document
        /// </summary>
        /// <param name="id">Page ID</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        public void SetPageID(int id)
        {
            // Placeholder so rc is assigned before the try.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call; exceptions are rewrapped below.
            try
            {
                // The id goes to the call unchanged; no range check is made here, so negative or
                // zero values are judged only by the call.
                rc = UBIDoc_setPageID(hObj, id);
            }
            catch (Exception e)
            {
                // Exception text travels inside UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A rejected id surfaces here as UBIRCException with ErrText().
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Mark a document as persitently stored
        /// </summary>
        /// <param name="permanent">
        /// <list type="bullet">
        /// <item>true - Mark a document as persitently stored</item>
        /// <item>false - Mark a document as NOT persitently stored (temporal document)</item>
        /// </list>
        /// </param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        public void SetPermanent(bool permanent)
        {
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // The flag is sent as 1 for permanent and 0 for temporary, so SetPermanent(false)
                // sends 0.
                rc = UBIDoc_setPermanent(hObj, (permanent ? 1 : 0));
            }
            catch (Exception e)
            {
                // Any call exception becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so the return-code exception is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }


        /// <summary>
        /// Print the image with given print options
        /// </summary>
        /// <param name="elem">Element ID<br />
        /// <list type="bullet">
        /// <item> 0 - default element</item>
        /// <item> n - nth element</item>
        /// </list>
        /// </param>
        /// <param name="options">Print options:
        /// <list type="bullet">
        /// <item><b>filename:name</b> - Name of the print file. This option corresponds to the file name used for server side printing</item>
        /// <item><b>printserver:server</b> - Name of the print server. If server is EMPTY, the print server defined on server side is used.</item>
        /// <item><b>printeroption:option</b> - Option to select the printer. This feature depends on the Java Implementation. Not all implementations may have this features</item>
        /// <item><b>printername:queue</b> - Name of the print queue on the print server to be used for printing the document.
        /// If the print server allows a single printer only, the queue can be omitted and a server may determine by itself which queue to use</item>
        /// <item><b>printprogram:name</b> - Name of the print assitant to be used to print the document. E.g.: For Microsoft Word on windows platforms
        /// the application name WS_WINWORD may be specified to have a smooth printing</item>
        /// </list>
        /// </param>
        /// <remarks>This method is accessable from Client thnd ClinetGUI - mode</remarks>
        public void PrintImage(int elem, string options)
        {
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call; exceptions are converted below.
            try
            {
                // elem and options are passed as given; the other PrintImage overloads reach this
                // same call with 0 for elem and "" for options when those are omitted.
                rc = UBIDoc_PrintImage(hObj, elem, options);
            }
            catch (Exception e)
            {
                // Exception text kept in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing print request surfaces here as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Print the image of the default element with given print options
        /// </summary>
        /// <param name="options">Print options:
        /// <list type="bullet">
        /// <item><b>filename:name</b> - Name of the print file. This option corresponds to the file name used for server side printing</item>
        /// <item><b>printserver:server</b> - Name of the print server. If server is EMPTY, the print server defined on server side is used.</item>
        /// <item><b>printeroption:option</b> - Option to select the printer. This feature depends on the Java Implementation. Not all implementations may have this features</item>
        /// <item><b>printername:queue</b> - Name of the print queue on the print server to be used for printing the document.
        /// If the print server allows a single printer only, the queue can be omitted and a server may determine by itself which queue to use</item>
        /// <item><b>printprogram:name</b> - Name of the print assitant to be used to print the document. E.g.: For Microsoft Word on windows platforms
        /// the application name WS_WINWORD may be specified to have a smooth printing</item>
        /// </list>
        /// </param>
        public void PrintImage(string options)
        {
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Element 0 is sent, the default element, together with the caller's options, so
                // PrintImage(opts) behaves like PrintImage(0, opts).
                rc = UBIDoc_PrintImage(hObj, 0, options);
            }
            catch (Exception e)
            {
                // Call exceptions become UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it escapes as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Print the image of a given element without any print options
        /// </summary>
        /// <param name="elem">Element ID<br />
        /// <list type="bullet">
        /// <item> 0 - default element</item>
        /// <item> n - nth element</item>
        /// </list>
        /// </param>
        public void PrintImage(int elem)
        {
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // An empty options string is sent, so PrintImage(2) behaves like PrintImage(2,
                // "").
                rc = UBIDoc_PrintImage(hObj, elem, "");
            }
            catch (Exception e)
            {
                // Exceptions are wrapped with their original text.
                throw new UBIRTException(e.ToString());
            }

            // Kept outside the try so it is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Print the image of the default element without any print options
        /// </summary>
        public void PrintImage()
        {
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Both defaults at once: element 0 and empty options, the same as PrintImage(0,
                // "").
                rc = UBIDoc_PrintImage(hObj, 0, "");
            }
            catch (Exception e)
            {
                // Call exceptions surface as UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing code becomes UBIRCException with ErrText().
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Reset a document
        /// </summary>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        public void Purge()
        {
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Only the handle is sent; the call takes no other input.
                rc = UBIDoc_Purge(hObj);
            }
            catch (Exception e)
            {
                // Exception text preserved in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so a failing code is reported unchanged.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Retrieve the 'reference UID' of a document
        /// </summary>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>UID as string</returns>
        public string GetReferenceUID()
        {
            // Same grow-once buffer scheme as the OCR reads, here under the names uidSize and
            // uidLen.
            int uidSize = defaultBufferSize;
            // Builder for the UID text; the size argument passed with it is kept equal to its
            // capacity.
            StringBuilder uid = new StringBuilder(uidSize);
            // Length the call reports for the UID.
            int uidLen = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // One handler covers both attempts.
            try
            {
                // First attempt with the default-sized buffer.
                rc = UBIDoc_getReferenceUID(hObj, uid, uidSize, out uidLen);
                // Retry only when the call failed and reported a UID longer than the buffer; with
                // a default of 1024 and a reported uidLen of 2048, the builder is rebuilt at 2048
                // and the call repeated once.
                if ((uidLen > uidSize) && (rc != UBIReturnCode.ERR_OK))
                {
                    // The reported length becomes the new size.
                    uidSize = uidLen;
                    // Fresh builder at that capacity; the first buffer is dropped.
                    uid = new StringBuilder(uidSize);
                    // Second and last attempt; its code is what the check below tests.
                    rc = UBIDoc_getReferenceUID(hObj, uid, uidSize, out uidLen);
                }
            }
            catch (Exception e)
            {
                // Any call exception becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it escapes as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // UID text from the successful attempt.
            return uid.ToString();
        }

        /// <summary>
        /// Release a document
        /// </summary>
        /// <param name="authKind">Kind of authentication: values <c>0, 1, 2</c><br />
        /// <list type="bullet">
        /// <item> 0 - Release document without any authentication</item>
        /// <item> 1 - Release document and specify a revision using an external authentication</item>
        /// <item> 2 - Release document and specify a revision using an internal authentication</item>
        /// </list>
        /// </param>
        /// <param name="revText">Name of the revision</param>
        /// <param name="pwd">Password that should be associated to the document</param>
        /// <param name="acl">Access control list expressions as follows:
        /// <justify><c>commands : attributes : tags </c></justify>
        /// <list type="bullet">
        /// <item>
        /// <b>commands</b> all UBI commands to save and modify the document, e.g.:
        /// <list type="bullet">
        /// <item>Append Page (addPage)</item>
        /// <item>Close (close)</item>
        /// <item>Commit (commit, save, saveas)</item>
        /// <item>Copy (cpy)</item>
        /// <item>Modify Page (editPage)</item>
        /// <item>Empty Overlay (flushoverlay)</item>
        /// <item>Get Overlay (getoverlay)</item>
        /// <item>Get User (getuser)</item>
        /// <item>Insert Page (insert)</item>
        /// <item>Print (print)</item>
        /// <item>Release (release)</item>
        /// <item>Remove Page (removePage)</item>
        /// <item>Rename (renamedoc)</item>
        /// <item>Set Overlay (setoverlay)</item>
        /// <item>Set User (setuser)</item>
        /// <item>Unlock (unlock)</item>
        /// </list>
        /// </item>
        /// <item>
        /// <b>attributes</b> name of the authentication attribute e.g. pw
        /// </item>
        /// <item>
        /// <b>tags</b> some special keywords that allow to allow or deny functionalities, e.g.:
        /// <list type="bullet">
        /// <item>annotations</item>
        /// <item>redline</item>
        /// <item>cross_page_links</item>
        /// </list>
        /// The syntax is one of the following:
        /// <list type="bullet">
        /// <item><c>{k1[,k2 ...]}</c> - deny all commands for which a 'tag' is specified</item>
        /// <item><c>!{k1[,k2 ...]}</c> - allow all commands for which a 'tag' is specified</item>
        /// <item><c>{k1[,k2 ...]}^</c> - prevent inheritance for all specified 'tag's</item>
        /// <item><c>!{k1[,k2 ...]}^</c> - allow inheritance for all specified 'tag's</item>
        /// </list>
        /// </item>
        /// </list>
        /// </param>
        /// <example>
        /// <list type="">
        /// <item>"w : pw : w^"</item>
        /// <item>"r : pw : r^"</item>
        /// </list>: Command list.
        /// Delimit all commands by a coma and prevent inheritance by a caret: ^.
        /// </example>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        public void ReleaseDocument(int authKind, string revText, string pwd, string acl)
        {
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // authKind and the three strings go through unchanged; nothing here checks that
                // authKind is 0, 1 or 2 or parses the ACL, so bad values are judged only by the
                // call.
                rc = UBIDoc_releaseDocument(hObj, authKind, revText, pwd, acl);
            }
            catch (Exception e)
            {
                // Exception text kept inside UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A rejected release surfaces here as UBIRCException with ErrText().
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Release a document (unicode version)
        /// </summary>
        /// <param name="authKind">Kind of authentication: values <c>0, 1, 2</c><br />
        /// <list type="bullet">
        /// <item> 0 - Release document without any authentication</item>
        /// <item> 1 - Release document and specify a revision using an external authentication</item>
        /// <item> 2 - Release document and specify a revision using an internal authentication</item>
        /// </list>
        /// </param>
        /// <param name="revText">Name of the revision</param>
        /// <param name="pwd">Password that should be associated to the document</param>
        /// <param name="acl">Access control list expressions as follows:
        /// <justify><c>commands : attributes : tags </c></justify>
        /// <list type="bullet">
        /// <item>
        /// <b>commands</b> all UBI commands to save and modify the document, e.g.:
        /// <list type="bullet">
        /// <item>Append Page (addPage)</item>
        /// <item>Close (close)</item>
        /// <item>Commit (commit, save, saveas)</item>
        /// <item>Copy (cpy)</item>
        /// <item>Modify Page (editPage)</item>
        /// <item>Empty Overlay (flushoverlay)</item>
        /// <item>Get Overlay (getoverlay)</item>
        /// <item>Get User (getuser)</item>
        /// <item>Insert Page (insert)</item>
        /// <item>Print (print)</item>
        /// <item>Release (release)</item>
        /// <item>Remove Page (removePage)</item>
        /// <item>Rename (renamedoc)</item>
        /// <item>Set Overlay (setoverlay)</item>
        /// <item>Set User (setuser)</item>
        /// <item>Unlock (unlock)</item>
        /// </list>
        /// </item>
        /// <item>
        /// <b>attributes</b> name of the authentication attribute e.g. pw
        /// </item>
        /// <item>
        /// <b>tags</b> some special keywords that allow to allow or deny functionalities, e.g.:
        /// <list type="bullet">
        /// <item>annotations</item>
        /// <item>redline</item>
        /// <item>cross_page_links</item>
        /// </list>
        /// The syntax is one of the following:
        /// <list type="bullet">
        /// <item><c>{k1[,k2 ...]}</c> - deny all commands for which a 'tag' is specified</item>
        /// <item><c>!{k1[,k2 ...]}</c> - allow all commands for which a 'tag' is specified</item>
        /// <item><c>{k1[,k2 ...]}^</c> - prevent inheritance for all specified 'tag's</item>
        /// <item><c>!{k1[,k2 ...]}^</c> - allow inheritance for all specified 'tag's</item>
        /// </list>
        /// </item>
        /// </list>
        /// </param>
        /// <example>
        /// <list type="">
        /// <item>"w : pw : w^"</item>
        /// <item>"r : pw : r^"</item>
        /// </list>: Command list.
        /// Delimit all commands by a coma and prevent inheritance by a caret: ^.
        /// </example>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        public void ReleaseDocumentU(int authKind, string revText, string pwd, string acl)
        {
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Differs from ReleaseDocument only in calling UBIDoc_releaseDocumentU; the
                // arguments are the same and are passed the same way.
                rc = UBIDoc_releaseDocumentU(hObj, authKind, revText, pwd, acl);
            }
            catch (Exception e)
            {
                // Call exceptions become UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so the return-code exception is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Reload a document on the server
        /// </summary>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        public void Remap()
        {
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Only the handle is sent; the call takes no other input.
                rc = UBIDoc_Remap(hObj);
            }
            catch (Exception e)
            {
                // Exception text preserved in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing code surfaces as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Delete a document from a folder
        /// </summary>
        /// <param name="tableName">Name of the folder</param>
        /// <param name="folderId">ID of the folder</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        public void RemoveFromFolder(string tableName, string folderId)
        {
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // tableName is sent before folderId, in the same order as this method's
                // parameters; neither is checked here.
                rc = UBIDoc_removeFromFolder(hObj, tableName, folderId);
            }
            catch (Exception e)
            {
                // Any call exception becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it escapes as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Delete a property from a document
        /// </summary>
        /// <param name="propName">Name of the property</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <see cref="Document.AddProperty"/>
        /// <see cref="Document.GetProperty"/> 
        /// <see cref="Document.GetProperties"/>
        /// <see cref="Document.GetPropertyCount"/>
        public void RemoveProperty(string propName)
        {
            // Placeholder replaced by the call.
            UBIReturnCode rc= UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // The property name is passed as given; what happens for a name the document lacks
                // depends on the code the call returns.
                rc = UBIDoc_RemoveProperty(hObj, propName);
            }
            catch (Exception e)
            {
                // Exception text kept in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing code becomes UBIRCException with ErrText().
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list>
        /// </param>
        /// <param name="resolution">Document resolution in DPI</param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <param name="leadingForks">
        /// <list type="bullet">
        /// <item> true - convert with leading forks</item>
        /// <item> false - convert without leading forks</item>
        /// </list>
        /// </param>
        /// <param name="fileExt">Extension of file</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, int resolution, string pageFormat, bool local, bool leadingForks, string fileExt)
        {
            // Receives the handle through the out argument; it is returned only when the call
            // reports ERR_OK.
            int fileHandle = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // The fullest Render: both flags are sent as 1 or 0 and every other argument
                // passes unchanged. Render("PDF", 150, "A4V", true, false, "pdf") sends 150,
                // "A4V", 1, 0, "pdf".
                rc = UBIDoc_Render(hObj, format, resolution, pageFormat,
                    (local ? 1 : 0), (leadingForks ? 1 : 0), fileExt, out fileHandle);
            }
            catch (Exception e)
            {
                // Call exceptions become UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it escapes as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Handle produced by the successful call.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list></param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <param name="leadingForks">
        /// <list type="bullet">
        /// <item> true - convert with leading forks</item>
        /// <item> false - convert without leading forks</item>
        /// </list>
        /// </param>
        /// <param name="fileExt">Extension of file</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, string pageFormat, bool local, bool leadingForks, string fileExt)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Resolution is fixed at 300 here, so Render("HTML", "A4H", false, true, "htm")
                // matches Render("HTML", 300, "A4H", false, true, "htm").
                rc = UBIDoc_Render(hObj, format, 300, pageFormat, 
                    (local ? 1 : 0), (leadingForks ? 1 : 0), fileExt, out fileHandle);
            }
            catch (Exception e)
            {
                // Exception text preserved in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing code surfaces as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only after ERR_OK.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list></param>
        /// <param name="resolution">Document resolution in DPI</param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <param name="fileExt">Extension of file</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, int resolution, string pageFormat, bool local, string fileExt)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // leadingForks is sent as 0; resolution, pageFormat, the local flag and fileExt
                // come from the caller.
                rc = UBIDoc_Render(hObj, format, resolution, pageFormat, (local ? 1 : 0), 0, fileExt, out fileHandle);
            }
            catch (Exception e)
            {
                // Any exception becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Handle from the successful render.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list></param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <param name="fileExt">Extension of file</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, string pageFormat, bool local, string fileExt)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Two defaults apply: resolution 300 and leadingForks 0. Render("PDF", "A5V",
                // true, "pdf") sends 300, "A5V", 1, 0, "pdf".
                rc = UBIDoc_Render(hObj, format, 300, pageFormat, (local ? 1 : 0), 0, fileExt, out fileHandle);
            }
            catch (Exception e)
            {
                // Call exceptions are wrapped with their text.
                throw new UBIRTException(e.ToString());
            }

            // A failing code becomes UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only on success.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list></param>
        /// <param name="resolution">Document resolution in DPI</param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="fileExt">Extension of file</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, int resolution, string pageFormat, string fileExt)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Both flags are 0, so this overload always renders with local 0, the server-side
                // case in the parameter docs, and without leading forks.
                rc = UBIDoc_Render(hObj, format, resolution, pageFormat, 0, 0, fileExt, out fileHandle);
            }
            catch (Exception e)
            {
                // Exception text kept in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it escapes unchanged.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Handle from the successful call.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list></param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="fileExt">Extension of file</param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, string pageFormat, string fileExt)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Resolution 300 with both flags 0; only format, pageFormat and fileExt come from
                // the caller.
                rc = UBIDoc_Render(hObj, format, 300, pageFormat, 0, 0, fileExt, out fileHandle);
            }
            catch (Exception e)
            {
                // Any call exception becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing code surfaces as UBIRCException with ErrText().
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only after ERR_OK.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list>
        /// </param>
        /// <param name="resolution">Document resolution in DPI</param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <param name="leadingForks">
        /// <list type="bullet">
        /// <item> true - convert with leading forks</item>
        /// <item> false - convert without leading forks</item>
        /// </list>
        /// </param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, int resolution, string pageFormat, bool local, bool leadingForks)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // fileExt is sent as an empty string; the other arguments mirror the fullest
                // overload, with both flags sent as 1 or 0.
                rc = UBIDoc_Render(hObj, format, resolution, pageFormat, 
                    (local ? 1 : 0), (leadingForks ? 1 : 0), "", out fileHandle);
            }
            catch (Exception e)
            {
                // Exception text preserved in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Handle from the successful render.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list>
        /// </param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <param name="leadingForks">
        /// <list type="bullet">
        /// <item> true - convert with leading forks</item>
        /// <item> false - convert without leading forks</item>
        /// </list>
        /// </param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, string pageFormat, bool local, bool leadingForks)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Resolution 300 and an empty fileExt; pageFormat and both flags come from the
                // caller.
                rc = UBIDoc_Render(hObj, format, 300, pageFormat, 
                    (local ? 1 : 0), (leadingForks ? 1 : 0), "", out fileHandle);
            }
            catch (Exception e)
            {
                // Call exceptions become UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing code becomes UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only on success.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list></param>
        /// <param name="resolution">Document resolution in DPI</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <param name="leadingForks">
        /// <list type="bullet">
        /// <item> true - convert with leading forks</item>
        /// <item> false - convert without leading forks</item>
        /// </list>
        /// </param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, int resolution, bool local, bool leadingForks)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Both pageFormat and fileExt are sent as empty strings; only resolution and the
                // two flags vary besides the format.
                rc = UBIDoc_Render(hObj, format, resolution, "", 
                    (local ? 1 : 0), (leadingForks ? 1 : 0), "", out fileHandle);
            }
            catch (Exception e)
            {
                // Exception text kept in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it escapes as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Handle from the successful call.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list></param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <param name="leadingForks">
        /// <list type="bullet">
        /// <item> true - convert with leading forks</item>
        /// <item> false - convert without leading forks</item>
        /// </list>
        /// </param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, bool local, bool leadingForks)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Resolution 300, empty pageFormat and empty fileExt, so Render("HTML", true,
                // false) sends "HTML", 300, "", 1, 0, "".
                rc = UBIDoc_Render(hObj, format, 300, "", 
                    (local ? 1 : 0), (leadingForks ? 1 : 0), "", out fileHandle);
            }
            catch (Exception e)
            {
                // Any call exception becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it is not rewrapped.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only after ERR_OK.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list></param>
        /// <param name="resolution">Document resolution in DPI</param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, int resolution, string pageFormat, bool local)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // leadingForks 0 and an empty fileExt; resolution, pageFormat and the local flag
                // come from the caller.
                rc = UBIDoc_Render(hObj, format, resolution, pageFormat, (local ? 1 : 0), 0, "", out fileHandle);
            }
            catch (Exception e)
            {
                // Exception text preserved in UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing code surfaces as UBIRCException.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Handle from the successful render.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list>
        /// </param>
        /// <param name="pageFormat">A3H,A3V,A4H,A4V,A5H,A5V</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, string pageFormat, bool local)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder replaced by the call.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Resolution 300, leadingForks 0 and an empty fileExt. Render("PDF", "A3H", false)
                // sends 300, "A3H", 0, 0, "".
                rc = UBIDoc_Render(hObj, format, 300, pageFormat, (local ? 1 : 0), 0, "", out fileHandle);
            }
            catch (Exception e)
            {
                // Call exceptions are wrapped with their text.
                throw new UBIRTException(e.ToString());
            }

            // Outside the try so it escapes unchanged.
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Returned only on success.
            return fileHandle;
        }

        /// <summary>
        /// Render a document to HTML, PDF
        /// </summary>
        /// <param name="format">Document format
        /// <list type="bullet">
        /// <item> HTML</item>
        /// <item> PDF (with Java library)</item>
        /// <item> DOC (with Java library)</item>
        /// </list>
        /// </param>
        /// <param name="resolution">Document resolution in DPI</param>
        /// <param name="local">
        /// <list type="bullet">
        /// <item> true - do rendering on client work station;</item>
        /// <item> false - do rendering on server work station;</item>
        /// </list>
        /// </param>
        /// <exception cref="UBIRTException">An UBI exception is thrown if the protocol with the server fails</exception>
        /// <exception cref="UBIRCException">An UBI exception is thrown if the server reports an error code</exception>
        /// <returns>File handle of rendered document</returns>
        public int Render(string format, int resolution, bool local)
        {
            // Out target for the handle.
            int fileHandle = 0;
            // Placeholder for the return code.
            UBIReturnCode rc = UBIReturnCode.ERR_OK;

            // Guarded call.
            try
            {
                // Empty pageFormat and fileExt with leadingForks 0; only resolution and the local
                // flag vary besides the format.
                rc = UBIDoc_Render(hObj, format, resolution, "", 
                    (local ? 1 : 0), 0, "", out fileHandle);
            }
            catch (Exception e)
            {
                // Any exception becomes UBIRTException.
                throw new UBIRTException(e.ToString());
            }

            // A failing code becomes UBIRCException with ErrText().
            if (rc != UBIReturnCode.ERR_OK)
                throw new UBIRCException(rc, ErrText());

            // Handle from the successful render.
            return fileHandle;
        }

        #endregion
    }
}
