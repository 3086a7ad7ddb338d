/*
 * Starts an external program with a hidden window, waits up to a timeout of one minute by default,
 * and returns its exit code, tracing the start and the end. Failures to start and timeouts become
 * a RegisterException, as do the Win32 file-not-found and access-denied errors; other Win32 errors
 * propagate unchanged.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Torderel.PeldeRel.Shared.Interfaces;

namespace RENBERIO.Tools.Register;

public static class ProcessRunner
{
    public static int RunSync(string fileName, string arguments)
    {
        return RunSync(fileName, arguments, 60000);
    }

    public static int RunSync(string fileName, string arguments, int timeoutMilliseconds)
    {
        try
        {
            DmsTracer.TraceInformation("      Running " + fileName + " " + arguments);
            using var process = Process.Start(new ProcessStartInfo(fileName, arguments){ WindowStyle = ProcessWindowStyle.Hidden });

            if (process == null)
            {
                throw new RegisterException("Fehler beim Starten von " + fileName);
            }

            // The result of WaitForExit is ignored and HasExited decides instead; a process still
            // running after the timeout is left running while the exception is thrown.
            process.WaitForExit(timeoutMilliseconds);

            if (process.HasExited )
            {
                DmsTracer.TraceInformation($"      Process {Path.GetFileName(fileName)} exited with code {process.ExitCode}");
                return process.ExitCode;
            }

            throw new RegisterException(string.Format(CultureInfo.InvariantCulture, "      Prozess {0} wurde nicht innerhalb von {1} ms beendet", fileName, timeoutMilliseconds));
        }
        catch (Win32Exception ex)
        {
            // Only these two codes are translated; the bare throw rethrows any other code with its
            // original stack.
            switch(ex.NativeErrorCode)
            {
                case NativeErrorCodes.FileNotFound:
                    throw new RegisterException("      Datei nicht gefunden: " + fileName);

                case NativeErrorCodes.AccessDenined:
                    throw new RegisterException("      Zugriff verweigert: " + fileName);

                default:
                    throw;
            }
        }

    }

    private static class NativeErrorCodes
    {
        public const int FileNotFound = 2;
        public const int AccessDenined = 5;
    }
}
