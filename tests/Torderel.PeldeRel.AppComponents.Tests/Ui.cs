/*
 * Acts on a dialog as the user would: once a window that holds a view of the type is open (a modal
 * dialog runs its own message loop on the test's thread), the action gets the view; a dialog that
 * is still open after the action is closed. An action whose dialog has not opened when its test
 * ends is dropped (Forget), so that it cannot act on the dialog of another test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torderel.PeldeRel.AppComponents.Tests
{
    internal static class Ui
    {
        private static readonly List<Timer> Waiting = new List<Timer>();

        public static void WhenShown<TView>(Action<TView> action) where TView : Control
        {
            var timer = new Timer { Interval = 100 };
            Waiting.Add(timer);
            timer.Tick += (sender, e) =>
            {
                TView view = Application.OpenForms.Cast<Form>().Select(form => Find<TView>(form)).FirstOrDefault(found => found != null && found.Visible);
                if (view == null)
                    return;
                timer.Stop();
                Form window = view.FindForm();
                try
                {
                    action(view);
                }
                finally
                {
                    if (window.Visible)
                        window.Close();
                    Waiting.Remove(timer);
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        /// <summary>Drops the actions whose dialog has not opened.</summary>
        public static void Forget()
        {
            Waiting.ForEach(timer => timer.Dispose());
            Waiting.Clear();
        }

        private static TView Find<TView>(Control parent) where TView : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as TView ?? Find<TView>(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
