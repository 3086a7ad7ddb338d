/*
 * Provides the shared lifecycle plumbing for an office add-in connection class that derived
 * classes drive. It fetches a startup string from an application adapter that a derived class must
 * set. It registers and later disposes an environment tracer, and creates and later disposes a
 * global exception handler. It also releases COM proxies while logging odd reference counts. Every
 * step runs the same way: exceptions that DmsExceptionHelper classifies as system exceptions are
 * rethrown, and all others are recorded or swallowed so add-in startup and shutdown keep going.
 */
using System;
using System.Runtime.InteropServices;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.EnvironmentTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters;
using Torderel.PeldeRel.OI.AddIn.OfficeApp.ExceptionHandling;
using Torderel.PeldeRel.OI.AddIn.OfficeApp.Tracing;
using OpCodes = Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{
   /// <summary>
   /// Marked ComVisible so the public members of derived connect classes can be exposed to COM
   /// clients.
   /// </summary>
   [ComVisible(true)]
   public abstract class ConnectBase : IDisposable
   {
      private IEnvironmentTraceAdapter _environmentAdapter;
      private OiExceptionHandler _exceptionHandler;

      /// <summary>
      /// Releases only the exception handler through Dispose(bool), and suppresses finalization
      /// even though this class declares no finalizer.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Must be assigned by a derived class before StartUpString is called; while it is null,
      /// StartUpString yields an empty string and records an error.
      /// </summary>
      protected IOfficeApplicationAdapter ApplicationAdapter { get; set; }

      /// <summary>
      /// Runs inside a recorder scope that stores the chosen result as its return value, so even
      /// the empty fallback shows up in the trace.
      /// </summary>
      protected string StartUpString(string name)
      {
         string result;

         using (IRecorderScope scope = DmsRecorder.RecordScope(
            Reasons.ScopedUICommand, OpCodes.AddInModule.StartUpString,
            name, null, this))
         {
            if (ApplicationAdapter != null)
            {
               result = ApplicationAdapter.GetInitialStartupString(name);
            }
            else
            {
               // Empty rather than null keeps callers from needing a null check.
               result = string.Empty;
               DmsRecorder.RecordError(
                  Reasons.OfficeManipulation, OpCodes.AddInModule.StartUpString,
                  null, "application-adapter is <null>!");
            }

            scope.SetScopeReturnValue(result);
         }

         return result;
      }

      /// <summary>
      /// If AddEnvironmentTracer throws a non-system exception, the error is only logged and
      /// _environmentAdapter keeps the new adapter, so TerminateTracing will still dispose it.
      /// </summary>
      protected void InitializeTracing()
      {
         try
         {
            _environmentAdapter = new OiEnvironmentAdapter();
            DmsRecorder.AddEnvironmentTracer(
               RecorderEnvironment.REASON_OFFICE_INTEGRATION, _environmentAdapter);
         }
         catch (Exception ex)
         {
            if (DmsExceptionHelper.IsSystemException(ex))
            {
               throw;
            }

            DmsRecorder.RecordError(
               Reasons.OfficeManipulation,
               OpCodes.AddInModule.InitializeTracing, null, ex);
         }
      }

      /// <summary>
      /// Disposes the adapter only if it implements IDisposable; non-system exceptions are
      /// swallowed here without being logged.
      /// </summary>
      protected void TerminateTracing()
      {
         try
         {
            (_environmentAdapter as IDisposable)?.Dispose();

            // Reached only when Dispose did not throw, which makes a repeated call a no-op.
            _environmentAdapter = null;
         }
         catch (Exception ex)
         {
            if (DmsExceptionHelper.IsSystemException(ex))
            {
               throw;
            }
         }
      }

      /// <summary>
      /// "DONE" is recorded only when InitializeExceptionHandling succeeds. On failure,
      /// _exceptionHandler stays assigned, so TerminateExceptionHandlers or Dispose still releases
      /// it.
      /// </summary>
      protected void InitializeExceptionHandlers()
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(
            Reasons.OfficeManipulation, OpCodes.AddInModule.InitializeExceptionHandlers,
            null, null, this))
         {
            try
            {
               _exceptionHandler = new OiExceptionHandler();
               _exceptionHandler.InitializeExceptionHandling();

               scope.RecordInformation("DONE");
            }
            catch (Exception ex)
            {
               if (DmsExceptionHelper.IsSystemException(ex))
               {
                  throw;
               }

               DmsRecorder.RecordError(
                  Reasons.OfficeManipulation,
                  OpCodes.AddInModule.InitializeExceptionHandlers, null, ex);
            }
         }
      }

      /// <summary>
      /// The null check plus clearing the field lets this method and Dispose both run in any order
      /// without double disposal.
      /// </summary>
      protected void TerminateExceptionHandlers()
      {
         using (IRecorderScope scope = DmsRecorder.RecordScope(
            Reasons.OfficeManipulation, OpCodes.AddInModule.TerminateExceptionHandlers,
            null, null, this))
         {
            try
            {
               if (_exceptionHandler != null)
               {
                  _exceptionHandler.Dispose();
                  _exceptionHandler = null;
               }

               scope.RecordInformation("DONE");
            }
            catch (Exception ex)
            {
               if (DmsExceptionHelper.IsSystemException(ex))
               {
                  throw;
               }

               DmsRecorder.RecordError(
                  Reasons.OfficeManipulation,
                  OpCodes.AddInModule.TerminateExceptionHandlers, null, ex);
            }
         }
      }

      /// <summary>
      /// Releases one runtime callable wrapper reference and reports three unusual cases instead of
      /// throwing: a null argument or a non-COM object gives a warning, and a negative count gives
      /// an error.
      /// </summary>
      protected void Nar(object o)
      {
         try
         {
            if (o != null && !Marshal.IsComObject(o))
            {
               DmsRecorder.RecordWarning(
                  Reasons.ScopedUICommand,
                  OpCodes.AddInModule.Nar, null,
                  "specified COM-proxy is NOT a COM-object!");

               return;
            }

            if (o != null)
            {
               // The return value is the wrapper's remaining count; for a proxy obtained twice,
               // the first release returns 1 and logs a warning.
               int cnt = Marshal.ReleaseComObject(o);

               if (cnt > 0)
               {
                  DmsRecorder.RecordWarning(
                     Reasons.ScopedUICommand,
                     OpCodes.AddInModule.Nar,
                     null, string.Format("resulting ref-count is > 0! ({0})", cnt));
               }

               if (cnt < 0)
               {
                  DmsRecorder.RecordError(
                     Reasons.OfficeManipulation,
                     OpCodes.AddInModule.Nar,
                     null, string.Format("resulting ref-count is negativ! ({0})", cnt));
               }
            }
            else
            {
               DmsRecorder.RecordWarning(
                  Reasons.ScopedUICommand,
                  OpCodes.AddInModule.Nar, null,
                  "specified COM-proxy is <null>!");
            }
         }
         catch (Exception ex)
         {
            if (DmsExceptionHelper.IsSystemException(ex))
            {
               throw;
            }

            DmsRecorder.RecordError(
               Reasons.OfficeManipulation,
               OpCodes.AddInModule.Nar, null, ex);
         }
      }

      /// <summary>
      /// The environment adapter is not touched here and is left to TerminateTracing; with
      /// disposing false nothing happens.
      /// </summary>
      private void Dispose(bool disposing)
      {
         if (disposing)
         {
            _exceptionHandler?.Dispose();

            _exceptionHandler = null;
         }
      }
   }
}
