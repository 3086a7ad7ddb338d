/*
 * Keeps one fixed-size record describing the current office task in a named memory-mapped section,
 * so that other processes in the same logon session can read it. The SharedMemory getter creates
 * or opens the section on first use. The section is sized to exactly one OiProcessInformation, so
 * every read and write targets offset 0. A write stamps a fresh Guid and the writer's own process
 * id, and a reset overwrites the record with the default struct. All access inside this process
 * goes through one lock object. TerminateOiProcessManagement drops the mapping, and the next call
 * opens it again.
 */
using System;
using System.Diagnostics;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Threading;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using static Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Business
{
  #region %CLASSSUMMARY:OiProcessInformation%

  /// <summary>
  /// process-information to be used as OI shared-mem
  /// <para>
  ///   -   the response-handle is for responses from server-OI to the invoking process
  /// </para>
  /// <para>
  /// remarks:
  /// -   is virtual copy of TorderelWebExcelAddIn::OfficeIntegrationModule::TOiProcessInformation
  /// </para>
  /// </summary>
  internal struct OiProcessInformation
  {
    #region Constructors

    /// <summary>
    /// empty-initializer
    /// </summary>
    static OiProcessInformation()
    {
      // Empty is the all-default value, which is the same value ResetCurrentOiProcess writes into
      // the shared record.
      Empty = new OiProcessInformation();

    }   // end constructor

    #endregion

    #region Properties

    /// <summary>
    /// default-empty-instance
    /// </summary>
    internal static readonly OiProcessInformation Empty;

    /// <summary>
    ///   the corresponding qualified office-application (Excel or Word)
    /// </summary>
    internal OiApplication Application { get; set; }

    /// <summary>
    ///   the requested office-task/function
    /// </summary>
    internal OiUseCase UseCase { get; set; }

    /// <summary>
    ///   the identifier for the official office-process 
    /// </summary>
    internal Guid Identifier { get; set; }

    /// <summary>
    ///   the java-spawned sender-process-id (i.e. id of java-proc-builder)
    /// </summary>
    internal int ProcessId { get; set; }

    #endregion

  }   // end struct OiProcessInformation

  #endregion

  #region %CLASSSUMMARY:OiSharedProcessInformation%

  /// <summary>
  /// static class for common process-informtion synchronized between all open TORDEREL-webapp-browserpages
  /// <para>
  ///   -   the download data is ONLY stored into a local/session-shared memory, because all webapp-browserpages
  ///       are under the same logon-session and call the Java-TorderelProcessBuilder under the same logon session
  /// </para>
  /// </summary>
  internal static class OiSharedProcessInformation
  {
    #region Constants

    /// <summary>
    ///   mem-name of shared memory
    ///   -   MUST begin with 'Local\', because sending/receiving process both run under the same user-session-number,
    ///       so Windows OS allocates the same session-namespace by default!
    /// </summary>
    private const string OiSharedMemoryName = @"Local\DMSclassicOiSharedMemory";
    
    #endregion

    #region Fields

    /// <summary>
    ///   lazy-initialized memory-file object
    /// </summary>
    private static MemoryMappedFile _sharedMemory;


    /// <summary>
    ///   object-instance used for lock-guard
    /// </summary>
    private static readonly object LockObject = new object();

    #endregion
    #region Methods

    /// <summary>
    /// gets current OI-process-info from java-send-interface
    /// </summary>
    /// <returns>
    ///   OI-process-info or Empty if nothing was stored
    /// </returns>
    internal static OiProcessInformation GetCurrentOiProcess()
    {
      // A section that has just been created and never written holds zero bytes, so the read then
      // yields a default record equal to Empty rather than failing.
      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusinessModule.GetCurrentOiProcess, null, null, "static"))
      {
        // This lock only serializes threads of this process, for example it stops
        // TerminateOiProcessManagement from disposing the mapping while a view is open; other
        // processes are not held by it.
        lock(LockObject)
        {
          using (var accessor = SharedMemory.CreateViewAccessor())
          {
            // Reads exactly one marshaled OiProcessInformation from offset 0, the only record the
            // section holds.
            accessor.Read<OiProcessInformation>(0, out OiProcessInformation processInfo);

            traceScope.SetScopeReturnValue(string.Format("READ: {0} | {1}", processInfo.Application, processInfo.UseCase));

            return processInfo;
          }
        }
      }
    }   // end method

    /// <summary>
    /// writes current OI-process to shared memory
    /// </summary>
    /// <param name="application">current OI-application</param>
    /// <param name="useCase">current OI-use-case</param>
    internal static void WriteCurrentOiProcess(
      OiApplication application, 
      OiUseCase useCase)
    {
      // Every call builds a new record, so two writes with the same application and use case still
      // differ in Identifier and can be told apart by a reader.
      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusinessModule.WriteCurrentOiProcess,
        $"{application} | {useCase}", null, "static"))
      {
        lock (LockObject)
        {
          using (var accessor = SharedMemory.CreateViewAccessor())
          {
            var info = new OiProcessInformation
            {
              Application = application, UseCase = useCase,
              Identifier = Guid.NewGuid(),
              ProcessId = Process.GetCurrentProcess().Id
            };

            // The whole record is overwritten in one call, replacing whatever another process
            // wrote before.
            accessor.Write(0, ref info);

            traceScope.RecordInformation("write successfull!");
          }
        }
      }
    }   // end method

    /// <summary>
    /// reset current OI-process to shared memory
    /// </summary>
    internal static void ResetCurrentOiProcess()
    {
      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusinessModule.ResetCurrentOiProcess, null, null, "static"))
      {
        lock (LockObject)
        {
          using (var accessor = SharedMemory.CreateViewAccessor())
          {
            // The default struct equals Empty, so a later GetCurrentOiProcess returns the same
            // value as for a section that was never written.
            var info = new OiProcessInformation(); // empty!

            accessor.Write(0, ref info);

            traceScope.RecordInformation("RESET to empty!");
          }
        }
      }
    }   // end method

    /// <summary>
    /// terminate OI-process management
    /// </summary>
    internal static void TerminateOiProcessManagement()
    {
      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusinessModule.TerminateOiProcessManagement, null, null, "static"))
      {
        lock(LockObject)
        {
          // The null check means calling this twice, or before any access, only traces and does
          // nothing else.
          if(_sharedMemory != null)
          {
            _sharedMemory.Dispose();
            // Clearing the field makes the SharedMemory getter run GetOiSharedMemory again on the
            // next access, so the class can be reused after termination.
            _sharedMemory = null;

            traceScope.RecordInformation("OI-Shared-memory successfully disposed!");
          }
        }
      }
    }   // end method
    #endregion

    #region Special methods

    /// <summary>
    ///   getter for shared-memory-object
    /// </summary>
    private static MemoryMappedFile SharedMemory
    {
      get
      {
        // GetOiSharedMemory is called only while _sharedMemory is null; once the field holds a
        // mapping, that mapping is returned as it is.
        return LazyInitializer.EnsureInitialized(ref _sharedMemory, GetOiSharedMemory);
      }
    }   // end special getter

    /// <summary>
    /// creates instance of shared-memory-file
    /// </summary>
    /// <returns>
    /// newly created file-object
    /// </returns>
    private static MemoryMappedFile GetOiSharedMemory()
    {
      MemoryMappedFile file = null;

      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusinessModule.GetOiSharedMemory, OiSharedMemoryName, null, "static"))
      {
        try
        {
          // CreateOrOpen opens the section if another process of the session already created it
          // under this name, and otherwise creates it with a capacity of one marshaled record.
          file = MemoryMappedFile.CreateOrOpen(
            OiSharedMemoryName, // mem-name for interop
            Marshal.SizeOf(typeof(OiProcessInformation)),// only one doc-info
            MemoryMappedFileAccess.ReadWrite);

          traceScope.RecordInformation("OI-shared-memory OK");
        }
        catch (Exception ex)
        {
          // begin part of exception-guard-pattern
          if(file != null)
          {
            file.Dispose();
          }
          // System exceptions are rethrown without an error record; all others are recorded first,
          // so in both cases the caller still receives the exception.
          if (ex.IsSystemException())
            throw; 
          RecordError(Reasons.Request, OpCodes.UseCaseBusinessModule.GetOiSharedMemory, null, ex);
          throw;
        }

        traceScope.SetScopeReturnValue("OK");
      }

      return file;
    }   // end special method

    #endregion
    
  }   // end class 

  #endregion

}   // end namespace
