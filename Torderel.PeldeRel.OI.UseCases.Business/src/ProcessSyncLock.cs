/*
 * Provides a cross-process critical section keyed by a name. Constructing a ProcessSyncLock opens
 * or creates a session-local named mutex and waits up to one minute to own it, and Dispose
 * releases it. Callers wrap the guarded work in a using block, so the release happens on the
 * thread that acquired the mutex, as Mutex.ReleaseMutex requires. If the wait times out, the
 * object still exists but owns nothing, and Dispose then releases nothing.
 */
using System;
using System.Threading;

using static Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;

namespace Torderel.PeldeRel.OI.UseCases.Business
{
  #region %CLASSSUMMARY:ProcessSyncLock%

  /// <summary>
  /// synchronization-lock on process-level for two concurrent download-processes
  /// <para>
  ///  information:
  /// </para>
  /// <para>
  /// -   this instance is a duplicate of the class with the same name in AdapterService.CAddInUtils
  ///     -   DO NOT remove this duplicate class, although it resembles the one in CAddInUtils!
  /// </para>
  /// <para>
  /// -   the implementation has slightly been modified in order to being prepared for outside interpretation!
  /// </para>
  /// </summary>
  internal sealed class ProcessSyncLock : IDisposable
  {
    #region Constants

    /// <summary>
    ///   timeout in milliseconds - one minute - used at wait for signal
    /// </summary>
    private const int OneMinuteTimeout = 60000;

    #endregion

    #region Constructors

    /// <summary>
    /// default-constructor
    /// </summary>
    internal ProcessSyncLock(string mutexName)
    {
      // Acquisition happens in the constructor, so the lock is held from construction until
      // Dispose; a timed-out wait does not throw here.
      AcquireProcessMutex(mutexName);

    }   // end constructor

    #endregion

    #region Methods

    /// <summary>
    /// implements destructor through dispose
    /// </summary>
    public void Dispose()
    {
      Dispose(disposing: true);

    }   // end method

    #endregion

    #region Support methods

    /// <summary>
    /// destructor core-pattern
    /// </summary>
    /// <param name="disposing">
    /// disposing-flag (TRUE, if not yet disposed)
    /// </param>
    private void Dispose(bool disposing)
    {
      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusinessModule.ProcessSyncLockDispose, disposing.ToString(), null, this))
      {
        // ReleaseMutex is called only when the flag shows ownership, so it is never called on a mutex
        // this instance did not obtain; the handle is closed in either case. Because the fields are
        // reset afterwards, a second Dispose only traces.
        if (disposing == true && _processMutex != null)
        {
          // The mutex is released before its handle is closed, so the other waiting processes can
          // obtain it.
          if (_mutexAcquired == true)
          {
            _processMutex.ReleaseMutex();
          }
          _processMutex.Dispose();
          _processMutex = null;
          _mutexAcquired = false;

          traceScope.RecordInformation("Mutex fully released!");
        }
      }
    }   // end support method

    /// <summary>
    /// acquire mutex for thread-locking
    /// </summary>
    private void AcquireProcessMutex(string mutexName)
    {
      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusinessModule.AcquireProcessMutex, mutexName, null, this))
      {
        try
        {
          // create mutex
          // - MUST operate local for assembly-session - Java-build-process runs under same session-1
          _processMutex = new Mutex(false, @"Local\" + mutexName);

          // WaitOne returns false after 60000 ms without ownership, and then _mutexAcquired stays
          // false. An exception thrown while waiting reaches the catch below.
          try
          {
            _mutexAcquired = _processMutex.WaitOne(OneMinuteTimeout);
          }
          catch (AbandonedMutexException)
          {
            // ownership is granted even though the wait throws
            _mutexAcquired = true;
            throw;
          }

          traceScope.RecordInformation(string.Format("acquired {0}", _mutexAcquired));
        }
        catch(Exception ex)
        {
          // begin part of exception-guard-pattern
          //  --- * --- * ---
          // general protection-aspect-rule !!!
          if (ex.IsSystemException()  == false)
          {
            RecordError(Reasons.Request, OpCodes.UseCaseBusinessModule.AcquireProcessMutex, null, ex);
          }
          // Dispose uses the normal release path, which releases only if the flags already record
          // ownership; the exception is then rethrown to the caller.
          Dispose();
          throw; // return always call-stack directly to guarding methods
          //  --- * --- * ---
        }
      }
    }   // end method

    #endregion

    #region Data

    /// <summary>
    ///   named process-mutex
    /// </summary>
    private Mutex _processMutex;

    /// <summary>
    ///   flag if the mutex has been acquired
    /// </summary>
    private bool _mutexAcquired;

    #endregion

  }   // end class ProcessSyncLock

  #endregion

}   // end namespace
