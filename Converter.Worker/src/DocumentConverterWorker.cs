/*
 * Decides which source-to-target conversions are supported, detects a file's source format and
 * hands each conversion to a converter for that format, optionally writing a thumbnail as well.
 * The public entry points are the ConvertFile overloads, ConvertFile_Archiv_DVD and
 * ConvertFileAndCreateThumbnail. Each resolves the source format and then calls the private
 * doConvertFile with its full parameter list. doConvertFile turns the timeout into an absolute
 * deadline and dispatches on the source format. Thumbnails on their own go through doThumbnail,
 * which uses PDFNet for PDF and an image routine for raster formats. Results are integer codes
 * where 0 means success, and progress is logged through doLogForce tagged with nameClass.
 */
using System;
using System.Security.Permissions;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Aspose.Email.Mapi;
using Microsoft.Win32;
using System.Xml;


namespace Converter
{
namespace Worker
{
/// <summary>
/// Führt eine Konvertierung einer Datei in ein anderes Format aus.
/// </summary>
public sealed partial class DocumentConverterWorker:IDisposable
{
    #region Deklarationen LogMessageLevelConstants

    /// <summary>
    /// Log severity levels in ascending order: information 1, warning 2, error 3.
    /// </summary>
    private const Int32 LogMessageLevelInformation=1;
    private const Int32 LogMessageLevelWarning=2;
    private const Int32 LogMessageLevelError=3;

    #endregion

    private const string sPDFTronLicKey ="YOUR_PDFTRON_LICENSE_KEY";

    /// <summary>
    /// Passed as the first argument to every doLogForce call, so each log entry carries this class
    /// name.
    /// </summary>
    private const string nameClass="DocumentConverterWorker";
    
	/// <summary>
	/// Default JPEG quality constant available to the image routines of this partial class.
	/// </summary>
	private const int defaultJpgQuality=90;
	
	/// <summary>
	/// Logged at the start of every doConvertFile run, so log entries can be matched to the build
	/// that produced them.
	/// </summary>
	private const string sVersion="20170526 Mail2Tiff Umlaute";
	
    /// <summary>
    /// Only suppresses finalization and releases nothing here. PDFNet documents and streams must
    /// therefore be disposed where they are opened, as doThumbnail does with its using block.
    /// </summary>
    public void Dispose()  
    {  
        GC.SuppressFinalize(this);  
    }

    
    /// <summary>
    /// Logging switch, on by default; setLoggingState and InitializeLogging both overwrite it.
    /// </summary>
    private bool bLoggingIsActive=true;

    /// <summary>
    /// Der Konstruktor für das Converter.Worker-Objekt
    /// </summary>
    public DocumentConverterWorker()
    {
    }

    /// <summary>
        /// Schaltet das Logging ein oder aus.
        /// </summary>
        /// <param name="bLoggingState">true, wenn geloggt werden soll</param>
        public void setLoggingState(bool bLoggingState)
        {
                bLoggingIsActive=bLoggingState;
        }

    /// <summary>
    /// Applies the logging switch and returns an empty string on success or the exception message
    /// on failure. Callers test for an empty result rather than catching an exception.
    /// </summary>
    public string InitializeLogging(bool bLoggingState,string sLogPath, int iLogLevel, long maxLogFileSize, bool bLogToConsole)
    {
        try
        {
            bLoggingIsActive=bLoggingState;
        }
        catch (Exception e)
        {
            return e.Message;
        }
        return "";
    }

		/// <summary>
		/// Kann eine Datei der Größe [size] mit der Dateiendung [fileExtension] zu einer Thumbnail konvertiert werden?
		/// </summary>
		/// <param name="inFile">Datei, die als Thumbnail betrachtet werden soll</param>
		/// <returns></returns>
		/// <seealso cref="CreateThumbnail"/>
		/// <seealso cref="CanConvertAndCreateThumbnail"/>
		public static bool CanCreateThumbnail(FileInfo inFile)
		{
			// Thumbnails are offered only for Bmp, Gif, Png, Tif and Pdf sources; every other
			// detected format, NotSpecified included, yields false.
			QuellFormat qf = GetFileFormatStatic(inFile.FullName);
			if (qf == QuellFormat.Bmp || qf == QuellFormat.Gif || qf == QuellFormat.Png || qf == QuellFormat.Tif || qf == QuellFormat.Pdf)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Kann eine Datei der Größe [size] mit der Dateiendung [fileExtension] zu einer Thumbnail und zum gewünschten Zielformat konvertiert werden?
		/// </summary>
		/// <param name="inFile">Datei, die als als Thumbnail betrachtet und konvertiert werden soll</param>
		/// <param name="targetFormat">Zielformat der Konvertierung</param>
		/// <returns></returns>
		/// <seealso cref="ConvertFileAndCreateThumbnail"/>
		/// <seealso cref="CanCreateThumbnail"/>
		public static bool CanConvertAndCreateThumbnail(FileInfo inFile, TargetFormat targetFormat)
		{
			// Only two combinations pass: a raster source (Bmp, Gif, Png, Tif) with target Jpg, or
			// a Pdf source with target Xps. For example, a Pdf with target Jpg returns false.
			QuellFormat qf = GetFileFormatStatic(inFile.FullName);
			if (targetFormat == TargetFormat.Jpg)
			{
				if (qf == QuellFormat.Bmp || qf == QuellFormat.Gif || qf == QuellFormat.Png || qf == QuellFormat.Tif)
				{
					return true;
				}
			}
			if (targetFormat == TargetFormat.Xps && qf == QuellFormat.Pdf)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Kann die Datei [SafeFileName] mit dem Zielformat <paramref name="targetFormat"/> konvertiert werden?<br/>
		/// Entspricht der Ausführung von "int CanConvert(inFile, targetFormat, out QuellFormat iFileFormat)", 
		/// wobei das Quellformat intern ermittelt, aber nicht zurückgegeben wird.
		/// </summary>
		/// <param name="inFile">Die zu konvertierende Datei</param>
		/// <param name="targetFormat">Das gewünschte Zielformat</param>
		/// <returns><b>0</b> - Konvertierung ist möglich<br/>
		///				<b>2</b> - Beim Ermitteln des Quellformat ist ein Fehler aufgetreten<br/>
		///				<b>12</b> - Konvertierung nicht möglich, vermutlich weil die Kombination Quell- und Zielformat nicht unterstützt wird</returns>
		/// <seealso cref="int CanConvert(System.IO.FileInfo, TargetFormat, out QuellFormat)"/>
		public int CanConvert(System.IO.FileInfo inFile, TargetFormat targetFormat)
		{
			// Delegates to the three-argument overload, discards the detected source format and
			// logs start and end around the call.
			doLogForce(
				nameClass,
				"DocumentConverterWorker.CanConvert_1 ",
				"Start mit " + inFile.FullName + " - " + targetFormat.ToString());
			QuellFormat iFileFormat;
			int iRc = CanConvert(inFile, targetFormat, out iFileFormat);
			doLogForce(
				nameClass,
				"DocumentConverterWorker.CanConvert_1 ",
				"Ende mit: " + iRc.ToString());
			return iRc;
		}

		/// <summary>
		/// Kann die Datei [SafeFileName] mit dem Zielformat <code>targetFormat</code> konvertiert werden?
		/// </summary>
		/// <param name="inFile">Die zu konvertierende Datei</param>
		/// <param name="targetFormat">Das gewünschte Zielformat</param>
		/// <param name="iFileFormat">Das Quellformat der Datei</param>
		/// <returns><ul>
		/// <li><b>0</b> - Konvertierung ist möglich</li>
		/// <li><b>2</b> - Beim Ermitteln des Quellformat ist ein Fehler aufgetreten</li>
		/// <li><b>12</b> - Konvertierung nicht möglich, vermutlich weil die Kombination Quell- und Zielformat nicht unterstützt wird</li>
		/// </ul></returns>
		/// <seealso cref="int CanConvert(System.IO.FileInfo, TargetFormat)"/>
		public int CanConvert(System.IO.FileInfo inFile, TargetFormat targetFormat, out QuellFormat iFileFormat)
		{
			doLogForce(
				nameClass,
				"DocumentConverterWorker.CanConvert",
				"Start mit " + inFile.FullName + " - " + targetFormat.ToString());
			iFileFormat = QuellFormat.NotSpecified;
			
			// The NotSpecified preset is replaced by detection. If detection still returns
			// NotSpecified, the format was not recognized and code 2 is returned before any target
			// is considered.
			iFileFormat = GetFileFormat(inFile.FullName);
			if (iFileFormat.Equals(QuellFormat.NotSpecified))
			{
				doLogForce(
					nameClass,
					"DocumentConverterWorker.CanConvert",
					"Ende mit ERROR - FomatNotREcognized ");
				return (int)ConvertErrorCodes.FormatNotRecognized;
			}

			// Returns 0 as soon as a supported pair matches; every break leads to the final log
			// entry and code 12.
			switch (iFileFormat)
			{
				case QuellFormat.Doc:
				case QuellFormat.Xls:
				case QuellFormat.Ppt:
				case QuellFormat.Msg:
				case QuellFormat.PptX:
				case QuellFormat.Csv:
				case QuellFormat.Xml:
				case QuellFormat.Txt:
				case QuellFormat.Eml:
				case QuellFormat.Html:
					// Office, mail, text, XML and HTML sources accept the targets Pdf, Tif, Xps
					// and Xod.
					switch (targetFormat){
						case TargetFormat.Pdf:
						case TargetFormat.Tif:
						case TargetFormat.Xps:
						case TargetFormat.Xod:
							return 0;
					}
					// The attachment targets are accepted only for mail sources. Msg with
					// PdfOhneAttach returns 0, while Doc with PdfOhneAttach falls through to 12.
					if (
						(targetFormat == TargetFormat.PdfMitAttach || targetFormat == TargetFormat.XpsMitAttach || targetFormat == TargetFormat.PdfOhneAttach) &&
						(iFileFormat == QuellFormat.Eml || iFileFormat == QuellFormat.Msg)
					)
						return 0;
					break;
				// A Pdf source converts to Tif, Xps or Xod; Pdf to Pdf is not a listed pair and
				// returns 12.
				case QuellFormat.Pdf:
					switch (targetFormat){
						case TargetFormat.Tif:
						case TargetFormat.Xps:
						case TargetFormat.Xod:
							return 0;
					}
					break;
                // Oft accepts Xps and Pdf directly and Xod through the default branch; any other
                // target breaks out to 12.
                case QuellFormat.Oft:
                    switch (targetFormat)
                    {
                        case TargetFormat.Xps:
                        case TargetFormat.Pdf:
							return 0;
                        default:
                            if (targetFormat == TargetFormat.Xod)
								return 0;
                            break;
                    }
                    break;
				// Gif, Bmp and Tif accept Jpg, Png and Pdf, while the Jpg, Png and Xps sources
				// below accept only Pdf.
				case QuellFormat.Gif :
					// kann JPG, PNG oder PDF werden
					if (
						targetFormat == TargetFormat.Jpg ||
						targetFormat == TargetFormat.Png
					)
						return 0;
					else if (targetFormat == TargetFormat.Pdf)
						return 0;
					break;
				case QuellFormat.Bmp : 
					if (
						targetFormat == TargetFormat.Jpg ||
						targetFormat == TargetFormat.Png
					)
						return 0;
					else if (targetFormat == TargetFormat.Pdf)
						return 0;
					break;
				case QuellFormat.Tif :
					if (
						targetFormat == TargetFormat.Jpg
						|| targetFormat == TargetFormat.Png
					)
						return 0;
					else if (targetFormat == TargetFormat.Pdf)
						return 0;
					break;
				case QuellFormat.Jpg : 
					if (targetFormat == TargetFormat.Pdf)
						return 0;
					break;
				case QuellFormat.Png : 
					if (targetFormat == TargetFormat.Pdf)
						return 0;
					break;
				case QuellFormat.Xps : 
					if (targetFormat == TargetFormat.Pdf)
						return 0;
					break;
				default :
					break;
			}
			doLogForce(
				nameClass,
				"DocumentConverterWorker.CanConvert",
				"Ende mit Format nicht gefunden bei " + inFile.FullName);
			// Reached for every unmatched pair and for every source format without its own case.
			return (int)ConvertErrorCodes.ErrorTargetFormat;

		}
		
		/// <summary>
		/// Konvertiert eine Datei einer bestimmten Größe mit Dateinamen und Zielformat in eine andere Datei<br/>
		/// unter Einarbeitung von [GetTargetFormatForArchivDVD(QuellFormat, ref TargetFormat, out string)]
		/// </summary>
		/// <param name="inFile">Die Eingabedatei</param>
		/// <param name="sOutFile">Eingabe des Ausgabedateinamenstumpfs, Ausgabe des tatsächlichen Dateinamens (vermehrt um die Endung)</param>
		/// <param name="sConvertInfo">Ausgabe: Meldungstext</param>
		/// <param name="iPageCount">Ausgabe: Anzahl der gelesenen Seiten der Eingabedatei</param>
		/// <param name="iMaxPageToAbort">Maximale Anzahl zu lesender Seiten der Eingabedatei. 0 = alle</param>
		/// <param name="timeout">Maximale Konvertierungszeit in ms</param>
		/// <param name="iDPI">DPI für Konvertierung Bilddatei</param>
		/// <param name="sLogFilePath">Pfad der Logdatei, wenn Konvertierung in Hintergrundprozess läuft.<br/>
		///						nicht verwendet, da ignoriert</param>
		/// <returns></returns>
		/// <seealso cref="int GetTargetFormatForArchivDVD(QuellFormat, ref TargetFormat, out string)"/>
		/// <inheritdoc cref="ConvertFile(System.IO.FileInfo, System.IO.FileInfo, TargetFormat, ref string, ref int, int, int, uint, QuellFormat)"/>
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public int ConvertFile_Archiv_DVD(
			System.IO.FileInfo inFile,
			ref string sOutFile,
			ref string sConvertInfo, 
			ref int iPageCount,
			int iMaxPageToAbort, 
			int timeout, 
			uint iDPI,
			string sLogFilePath)
		{
			TargetFormat tf = TargetFormat.NotSpecified;
			QuellFormat qf = QuellFormat.NotSpecified;
			FileInfo outFile;
			String sOutFileNameTail = "";
			qf = GetFileFormat(inFile.FullName);
			// An unrecognized source returns 102 before any target is looked up.
			if (qf == QuellFormat.NotSpecified)
				return (int)ConvertErrorCodes.ArchivDVD_Info_ConversionNotPossible;

			// The caller does not choose the target. GetTargetFormatForArchivDVD picks it from the
			// source format and supplies the file-name tail to append.
			int iRc = GetTargetFormatForArchivDVD(qf, ref tf, out sOutFileNameTail);

			// Codes 101 and 102 from the lookup are passed straight back; any other code continues
			// with the conversion.
			if (iRc == (int)ConvertErrorCodes.ArchivDVD_Info_NothingToDo)
				return (int)ConvertErrorCodes.ArchivDVD_Info_NothingToDo;
			if (iRc == (int)ConvertErrorCodes.ArchivDVD_Info_ConversionNotPossible)
				return (int)ConvertErrorCodes.ArchivDVD_Info_ConversionNotPossible;

			// sOutFile is ref so the caller gets back the name actually written: the stub it
			// passed in plus the tail from the lookup.
			sOutFile += sOutFileNameTail;
			outFile = new FileInfo(sOutFile);

			// Passes the already detected source format, so doConvertFile does not detect it
			// again.
			iRc = doConvertFile(inFile, outFile, tf, ref sConvertInfo, ref iPageCount, iMaxPageToAbort, timeout, iDPI, qf);
			return iRc;
		}
		
        /// <summary>
        /// Konvertiert die Datei <paramref name="inFile"/> mit der Konvertierungsdauer <paramref name="timeout"/> mit der DPI <paramref name="iDPI"/> als Datei <paramref name="outFile"/> und gibt die Rückgabewerte zurück:<br/>
        /// <code>sConvertInfo, iPageCount</code>
        /// </summary>
        /// <param name="inFile">Eingabedatei</param>
        /// <param name="outFile">Ausgabedatei</param>
        /// <returns></returns>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public int ConvertFile(
			System.IO.FileInfo inFile,
			System.IO.FileInfo outFile,
			TargetFormat targetFormat,
			ref string sConvertInfo, 
			ref int iPageCount,
			int iMaxPageToAbort, 
			int timeout, 
			uint iDPI, 
			QuellFormat quellFormat)
        {
            
            // Detection runs only when the caller passes NotSpecified, so a caller that already
            // knows the format skips it. Any specified format is used as given.
            if(quellFormat.Equals(QuellFormat.NotSpecified)){
				doLogForce(
					nameClass,
					"DocumentConverterWorker.ConvertFile 1",
					"Quellformat ermitteln ");
                QuellFormat qfResult = GetFileFormat(inFile.FullName);
				doLogForce(
					nameClass,
					"DocumentConverterWorker.ConvertFile 1",
					"Quellformat ist " + qfResult.ToString());
                quellFormat = qfResult;
            }
			doLogForce(
				nameClass,
				"DocumentConverterWorker.ConvertFile 1",
				"Start mit " + inFile.FullName + " - " + outFile.FullName + " - " + targetFormat.ToString() + " - " + sConvertInfo 
				+ " - " + iMaxPageToAbort.ToString()
				+ " - " + timeout.ToString() + " - " + iDPI.ToString() + " - " + quellFormat.ToString());
            return doConvertFile(inFile, outFile, targetFormat, ref sConvertInfo, ref iPageCount, iMaxPageToAbort, timeout, iDPI, quellFormat);
        }

        /// <summary>
        /// Konvertiert die Datei <paramref name="inFile"/> mit der Konvertierungsdauer <paramref name="timeout"/> mit der DPI <paramref name="iDPI"/> als Datei <paramref name="outFile"/> und gibt die Rückgabewerte zurück:<br/>
        /// <code>sConvertInfo, iPageCount</code>
        /// </summary>
        /// <param name="inFile">Eingabedatei</param>
        /// <param name="outFile">Ausgabedatei</param>
        /// <returns></returns>
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public int ConvertFile(
			System.IO.FileInfo inFile,
			System.IO.FileInfo outFile,
			TargetFormat targetFormat,
			ref string sConvertInfo, 
			ref int iPageCount,
			int iMaxPageToAbort, 
			int timeout, 
			uint iDPI)
        {
			doLogForce(
				nameClass,
				"DocumentConverterWorker.ConvertFile 2",
				"Start mit " + inFile.FullName + " - " + outFile.FullName + " - " + targetFormat.ToString() + " - " + sConvertInfo 
				+ " - " + iMaxPageToAbort.ToString()
				+ " - " + timeout.ToString() + " - " + iDPI.ToString());
			// Unlike the overload above, this one always detects the source format before
			// converting.
			QuellFormat qfResult = GetFileFormat(inFile.FullName);
			doLogForce(
				nameClass,
				"DocumentConverterWorker.ConvertFile 2",
				"FileFormat ist " + qfResult.ToString());
            return doConvertFile(inFile, outFile, targetFormat, ref sConvertInfo, ref iPageCount, iMaxPageToAbort, timeout, iDPI, qfResult);
        }

#region ThumbnailübergreifenderMethoden

	/// <summary>
	/// Konvertiert die Datei <c>inFile</c> in die Datei <c>outFile</c> gemäß Format <c>targetFormat</c> und erzeugt ein Thumbnail in die Datei <c>thumbnailFile</c>
	/// </summary>
	/// <param name="inFile">Eingabedatei</param>
	/// <param name="outFile">Ausgabedatei</param>
	/// <param name="targetFormat">Ausgabezieldatei</param>
	/// <param name="sConvertInfo">Ausgabemeldung der Konvertierung</param>
	/// <param name="iPageCount">Ausgabeseitenzahl der Quelldatei</param>
	/// <param name="iMaxPageToAbort">Maximale Seitenzahl der Quelldatei, ab der Konvertierung abgebrochen werden soll</param>
	/// <param name="timeout">Maximale Konvertierungszeit in Millisekunden</param>
	/// <param name="iDPI">DPI für die Konvertierung, falls nötig (nur PDF)</param>
	/// <param name="thumbnailFile">Ausgabedatei, in die das Thumbnail geschrieben wird</param>
	/// <param name="thumbX">Breite des Thumbnails in Pixeln</param>
	/// <param name="thumbY">Höhe des Thumbnails in Pixeln</param>
	/// <param name="thumbQ">Qualität des Thumbnails</param>
	/// <param name="thumbRes">Ausgabewert des Ergebnisses der Thumbnailerzeugung</param>
	/// <param name="convRes">Ausgabewert des Ergebnisses der Konvertierung der Datei</param>
	[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
	public void ConvertFileAndCreateThumbnail(
		out int thumbRes, out int convRes, 
		System.IO.FileInfo inFile, 
		System.IO.FileInfo outFile,
		TargetFormat targetFormat,
		ref string sConvertInfo, 
		ref int iPageCount,
		int iMaxPageToAbort, 
		int timeout, 
		uint iDPI, 
		System.IO.FileInfo thumbnailFile, 
		int thumbX, 
		int thumbY, 
		int thumbQ)
	{
			// thumbnailFile may be null here; the log guards against it, and doConvertFile then
			// reports thumbRes 0.
			doLogForce(
				nameClass,
				"DocumentConverterWorker.ConvertFileAndCreateThumbnail",
				"Start mit " + inFile.FullName + " - " + outFile.FullName + " - [" + (thumbnailFile == null ? "kein thumbnail" : thumbnailFile.FullName) + "] - " + targetFormat.ToString() + " - " + sConvertInfo 
				+ " - " + iMaxPageToAbort.ToString()
				+ " - " + timeout.ToString() + " - " + iDPI.ToString());
			QuellFormat qfResult = GetFileFormat(inFile.FullName);
			doLogForce(
				nameClass,
				"DocumentConverterWorker.ConvertFileAndCreateThumbnail",
				"FileFormat ist " + qfResult.ToString());
            // Conversion and thumbnail results come back through separate out parameters, and the
            // caller must check both.
            doConvertFile(inFile, outFile, targetFormat, ref sConvertInfo, ref iPageCount, iMaxPageToAbort, timeout, iDPI, qfResult, thumbnailFile, thumbX, thumbY, thumbQ, out convRes, out thumbRes);
	}

	/// <summary>
	/// Erstellt ein Thumbnail der Datei <c>inFile</c> mit der Breite <c>thumbX</c> und der Höhe <c>thumbY</c> und der Qualität <c>thumbQ</c> als Datei <c>thumbnailFile</c>
	/// </summary>
	/// <param name="inFile">Eingabedatei</param>
	/// <param name="thumbnailFile">Ausgabedatei, in die das Thumbnail geschrieben wird</param>
	/// <param name="thumbX">Breite des Thumbnails in Pixeln</param>
	/// <param name="thumbY">Höhe des Thumbnails in Pixeln</param>
	/// <param name="thumbQ">Qualität des Thumbnails</param>
	/// <returns>0 wenn die Thumbnailgenerierung erfolgreich war, anderenfalls Fehlercode</returns>
	[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
	public int CreateThumbnail(System.IO.FileInfo inFile, System.IO.FileInfo thumbnailFile, int thumbX, int thumbY, int thumbQ)
	{
			// thumbnailFile must not be null, because its FullName is read for the log before
			// anything else runs.
			doLogForce(
				nameClass,
				"DocumentConverterWorker.CreateThumbnail",
				"Start mit " + inFile.FullName + " - " + thumbnailFile.FullName);
			QuellFormat qfResult = GetFileFormat(inFile.FullName);
			doLogForce(
				nameClass,
				"DocumentConverterWorker.CreateThumbnail",
				"FileFormat ist " + qfResult.ToString());
		            // Only the thumbnail is produced; no conversion output is written.
		            return doThumbnail(inFile, thumbnailFile, qfResult, thumbX, thumbY, thumbQ);	
	}
#endregion
    /// <summary>
    /// Konvertiert die Datei <paramref name="inFile"/> ohne Thumbnail und gibt das Ergebnis der Konvertierung zurück.
    /// </summary>
    /// <param name="inFile">Quelldatei</param>
    /// <param name="quellFormat">Dateiformat Quelldatei</param>
    /// <returns></returns>
	private int doConvertFile(
			System.IO.FileInfo inFile,
			System.IO.FileInfo outFile,
			TargetFormat targetFormat,
			ref string sConvertInfo, 
			ref int iPageCount,
			int iMaxPageToAbort, 
			int timeout, 
			uint iDPI, 
			QuellFormat quellFormat)
    {
		// Passes no thumbnail file, which makes the full variant preset thumbRes to 0. That value
		// is dropped and only the conversion code is returned.
		int convRes, thumbRes;
		doConvertFile(inFile, outFile, targetFormat, ref sConvertInfo, ref iPageCount, iMaxPageToAbort, timeout, iDPI, quellFormat, null, 0, 0, 0, out convRes, out thumbRes);
		return convRes;
    }

    private int doThumbnail(System.IO.FileInfo inFile, System.IO.FileInfo thumbnailFile, QuellFormat quellFormat, int thumbX, int thumbY, int thumbQ)
    {
			// PDF thumbnails are rendered through PDFNet, and the using block disposes the
			// document on every return path.
			if (quellFormat == QuellFormat.Pdf)
			{
				int rc;
				using(pdftron.PDF.PDFDoc doc = openPdfTron(inFile.FullName, out rc))
				{
					// A null document returns the code from openPdfTron, or -1 when that code is
					// 0, so a failed open is never reported as 0.
					if (doc == null)
					{
						if (rc != 0) 
							return rc;
						else
							return -1;
					}
					return getThumbnailViaPdfTron(doc, thumbnailFile.FullName, thumbX, thumbY, thumbQ);
				}
			}
			else if (quellFormat == QuellFormat.Jpg ||
						quellFormat == QuellFormat.Gif ||
						quellFormat == QuellFormat.Bmp ||
						quellFormat == QuellFormat.Tif ||
						quellFormat == QuellFormat.Png)
			{
				// Raster sources go to createThumbnailForImg together with their detected format.
				return createThumbnailForImg(inFile.FullName, quellFormat, thumbnailFile.FullName, thumbX, thumbY, thumbQ);
			}
			else 
				return (int)ConvertErrorCodes.Error_ThumbnailFormatNotSupported; //ImageFormat not recognized
    }

		/// <summary>
		/// Konvertiert die Datei <paramref name="inFile"/> mit der Konvertierungsdauer <paramref name="timeout"/> mit der DPI <paramref name="iDPI"/> als Datei <paramref name="outFile"/> und gibt die Rückgabewerte zurück:<br/>
		/// <code>convRes, thumbRes</code> sowie<br/>
		/// <code>sConvertInfo, iPageCount</code>
		/// </summary>
		private void doConvertFile(
			System.IO.FileInfo inFile,
			System.IO.FileInfo outFile,
			TargetFormat targetFormat,
			ref string sConvertInfo, 
			ref int iPageCount,
			int iMaxPageToAbort, 
			int timeout, 
			uint iDPI, 
			QuellFormat quellFormat,
			System.IO.FileInfo thumbnailFile,
			int thumbX,
			int thumbY,
			int thumbQ,
			out int convRes,
			out int thumbRes)
		{
			// thumbRes is preset before dispatch: 0 when no thumbnail was requested, 201
			// otherwise. Only converters that take out thumbRes overwrite it: Doc/Txt to PDF/XPS,
			// Oft, Pdf to XPS, Gif and Bmp, and the Tif route sets it through doThumbnail. A
			// thumbnail requested on any other route therefore stays 201.
			if (thumbnailFile == null)
				thumbRes = 0; // kein Thumbnail gefordert = Okay
			else
				thumbRes = (int)ConvertErrorCodes.Error_ThumbnailFormatNotSupported; // Wert, wenn kein Thumbnail angelegt wird

			doLogForce(
				nameClass,
				"DocumentConverterWorker.doConvertFile",
				"Start, Version: " + sVersion);
			int iRc = 0;
			// iPageCount is reset, so a converter that stops early leaves 0 rather than the
			// caller's value.
			iPageCount = 0;
			DateTime deadline;
			// started is the wall-clock start time; it is used only for the duration statistic at
			// the end.
			DateTime started = new DateTime(DateTime.Now.Ticks);
            
			// An unrecognized source sets convRes to 2 and returns at once; thumbRes keeps its
			// preset.
			if (quellFormat.Equals(QuellFormat.NotSpecified)) { convRes = (int)ConvertErrorCodes.FormatNotRecognized; return;}
			// The converters receive the deadline as this
			// absolute time. A timeout of 30000 puts it 30 seconds after this line runs.
			deadline = System.DateTime.Now.AddMilliseconds(timeout);
			DateTime finished;
			switch (quellFormat)
			{
				case QuellFormat.Doc :
				case QuellFormat.Txt :
					// A Tif target uses the TIF converter. Every other target uses the PDF/XPS
					// converter, which also handles the optional thumbnail.
					if (targetFormat == TargetFormat.Tif)
						iRc = ConvertDoc2TIF(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline, quellFormat);
					else
						iRc = ConvertDoc2PDF_XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline, quellFormat, thumbnailFile != null ? thumbnailFile.FullName : null, thumbX, thumbY, thumbQ, out thumbRes);
					break;
				case QuellFormat.Xls :
				case QuellFormat.Csv :
					if (targetFormat == TargetFormat.Tif)
						iRc = ConvertXls2TIF(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline, quellFormat);
					else
						iRc = ConvertXLS2PDF_XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline, quellFormat);
					break;
				case QuellFormat.Ppt :
					if (targetFormat == TargetFormat.Tif)
						iRc = ConvertPPT2TIF(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					else
						iRc = ConvertPPT2PDF_XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					break;
				case QuellFormat.Msg :
				case QuellFormat.Eml :
					// Mail to Tif is handled first and leaves the switch directly.
					if (targetFormat == TargetFormat.Tif)
					{
						iRc = ConvertMSG2TIF(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
						break;
					}
					// Plain Pdf and Xps targets are promoted to their attachment variants, so a
					// mail converted to Pdf or Xps always includes its attachments. Only
					// PdfOhneAttach and other targets reach ConvertMSG2PDF_XPS.
					if (targetFormat == TargetFormat.Pdf)
						targetFormat = TargetFormat.PdfMitAttach;
					if (targetFormat == TargetFormat.Xps)
						targetFormat = TargetFormat.XpsMitAttach;
					if(
						targetFormat == TargetFormat.PdfMitAttach ||
						targetFormat == TargetFormat.XpsMitAttach
					)
					{
						// The mail path passes its inputs and the deadline in an
						// EMailVolltextDaten record and reads the total page count back from it
						// afterwards.
						EMailVolltextDaten emailData = new EMailVolltextDaten();
						emailData.sEmlFile=inFile.FullName;
						emailData.sPDF_XPS_OutFileName=outFile.FullName;
						emailData.targetFormat=targetFormat;
						emailData.iMaxPageToAbort=iMaxPageToAbort;
						emailData.iTimeOver=deadline;
						iRc = ConvertEMailAndAttach2PDF(ref emailData);
						iPageCount=emailData.iTotalPages;
						break;
					}
					else
						iRc = ConvertMSG2PDF_XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					break;
				case QuellFormat.Xml :  // xml -> html
					iRc = ConvertXML2HTML_PDF_XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					break;
				case QuellFormat.Html :  
					iRc = ConvertHTML2PDF_XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					break;
				case QuellFormat.Oft:
					// Oft sources always use the Doc PDF/XPS converter, even when the target is
					// Tif.
					iRc = ConvertDoc2PDF_XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline, quellFormat, thumbnailFile != null ? thumbnailFile.FullName : null, thumbX, thumbY, thumbQ, out thumbRes);
					break;
				case QuellFormat.Pdf :
					// Pdf sources choose by target: Tif uses ConvertPDF2TIF, TifGdPicture uses
					// ConvertPDF2TIF_ex, and Png is rendered at iDPI. Any other target goes to the
					// XPS converter, which also receives iDPI and the thumbnail settings.
					if (targetFormat == TargetFormat.Tif)
						iRc = ConvertPDF2TIF(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					else if (targetFormat == TargetFormat.TifGdPicture)
						iRc = ConvertPDF2TIF_ex(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					else if (targetFormat == TargetFormat.Png)
						iRc = ConvertPdf2PNG(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iDPI);
					else
						iRc = ConvertPDF2XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline, iDPI, thumbnailFile != null ? thumbnailFile.FullName : null, thumbX, thumbY, thumbQ, out thumbRes);
					break;
				case QuellFormat.PptX :
					if (targetFormat == TargetFormat.Tif)
						iRc = ConvertPPTX2TIF(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					else
						iRc = ConvertPPTX2PDF_XPS(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					break;
				case QuellFormat.Gif :
					// Gif and Bmp go through the combined image routine, which returns both the
					// conversion and thumbnail codes through out parameters.
					convertAndCreateThumbnailForImg(inFile.FullName, outFile.FullName, sConvertInfo, quellFormat, targetFormat, thumbnailFile != null ? thumbnailFile.FullName : null, thumbX, thumbY, thumbQ, ref iPageCount, out thumbRes, out iRc);
					break;
				case QuellFormat.Bmp :
					convertAndCreateThumbnailForImg(inFile.FullName, outFile.FullName, sConvertInfo, quellFormat, targetFormat, thumbnailFile != null ? thumbnailFile.FullName : null, thumbX, thumbY, thumbQ, ref iPageCount, out thumbRes, out iRc);
					break;
				case QuellFormat.Tif :
					// Tif sources always go to ConvertTif2JPG, with targetFormat passed along.
					iRc = ConvertTif2JPG(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount);
					if (thumbnailFile != null)
						thumbRes = doThumbnail(inFile, thumbnailFile, quellFormat, thumbX, thumbY, thumbQ);
					break;
				case QuellFormat.Xps :
					iRc = ConvertXps2PDF(inFile.FullName, outFile.FullName, targetFormat, sConvertInfo, ref iPageCount, iMaxPageToAbort, deadline);
					break;
				case QuellFormat.Jpg :
					// Jpg sources ignore targetFormat and always go to ConvertJpg2PDF.
					iRc = ConvertJpg2PDF(inFile.FullName, outFile.FullName);
					break;
				case QuellFormat.Png :
					// Png goes to Pdf, its only target in CanConvert, the way Jpg does.
					if (targetFormat == TargetFormat.Pdf)
						iRc = ConvertJpg2PDF(inFile.FullName, outFile.FullName);
					else
						iRc = (int)ConvertErrorCodes.ErrorTargetFormat;
					break;
			}
			
			finished = new DateTime(DateTime.Now.Ticks);
			try
			{
			// Elapsed time is measured from started, not from the deadline, and is
			// logged with the page count.
			TimeSpan ts = new TimeSpan(finished.Ticks - started.Ticks);
			doLogForce(
				nameClass,
				"DocumentConverterWorker.doConvertFile",
				"Statistik Ende (ms): " + ((int)ts.TotalMilliseconds).ToString() + ", für Seiten: " + iPageCount.ToString());
			}
			catch (Exception e)
			{
			}
			doLogForce(
				nameClass,
				"DocumentConverterWorker.doConvertFile",
				"Ende mit " + iRc.ToString() + ", Seiten: " + iPageCount.ToString() + ", File: " + inFile.FullName);
			// convRes is the code of whichever converter ran.
			convRes = iRc;
		}
		
		private int ConvertJpg2PDF(string strInFile, string strOutFile)
		{
			byte[] buffer = null;    
 			// The GdPicture license is set before the image is read and converted.
 			setGdPictureLicense();
			// If the read fails, the buffer is null rather than an exception being thrown.
			buffer = ReadFile2ByteArray(strInFile);
			System.IO.MemoryStream objStream;
			string strMimeType;
			// Converts into a memory stream, writes that stream to strOutFile, and returns the
			// conversion code.
			int iRc = ConvertImage2PDFStream(buffer, QuellFormat.Jpg, out objStream, strOutFile, out strMimeType);
			WriteStream2File(objStream, strOutFile);
			return iRc;
		}

		private byte[] ReadFile2ByteArray(string strInFile)
		{
			byte[] buffer = null;
			try
			{
				// Any exception from reading is caught and null is returned, so callers must
				// handle a null buffer.
				buffer = System.IO.File.ReadAllBytes(strInFile);
			}
			catch (Exception e)
			{
				// do nothing
			}
			return buffer;
		}


		/// <summary>
		/// Konvertiert eine E-Mail mit ihren Anhängen.
		/// </summary>
		/// <seealso cref="ConvertEMailAndAttach2PDF(ref EMailVolltextDaten)"/>
		/// <param name="inParm">Ein- und Ausgabedaten der Konvertierung</param>
		/// <param name="iSkip">wird nicht verwendet</param>
		/// <returns></returns>
		public int ConvertEMailAndAttach2PDF(ref EMailVolltextDaten inParm, int iSkip)
		{
			return ConvertEMailAndAttach2PDF(ref inParm);
		}


		/// <summary>
		/// Konvertiert eine E-Mail mit ihren Anhängen.
		/// </summary>
		/// <seealso cref="ConvertEMailAndAttach2PDF(ref EMailVolltextDaten, int)"/>
		/// <param name="inParm">Ein- und Ausgabedaten der Konvertierung</param>
		/// <returns></returns>
		public int ConvertEMailAndAttach2PDF(ref EMailVolltextDaten inParm)
		{
			int iRc;
			// currentLine counts completed steps for the exception log. 0 means the failure came
			// during Aspose licensing, 1 during GdPicture licensing, 2 during mail extraction and
			// 3 during PDF generation.
			int currentLine=0;
			try
			{
				doLogForce(
					nameClass,
					"DocumentConverterWorker.ConvertEMailAndAttach2PDF",
					"Start mit " + inParm.sEmlFile + " - " + inParm.targetFormat.ToString());

				// Licenses are set first, and any nonzero code returns before the mail is read.
				iRc=setAsposeLicense_ex(true,true,true,true,true,false);
				if (iRc!=0)
				{
					doLogForce(
						nameClass,
						"DocumentConverterWorker.ConvertEMailAndAttach2PDF",
						"ERROR bei Aspose-Lizenzsetzen Rc: " + iRc.ToString());
					return iRc;
				}
				currentLine++;

				iRc= setGdPictureLicense();
				if (iRc!=0)
				{
					doLogForce(
						nameClass,
						"DocumentConverterWorker.ConvertEMailAndAttach2PDF",
						"ERROR bei GdPicture-Lizenzsetzen Rc: " + iRc.ToString());
					return iRc;
				}
				currentLine++;

				// Extraction fills the shared ref record with text and attachments, and PDF
				// generation runs only if extraction returned 0.
				iRc = getEMailVolltextAndAttaches(ref inParm);
				currentLine++;

				if (iRc == 0) {
					iRc = generatePDFFromMailWithAttaches(ref inParm);
					// Codes above 1 from generation are logged as errors; 0 and 1 are returned
					// without an error entry.
					if (iRc > 1) {
						doLogForce(nameClass, "DocumentConverterWorker.ConvertEMailAndAttach2PDF", "ERROR bei ConvertEMailAndAttach2PDF Rc: " + iRc.ToString());
					}
				}
				else {
					doLogForce(nameClass, "DocumentConverterWorker.ConvertEMailAndAttach2PDF", "ERROR bei ConvertEMailAndAttach2PDF Rc: " + iRc.ToString());
				}
				return iRc;
			}
			catch(Exception e)
			{
				// On an exception the message is stored in sResponseInfo for the caller, both file
				// names and the step count are logged, and 60 is returned.
				inParm.sResponseInfo=e.Message;
				doLogForce(
					nameClass,
					"DocumentConverterWorker.ConvertEMailAndAttach2PDF",
					"EXCEPTION: " + e.Message + " - " + inParm.sPDF_XPS_OutFileName + " - " + currentLine.ToString());
				doLogForce(
					nameClass,
					"DocumentConverterWorker.ConvertEMailAndAttach2PDF",
					"EXCEPTION: Parms: " + inParm.sEmlFile + " - " + inParm.targetFormat.ToString());
				return (int)ConvertErrorCodes.Error_ConvertEMailAndAttach2PDF;
			}
		}

	} // Klasse DocumentConverterWorker
} // Worker
} // Converter
