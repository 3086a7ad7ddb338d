/*
 * Finds the top-level window of the hosting office process on a given thread and wraps its handle
 * so it can own a modal form. The search lists the thread's visible windows and derives an
 * expected window class from the process name. It then tries three things in turn: the first
 * thread window of that class, any top-level window of that class found by FindWindow, and finally
 * the first visible thread window. GetWindowParent wraps the result in a NativeWindow, and
 * disposing the wrapper detaches the handle again. Both entry points swallow failures, except
 * those that DmsExceptionHelper classifies as system exceptions, which are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

using Torderel.PeldeRel.OI.UseCases.Presentation.Services;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs
{
    #region class OfficeApplicationDialogParent

    /// <summary>
    /// DialogParentWindow for an Office-application window as owner of the OwnerForm.
    /// </summary>
    /// <remarks>
    /// Remember to <b>always</b> dispose or using() this instance to release the handle.
    /// </remarks>
    internal sealed class OfficeApplicationDialogParent
        : NativeWindow, IDisposable
    {
        /// <summary>
        /// Gets DialogParentWindow for the current thread.
        /// </summary>
        /// <returns>An instance of a OfficeApplicationDialogParent or null reference if an error occurred.</returns>
        internal static OfficeApplicationDialogParent GetWindowParent()
        {
            // Stays null when no window is found or a non-system exception occurs, so callers must
            // accept a null owner.
            OfficeApplicationDialogParent officeParent = null;

            try
            {
                // Only windows of the calling thread are enumerated, so this has to run on the
                // thread that owns the host's windows.
                IntPtr mainWindow = FindMainWindowForProcess(EnumerateDesktopWindowsForThread(NativeMethods.GetCurrentThreadId()),
                                                             Process.GetCurrentProcess().ProcessName);
                if(mainWindow != IntPtr.Zero)
                {
                    officeParent = new OfficeApplicationDialogParent();
                    // AssignHandle attaches to an existing window instead of creating one, which
                    // is why Dispose only releases the handle.
                    officeParent.AssignHandle(mainWindow);
                }
            }
            catch(Exception ex)
            {
                if(DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                // hide every exception, not relevant...
                // note: for UI-related code never propagate exceptions!
                officeParent = null;
            }

            return officeParent;
        }

        /// <summary>
        /// Gets handle of the main window of process in thread
        /// </summary>
        /// <param name="threadId">The thread-id to get process window.</param>
        /// <returns>The window-handle.</returns>
        internal static IntPtr GetProcessMainWindowForThread(uint threadId)
        {
            // Runs the same search as GetWindowParent for any thread id and returns the raw
            // handle, or IntPtr.Zero on failure, instead of a wrapper.
            try
            {
                return FindMainWindowForProcess(EnumerateDesktopWindowsForThread(threadId), Process.GetCurrentProcess().ProcessName);
            }
            catch(Exception ex)
            {
                if(DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                // hide every exception, not relevant...
                // note: for UI-related code never propagate exceptions!
                return IntPtr.Zero;
            }
        }

        #region IDisposable members

        /// <summary>
        /// There is no finalizer, so the handle is released only when this is called directly or
        /// through using.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion IDisposable members

        private void Dispose(bool disposing)
        {
            // ReleaseHandle detaches this wrapper without destroying the window, which belongs to
            // the host application.
            if(disposing && this.Handle != IntPtr.Zero)
            {
                this.ReleaseHandle();
            }
        }

        /// <summary>
        /// Finds main window for given process.
        /// </summary>
        /// <param name="desktopWindows">List of window-handles.</param>
        /// <param name="processName">The process to find main window.</param>
        /// <returns>If successful the main windows handle otherwise <c>IntPtr.Zero</c>.</returns>
        private static IntPtr FindMainWindowForProcess(IList<IntPtr> desktopWindows, string processName)
        {
            IntPtr processWindow = IntPtr.Zero;
            string windowClassName = null;

            // get class-name for window
            if(!string.IsNullOrEmpty(processName) && desktopWindows != null && desktopWindows.Count > 0)
            {
                windowClassName = GetWindowClassNameForProcess(processName);
            }

            if (!string.IsNullOrEmpty(windowClassName) && desktopWindows != null && desktopWindows.Count > 0)
            {
                foreach (IntPtr window in desktopWindows)
                {
                    // A capacity of 52 minus 2 passes 50 as the buffer length. Longer class names
                    // come back truncated and cannot match.
                    StringBuilder windowClassNameLabel = new StringBuilder(52);
                    
                    // GetClassName returns 0 on failure, and such windows are skipped.
                    if (NativeMethods.GetClassName(window, windowClassNameLabel, windowClassNameLabel.Capacity - 2) > 0)
                    {
                        if (string.Equals(windowClassNameLabel.ToString(), windowClassName, StringComparison.OrdinalIgnoreCase))
                        {
                            processWindow = window;
                            break;
                        }
                    }
                }
            }

            if(processWindow == IntPtr.Zero && !string.IsNullOrEmpty(windowClassName))
            {
                // FindWindow searches all top-level windows by class name, not only this thread's,
                // so it can also match a window of another process with the same class.
                processWindow = NativeMethods.FindWindow(windowClassName, null);
            }

            if (processWindow == IntPtr.Zero && desktopWindows != null && desktopWindows.Count > 0)
            {
                // Last resort: the first visible window the thread enumeration reported, whatever
                // its class. With no visible windows the result stays IntPtr.Zero.
                processWindow = desktopWindows[0];
            }

            return processWindow;
        }

        /// <summary>
        /// Gets class-name for main window of the application process.
        /// </summary>
        /// <param name="processName">The application process.</param>
        /// <returns>If successful the class-name for main window of the application process otherwise <c>null</c>.</returns>
        private static string GetWindowClassNameForProcess(string processName)
        {
            // Maps a process name prefix to a main-window class name, compared case-insensitively.
            // Any other process yields null, which leaves only the first-visible-window fallback
            // in FindMainWindowForProcess.
            string windowClassName = null;

            if(!string.IsNullOrEmpty(processName))
            {
                if(processName.StartsWith("WINWORD", StringComparison.OrdinalIgnoreCase))
                {
                    // MS Word
                    windowClassName = "OpusApp";
                }
                else if(processName.StartsWith("OUTLOOK", StringComparison.OrdinalIgnoreCase))
                {
                    // MS Outlook
                    windowClassName = "rctrl_renwnd32";
                }
                else if(processName.StartsWith("EXCEL", StringComparison.OrdinalIgnoreCase))
                {
                    // MS Excel
                    windowClassName = "XLMAIN";
                }
                else if(processName.StartsWith("POWERPNT", StringComparison.OrdinalIgnoreCase))
                {
                    // MS PowerPoint
                    windowClassName = "PPTFrameClass";
                }
            }

            return windowClassName;
        }

        private static IList<IntPtr> EnumerateDesktopWindowsForThread(uint threadId)
        {
            IList<IntPtr> desktopWindows = new List<IntPtr>();

            // EnumThreadWindows calls the callback synchronously for each top-level window of the
            // thread before it returns, so the list is complete when returned. Returning true
            // keeps the enumeration going.
            NativeMethods.EnumThreadWindows(
                threadId,
                new NativeMethods.EnumThreadDelegate(
                    (IntPtr hwnd, IntPtr data) =>
                    {
                        // Hidden windows are never collected, so neither the class match nor the
                        // first-window fallback can pick one.
                        if(NativeMethods.IsWindowVisible(hwnd))
                        {
                            desktopWindows.Add(hwnd);
                        }

                        return true;
                    }),
                IntPtr.Zero);

            return desktopWindows;
        }
    }

    #endregion class OfficeApplicationDialogParent
}
