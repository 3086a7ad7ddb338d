/*
 * The add-in's global exception handling while it is connected: every exception thrown in the
 * Office process (first chance) and every one that no code catches is recorded; disposing it
 * stops both. A record that itself throws is not recorded again.
 */
using System;
using System.Runtime.ExceptionServices;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp.ExceptionHandling
{
    internal sealed class OiExceptionHandler : IDisposable
    {
        [ThreadStatic]
        private static bool recording;

        private bool initialized;

        public void InitializeExceptionHandling()
        {
            using (DmsRecorder.RecordScope(Reasons.Error, ExceptionHandlingModule.IniInitializeExceptionHandling))
            {
                if (initialized)
                    return;
                AppDomain.CurrentDomain.FirstChanceException += OnFirstChanceException;
                DmsRecorder.RecordInformation(Reasons.Error, ExceptionHandlingModule.InitializeFirstChanceExceptionHandler, "first-chance handler SUBSCRIBED");
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
                DmsRecorder.RecordInformation(Reasons.Error, ExceptionHandlingModule.InitializeUnhandledExceptionHandler, "unhandled-exception handler SUBSCRIBED");
                initialized = true;
            }
        }

        public void Dispose()
        {
            using (DmsRecorder.RecordScope(Reasons.Error, ExceptionHandlingModule.Dispose))
            {
                if (!initialized)
                    return;
                AppDomain.CurrentDomain.FirstChanceException -= OnFirstChanceException;
                DmsRecorder.RecordInformation(Reasons.Error, ExceptionHandlingModule.UnsubscribeFirstChanceExceptionHandler, "first-chance handler UNSUBSCRIBED");
                AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
                DmsRecorder.RecordInformation(Reasons.Error, ExceptionHandlingModule.UnsubscribeUnhandledExceptionHandler, "unhandled-exception handler UNSUBSCRIBED");
                initialized = false;
            }
        }

        private static void OnFirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {
            Record(ExceptionHandlingModule.InitializeFirstChanceExceptionHandler, "first-chance exception: " + e.Exception.GetType().FullName + ": " + e.Exception.Message);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Record(ExceptionHandlingModule.InitializeUnhandledExceptionHandler, "UNHANDLED exception (terminating = " + e.IsTerminating + "): " + e.ExceptionObject);
        }

        private static void Record(Torderel.Framework.Diagnostics.RealTimeTracing.OPCode opCode, string message)
        {
            if (recording)
                return;
            recording = true;
            try
            {
                DmsRecorder.RecordError(Reasons.Error, opCode, message);
            }
            catch
            {
                // a failing record is not recorded again
            }
            finally
            {
                recording = false;
            }
        }
    }
}
