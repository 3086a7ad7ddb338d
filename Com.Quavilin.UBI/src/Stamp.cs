/*
 * Wraps one native stamp object, reached through the handle hObj inherited from UBIObject, and
 * exposes its watermark settings as .NET methods. Every public method follows the same path: it
 * calls the matching saubi32.dll export, turns any managed exception from that call into
 * UBIRTException, and turns any non-OK UBIReturnCode into UBIRCException, whose description comes
 * from ErrText on the same object. String getters share a two-pass buffer scheme sized by
 * UBIObject.defaultBufferSize. Flags cross the boundary as the integers 1 or 0. Dispose releases
 * the native object once, and the finalizer calls Dispose for stamps that were never disposed.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI
{
  /// <summary>
  /// This class represents a Stamp.
  /// Here you can specify which watermark has to be added at the opening of a PDF document with <see cref="Com.Quavilin.UBI.Stamp.SetImage(String)"/>
  /// or which text has to be added with <see cref="Com.Quavilin.UBI.Stamp.SetText(String)"/> <br/>
  /// Stamps require a higher license level (key) !
  /// </summary>
  public class Stamp: UBIObject
  {
    /// <summary>
    /// All entry points are bound by their exact exported names (ExactSpelling, so the runtime
    /// looks for no A or W suffix) with the Cdecl convention, so the caller clears the stack. Each
    /// takes the native handle first and reports success or failure only through its UBIReturnCode
    /// result; values come back through out parameters or caller-supplied buffers.
    /// </summary>
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_releaseObject", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_releaseObject(IntPtr hObj);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_setLogMode", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_setLogMode(IntPtr hObj, int logMode);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_ErrNo", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_ErrNo(IntPtr hObj);
    /// <summary>
    /// The string exports share one shape: a StringBuilder the native side fills as an ANSI string,
    /// its capacity in maxLng, and in effLng the length the full value needs. The managed getters
    /// below depend on effLng to decide whether to call a second time with a larger buffer.
    /// </summary>
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_ErrText", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_ErrText(IntPtr hObj, [Out] StringBuilder errText, int maxLng, out int effLng);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getCopy", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getCopy(IntPtr hObj, out int canCopy);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_setCopy", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_setCopy(IntPtr hObj, int canCopy);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getImage", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getImage(IntPtr hObj, [Out] StringBuilder ImageFile, int maxLng, out int effLng);
    /// <summary>
    /// The MarshalAs(LPTStr) attribute overrides CharSet.Ansi for this one parameter. On Windows
    /// NT-based systems under .NET Framework, the path is therefore passed as a wide string, while
    /// the setImage export below receives an ANSI string.
    /// </summary>
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_storeImage", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_storeImage(IntPtr hObj, [MarshalAs(UnmanagedType.LPTStr)]String fileNameU);
    /// <summary>
    /// The path is marshaled as an ANSI string because of CharSet.Ansi, so characters outside the
    /// current code page are converted by the marshaler before the native side sees them.
    /// </summary>
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_setImage", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_setImage(IntPtr hObj, string ImageFile);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getKeepAspect", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getKeepAspect(IntPtr hObj, out int keepAspect);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_setKeepAspect", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_setKeepAspect(IntPtr hObj, int keepAspect);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getScale", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getScale(IntPtr hObj, out int scale);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_setScale", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_setScale(IntPtr hObj, int scale);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getSigned", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getSigned(IntPtr hObj, out int signed);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getText", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getText(IntPtr hObj, [Out] StringBuilder text, int maxLng, out int effLng);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getTextColor", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getTextColor(IntPtr hObj, out int color);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getTextFont", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getTextFont(IntPtr hObj, [Out] StringBuilder name, int maxLng, out int effLng);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getTextSize", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getTextSize(IntPtr hObj, out int size);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getTextBold", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getTextBold(IntPtr hObj, out int bold);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getTextItalic", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getTextItalic(IntPtr hObj, out int italic);
    [DllImport("saubi32.dll", EntryPoint="UBIStamp_getTextUnderline", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBIStamp_getTextUnderline(IntPtr hObj, out int underline);

    /// <summary>
    /// The constructor is internal, so only code in this assembly can wrap a native handle as a
    /// Stamp. The handle is handed unchanged to UBIObject.
    /// </summary>
    internal Stamp(IntPtr handle) : base(handle) {}
    /// <summary>
    /// The destructor of this class
    /// </summary>
    ~Stamp() 
    {
      // Runs when the garbage collector finalizes a stamp. Because Dispose checks isDisposed
      // first, a stamp that was already disposed explicitly is not released a second time here.
      Dispose();
    }

    /// <summary>
    /// You can enable/disable logging with severity LOG_DIAGNOSTIC with that function.<br/>
    /// This log mode is only used for this <see cref="Com.Quavilin.UBI.Stamp"/> object but not for other objects like <see cref="Com.Quavilin.UBI.PDFDocument"/>.<br/>
    /// All severities the log mode is automatically used the <see cref="Com.Quavilin.UBI.Stamp"/> object.
    /// You can set the nominal severity with <see cref="Com.Quavilin.UBI.UBIEnvironment.SetLogMode"/>.
    /// </summary>
    /// <remarks>
    /// The severity LOG_DIAGNOSTIC is typically produced by SaSso and PrineVex library.<br/>
    /// This logmode is not at all thread safe. It's useful for running an application 
    /// in console mode but it's not suitable for Windows GUI applications.<br/><br/>
    /// Use logMode LOG_NONE to disable all logging and LOG_RETURN to activate a buffer.<br/>
    /// A startup option or the use of InstallErrFunc(ErrFuncType* errFunc)](/dotnet/2.4#installerrfunc)<br/>
    /// is more appropriate and thread-safe.<br/>
    /// LOG_TEMPFILE will write the whole diagnostic into a notepad shortly before <see cref="Com.Quavilin.UBI.UBIEnvironment.ExitUBI"/> is called 
    /// and then the notepad will be opened.
    /// </remarks>
    /// <param name="logMode">Use logMode LOG_NONE to disable all logging and LOG_RETURN to activate a buffer 
    /// and LOG_TEMPFILE for logging all activity<br/>
    /// LOG_NONE = 0 (no log, no verbose),<br/>
    /// LOG_CRITICAL = 2 (log only critical level 2),<br/>
    /// LOG_ARGUMENT = 22 (mainly for debugging),<br/>
    /// LOG_DIAGNOSTIC = 33 (mainly for debugging),<br/>
    /// LOG_RETURN = 44 (activate an internal buffer),<br/>
    /// LOG_TEMPFILE = 55 (activate tempfile for logging all activity)</param>
    /// <exception cref="Com.Quavilin.UBI.UBIException">This exception will be thrown if an error occurred
    /// while the execution.<br/>
    /// You can get the error code with <see cref="Com.Quavilin.UBI.UBIException.getCode()"/>.<br/>
    /// The description will be filled with the result of the function 'SetLogMode', if it's available.<br/>
    /// If the internal ErrorBuffer is not empty <see cref="Com.Quavilin.UBI.UBIException.getDescription()"/> will look like:<br/>
    /// 'Error! File not found. +++ DescriptionOfFunction $Id: ...($StartDateTime$ + $StartProcessTime$ + $UBIlicense$) SUCCESSFUL C#'<br/>
    /// the '+++' is a separator of a multi value event log<br/>
    /// the '$' is the elementary separator field<br/>
    /// See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public void SetLogMode(int logMode) 
    {
      // The code starts as ERR_OK, so the check below passes only if the native call actually
      // reports success.
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The value of logMode is passed through as given. The managed side checks no range; an
        // unknown mode is judged only by the native return code.
        rc = UBIStamp_setLogMode(this.hObj, logMode);
      } catch (Exception e) 
      {
        // Exceptions raised by the interop layer itself, such as a missing saubi32.dll or entry
        // point, are rethrown as UBIRTException carrying the full exception text, including its
        // stack trace.
        throw new UBIRTException(e.ToString());
      }
      // The error text is read right after the failing call, so the last error stored in this
      // object still belongs to that call when it is copied into the exception.
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
    }

    /// <remarks>
    /// The debugger will break on all public API functions below if a UBIException will be
    /// created.<br/>
    /// After the jump on the API function you can simply step over the call of ErrText or Dispose 
    /// and the exception.Description 
    /// (ErrorBuffer) is available.
    /// </remarks>
    /// <see href="#errno">ErrNo</see>
    /// <see cref="Com.Quavilin.UBI.Stamp.ErrText">ErrText</see>
    public UBIReturnCode ErrNo() 
    {
      // The native call is not wrapped in try/catch, so any interop exception reaches the caller
      // unchanged. The code is returned as a value rather than thrown, even when it is not ERR_OK.
      return UBIStamp_ErrNo(this.hObj);
    }

    /// <summary>
    /// You can get the error text. The last error text is stored within that object.
    /// </summary>
    /// <returns>the error text</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public string ErrText() 
    {
      // The first attempt uses the shared default capacity. Most texts fit, so one native call is
      // usually enough.
      int maxLng = defaultBufferSize;
      StringBuilder buffer = new StringBuilder(maxLng);
      int effLng = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The native side writes at most maxLng characters into the buffer and reports in effLng
        // the length the whole text needs.
        rc = UBIStamp_ErrText(this.hObj, buffer, maxLng, out effLng);
        // A second call is made only when both conditions hold: the reported length exceeds the
        // buffer and the call did not succeed. For example, with a default size of 256 and a
        // reported effLng of 300, the buffer is rebuilt with capacity 300 and the call repeated
        // once. When rc is ERR_OK, no retry happens, whatever effLng says.
        if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) 
        {
          maxLng = effLng;
          buffer = new StringBuilder(maxLng);
          rc = UBIStamp_ErrText(this.hObj, buffer, maxLng, out effLng);
        }
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      // This check sees the result of the second call when one was made, otherwise the result of
      // the first.
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, String.Empty);
      // The marshaler has copied the native characters back into the StringBuilder. ToString gives
      // the text up to its terminator.
      return buffer.ToString();
    }

    /// <summary>
    /// You can get if the PDF document will be printable. (if no layer 3 license is awailable PDFs will not be printable without any Stamps)
    /// The default value is true - the PDF document is printable.
	  /// </summary>
    /// <returns>true - yes, the PDF document can be printed<br/>
    /// false - no, the PDF document may not be printed</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public bool GetCopy() 
    {
      // The value is overwritten by the out parameter. The zero only matters to the compiler's
      // definite-assignment rule.
      int canCopy = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        rc = UBIStamp_getCopy(this.hObj, out canCopy);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // Only the exact value 1 counts as true. If the native side reported 2 or -1, this method
      // would return false.
      return (canCopy == 1);
    }

    /// <summary>
    /// You can set if the PDF document will be printable.
    /// The default value is true - the PDF document is printable.
	  /// </summary> 
    /// <param name="canCopy">true - yes, the PDF document can be printed<br/>
    /// false - no, the PDF document may not be printed</param>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public void SetCopy(Boolean canCopy) 
    {
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The managed bool is mapped to exactly 1 or 0, the same values GetCopy compares against.
        rc = UBIStamp_setCopy(this.hObj, canCopy ? 1 : 0);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
    }

    /// <summary>
    /// You can get the name of the image file that is added as watermark.
    /// It requires a higher license level (key) !
    /// </summary>
    /// <returns>name of the image file</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public string GetImage() 
    {
      // Follows the same two-pass buffer scheme as ErrText: a default-size buffer first, and one
      // more call with capacity effLng if the native side reports a longer name together with a
      // non-OK code.
      int maxLng = defaultBufferSize;
      StringBuilder buffer = new StringBuilder(maxLng);
      int effLng = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        rc = UBIStamp_getImage(this.hObj, buffer, maxLng, out effLng);
        if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) 
        {
          maxLng = effLng;
          buffer = new StringBuilder(maxLng);
          // The retry reuses the updated maxLng. effLng is overwritten again, but nothing after
          // this point reads it.
          rc = UBIStamp_getImage(this.hObj, buffer, maxLng, out effLng);
        }
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // Returns the image file name exactly as the native object holds it. The managed side does
      // no path normalisation.
      return buffer.ToString();
    }

    /// <summary>
    /// Saves the stamp with an image in .png or .jpg or .jpeg file-format.
    /// This file you can load with <see cref="Com.Quavilin.UBI.Stamp.SetImage">SetImage</see>.
    /// </summary>
    /// <param name="fileNameU">the full name (and path) of the file that will be created</param>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public void StoreImage(String fileNameU) 
    {
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The file name is passed unchanged. The native side decides whether the extension and
        // target location are accepted, and any refusal comes back as a non-OK code.
        rc = UBIStamp_storeImage(this.hObj, fileNameU);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
    }

    /// <summary>
    /// You can set the image that will be used as watermark.
    /// It requires a higher license level (key) !
    /// </summary>
    /// <param name="ImageFile">Name of the image file (only .jpg or .gif or .png)</param>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public void SetImage(String ImageFile) 
    {
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The image is not checked on the managed side. A bad extension or missing file can
        // surface only as a native return code, which becomes a UBIRCException.
        rc = UBIStamp_setImage(this.hObj, ImageFile);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
    }

    /// <summary>
    /// You can get if the image needs to keep original aspect ratio.
    /// </summary>
    /// <returns>true - keep the aspect<br/>
    /// false - do not keep the aspect</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public bool GetKeepAspect() 
    {
      int keepAspect = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The native flag arrives as an integer through the out parameter and is compared with 1
        // below.
        rc = UBIStamp_getKeepAspect(this.hObj, out keepAspect);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // As with the copy flag, only 1 maps to true; any other value means the aspect is not kept.
      return (keepAspect == 1);
    }

    /// <summary>
    /// You can set if the image needs to keep original aspect ratio.
    /// </summary>
    /// <param name="keepAspect">true - keep the aspect<br/>
    /// false - do not keep the aspect</param>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public void SetKeepAspect(Boolean keepAspect) 
    {
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // true becomes 1 and false becomes 0 before the call, matching the comparison in
        // GetKeepAspect.
        rc = UBIStamp_setKeepAspect(this.hObj, keepAspect ? 1 : 0);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
    }

    /// <summary>
    /// You can get if the image needs to be scaled exactly the same as the PDF.
    /// </summary>
    /// <returns>true - scale<br/>
    /// false - do not scale</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public bool GetScale() 
    {
      int scale = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Reads the scaling flag from the native object.
        rc = UBIStamp_getScale(this.hObj, out scale);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // The value 1 means scale; 0 or any other integer returns false.
      return (scale == 1);
    }

    /// <summary>
    /// You can set if the image needs to be scaled exactly the same as the PDF.
    /// </summary>
    /// <param name="scale">true - scale<br/>
    /// false - do not scale</param>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public void SetScale(Boolean scale) 
    {
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The bool is sent as 1 or 0, so a value read back with GetScale matches the value set.
        rc = UBIStamp_setScale(this.hObj, scale ? 1 : 0);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
    }

    /// <summary>
    /// You can get if the stamp is signed.
    /// </summary>
    /// <returns> true - yes, the stamp is signed<br/>
    /// false - no, the stamp is not signed</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public bool GetSigned() 
    {
      int signed = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Only reads the signed state. The native side alone determines it.
        rc = UBIStamp_getSigned(this.hObj, out signed);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // Returns true only for the exact value 1.
      return (signed == 1);
    }

    /// <summary>
    /// You can get the String of the text that appears over the document.
    /// </summary>
    /// <returns>the String of the text that appears over the document</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public String GetText() 
    {
      int maxLng = defaultBufferSize;
      StringBuilder buffer = new StringBuilder(maxLng);
      int effLng = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Uses the same two-pass buffer scheme as ErrText; a long stamp text costs a second native
        // call only when the first one fails and reports a larger length.
        rc = UBIStamp_getText(this.hObj, buffer, maxLng, out effLng);
        // A text that exactly fills the buffer has effLng equal to maxLng and does not trigger the
        // retry.
        if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) 
        {
          maxLng = effLng;
          buffer = new StringBuilder(maxLng);
          rc = UBIStamp_getText(this.hObj, buffer, maxLng, out effLng);
        }
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // The text is returned as marshaled from ANSI. Characters the native side stored outside the
      // current code page are not recovered here.
      return buffer.ToString();
    }

    /// <summary>
    /// You can get the text color of the String that appears over the document.
    /// </summary>
    /// <returns>the text color (Java hexadecimal color representations between 0x000000 and 0xffffff RGB color, unsigned) of the String that appears over the document</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public int GetTextColor() 
    {
      int color = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The color comes back as a plain integer with no managed conversion.
        rc = UBIStamp_getTextColor(this.hObj, out color);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // The integer is returned unchanged, so red encoded as 0xff0000 reaches the caller as
      // 16711680. Callers must extract the channels themselves, for example (color >> 16) & 0xff
      // for red.
      return color;
    }

    /// <summary>
    /// You can get the font of the text that appears over the document. Currently fonts can bet
    /// only given physically.
	  /// </summary>
    /// <returns>the font of the text used for the text over a document</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public String GetTextFont() 
    {
      int maxLng = defaultBufferSize;
      StringBuilder buffer = new StringBuilder(maxLng);
      int effLng = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Reads the font name with the same default-size-then-retry scheme used by the other
        // string getters.
        rc = UBIStamp_getTextFont(this.hObj, buffer, maxLng, out effLng);
        if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) 
        {
          maxLng = effLng;
          buffer = new StringBuilder(maxLng);
          // The second call uses the length the first call reported, so the buffer holds the full
          // font name when the native side accepts that size.
          rc = UBIStamp_getTextFont(this.hObj, buffer, maxLng, out effLng);
        }
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      return buffer.ToString();
    }

    /// <summary>
    /// You can get the size of the text String that appears over the document in pixel.
    /// </summary>
    /// <returns>the size of the text in pixel</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public int GetTextSize() 
    {
      int size = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Reads the text size as a raw integer.
        rc = UBIStamp_getTextSize(this.hObj, out size);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // The size is passed through without range checks, so zero or negative values reach the
      // caller as the native side gave them.
      return size;
    }

    /// <summary>
    /// You can get if the text String of the text that appears over the document will be displayed
    /// bold.
    /// </summary>
    /// <returns>true - yes, the text will be displayed bold<br/>
    /// false - no, the text will be displayed normal</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public bool GetTextBold() 
    {
      int bold = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Reads the bold flag as an integer.
        rc = UBIStamp_getTextBold(this.hObj, out bold);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // Exactly 1 means bold; every other value is reported as normal weight.
      return (bold == 1);
    }

    /// <summary>
    /// You can get if the text String of the text that appears over the document will be displayed
    /// italic.
    /// </summary>
    /// <returns>true - yes, the text will be displayed italic<br/>
    /// false - no, the text will be displayed normal</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public bool GetTextItalic() 
    {
      int italic = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Reads the italic flag as an integer.
        rc = UBIStamp_getTextItalic(this.hObj, out italic);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // Exactly 1 means italic; every other value is reported as upright.
      return (italic == 1);
    }

    /// <summary>
    /// You can get if the text String of the text that appears over the document will be displayed
    /// underlined.
    /// </summary>
    /// <returns>true - yes, the text will be displayed underlined<br/>
    /// false - no, the text will be displayed normal</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public bool GetTextUnderline() 
    {
      int underline = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Reads the underline flag as an integer.
        rc = UBIStamp_getTextUnderline(this.hObj, out underline);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // Exactly 1 means underlined; every other value is reported as not underlined.
      return (underline == 1);
    }

    /// <summary>
    /// Dispose just sets an internal disposed marker, so the destructor is not tried to   <br/>
    /// release (free) that object.<br/>
    /// You can call it multiple times. It does not generate a result.<br/>
    /// </summary>
    public override void Dispose()
    {
      // The isDisposed guard, which comes from UBIObject, makes repeated calls harmless. Only the
      // first call, whether explicit or from the finalizer, reaches the native release.
      if(!isDisposed)
      {
        try
        {
          // The return code of the release is not read. Any exception from the call is caught and
          // dropped, so Dispose never throws, even during finalization.
          UBIStamp_releaseObject(this.hObj);
        } 
        catch(Exception) 
        {
        }
        // The flag is set even if the release threw or failed, so the native release is attempted
        // at most once per object.
        isDisposed=true;
      }
    }
  }
}
