/*
 * Wraps a native system-file object, reached through the handle hObj inherited from UBIObject, and
 * offers per-object logging, error codes, error text and the file's name. Each method calls the
 * matching saubi32.dll export, turns interop exceptions into UBIRTException and non-OK return
 * codes into UBIRCException carrying this object's ErrText. ErrText and GetName use a two-pass
 * buffer sized by UBIObject.defaultBufferSize. The finalizer and Dispose release the native object
 * at most once.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Com.Quavilin.UBI
{
  /// <summary>
  /// Base class for all files inside the library (like <see cref="Com.Quavilin.UBI.PDFDocument">document</see> 
  /// or <see cref="Com.Quavilin.UBI.FormsPackage">FormsPacket</see>).<br/>
  /// You or other applications will not need that object. The code is only active when PrineVex or SaSso is used.
  /// </summary>
  public class SystemFile: UBIObject
  {
    /// <summary>
    /// These imports use the same convention as the other wrappers: exact export names, Cdecl, ANSI
    /// strings and a UBIReturnCode result, with the native handle first.
    /// </summary>
    [DllImport("saubi32.dll", EntryPoint="UBISysfile_releaseObject", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBISysfile_releaseObject(IntPtr hObj);
    [DllImport("saubi32.dll", EntryPoint="UBISysfile_setLogMode", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBISysfile_setLogMode(IntPtr hObj, int logMode);
    [DllImport("saubi32.dll", EntryPoint="UBISysfile_ErrNo", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBISysfile_ErrNo(IntPtr hObj);
    [DllImport("saubi32.dll", EntryPoint="UBISysfile_ErrText", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBISysfile_ErrText(IntPtr hObj, [Out] StringBuilder errText, int maxLng, out int effLng);
    /// <summary>
    /// The native side fills namestr with at most maxLng characters and reports the full length in
    /// effLng, which GetName uses to size a second attempt.
    /// </summary>
    [DllImport("saubi32.dll", EntryPoint="UBISysfile_getName", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    private static extern UBIReturnCode UBISysfile_getName(IntPtr hObj, [Out] StringBuilder namestr, int maxLng, out int effLng);

    /// <summary>
    /// The constructor is internal, so only this assembly creates SystemFile wrappers. It hands the
    /// native handle to UBIObject unchanged.
    /// </summary>
    internal SystemFile(IntPtr handle) : base(handle) {}
    /// <summary>
    /// The destructor of this class
    /// </summary>
    ~SystemFile() 
    {
      // Finalization goes through Dispose, whose isDisposed check prevents a second native release
      // after an explicit Dispose.
      Dispose();
    }

    /// <summary>
    /// You can enable/disable logging with severity LOG_DIAGNOSTIC with that function.<br/>
    /// This log mode is only used for this <see cref="Com.Quavilin.UBI.SystemFile"/> object but not for other objects like <see cref="Com.Quavilin.UBI.PDFDocument"/>.<br/>
    /// All severities the log mode is automatically used the <see cref="Com.Quavilin.UBI.SystemFile"/> object.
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
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // The log mode is forwarded unchecked; only the native return code decides whether the
        // value was acceptable.
        rc = UBISysfile_setLogMode(this.hObj, logMode);
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      // The error text is fetched immediately after the failure, so the message stored in this
      // object describes this call.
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
    /// <see cref="Com.Quavilin.UBI.SystemFile.ErrText">ErrText</see>
    public UBIReturnCode ErrNo() 
    {
      // The code is returned directly, with no try/catch and no exception for non-OK values.
      return UBISysfile_ErrNo(this.hObj);
    }

    /// <summary>
    /// You can get the error text. The last error text is stored within that object.
    /// </summary>
    /// <returns>the error text</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public string ErrText() 
    {
      int maxLng = defaultBufferSize;
      StringBuilder buffer = new StringBuilder(maxLng);
      int effLng = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        rc = UBISysfile_ErrText(this.hObj, buffer, maxLng, out effLng);
        // The retry runs only when the reported length exceeds the buffer and the call returned a
        // non-OK code. For example, with effLng 300 against a 256-character buffer, the text is
        // fetched once more into a 300-character buffer.
        if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) 
        {
          maxLng = effLng;
          buffer = new StringBuilder(maxLng);
          rc = UBISysfile_ErrText(this.hObj, buffer, maxLng, out effLng);
        }
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, buffer.ToString());
      return buffer.ToString();
    }

    /// <summary>
    /// Here you can get the name of the file. This will be the APP-Path
    /// that all following file-names used in UBI are actual filenames.
    /// </summary>
    /// <returns>the name filename of this system file</returns>
    /// <exception cref="Com.Quavilin.UBI.UBIException">See <see cref="Com.Quavilin.UBI.UBIException"/></exception>
    public string GetName() 
    {
      int maxLng = defaultBufferSize;
      StringBuilder buffer = new StringBuilder(maxLng);
      int effLng = 0;
      UBIReturnCode rc = UBIReturnCode.ERR_OK;
      try 
      {
        // Reads the file name with the default-size buffer first.
        rc = UBISysfile_getName(this.hObj, buffer, maxLng, out effLng);
        // Same rule as in ErrText: a larger buffer is tried once, and only when the first call
        // both fails and reports a longer length.
        if (effLng > maxLng && rc != UBIReturnCode.ERR_OK) 
        {
          maxLng = effLng;
          buffer = new StringBuilder(maxLng);
          rc = UBISysfile_getName(this.hObj, buffer, maxLng, out effLng);
        }
      } catch (Exception e) 
      {
        throw new UBIRTException(e.ToString());
      }
      if (rc != UBIReturnCode.ERR_OK)
        throw new UBIRCException(rc, this.ErrText());
      // The name is returned as the native side stored it, converted from ANSI by the marshaler.
      return buffer.ToString();
    }

    /// <summary>
    /// Dispose just sets an internal disposed marker, so the destructor is not tried to   <br/>
    /// release (free) that object.<br/>
    /// You can call it multiple times. It does not generate a result.<br/>
    /// </summary>
    public override void Dispose()
    {
      if(!isDisposed)
      {
          try
          {
            // The release result is ignored, and any exception is swallowed, so Dispose never
            // throws.
            UBISysfile_releaseObject(this.hObj);
          } 
          catch(Exception) 
          {
          }
          // The flag is set whatever the release did, so the finalizer will not try again.
          isDisposed=true;
      }
    }
  }
}
