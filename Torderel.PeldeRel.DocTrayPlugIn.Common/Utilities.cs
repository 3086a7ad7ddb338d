/*
 * Helpers of the index masks' views: the data binding of a view that shows the property a
 * validation result is about, the presentation provider of a control's view, and moving the focus
 * to such a control or to the first bound input control of a mask; whether a text is a Guid.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torderel.Framework.Validation;
using Torderel.Framework.Windows.Controls.ExtenderProviders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Common
{
    public static class Utilities
    {
        /// <summary>Whether the text is a Guid.</summary>
        public static bool IsGuid(string text)
        {
            Guid guid;
            return Guid.TryParse(text, out guid);
        }

        /// <summary>
        /// The binding below the control (itself included) of the validation result's object and
        /// property, or null.
        /// </summary>
        public static Binding FindBinding(Control root, IValidationResult result)
        {
            if (root == null || result == null)
                return null;
            foreach (Binding binding in root.DataBindings)
            {
                object source = binding.DataSource is BindingSource ? ((BindingSource)binding.DataSource).Current : binding.DataSource;
                if (ReferenceEquals(source, result.Target) && binding.BindingMemberInfo.BindingField == result.Key)
                    return binding;
            }
            return root.Controls.Cast<Control>().Select(child => FindBinding(child, result)).FirstOrDefault(found => found != null);
        }

        /// <summary>The presentation provider of the view that holds the control, or null.</summary>
        public static PresentationProvider FindPresentationProvider(Control control)
        {
            for (Control view = control; view != null; view = view.Parent)
            {
                PresentationProvider provider = view.GetType()
                                                    .GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                                                    .Where(field => typeof(PresentationProvider).IsAssignableFrom(field.FieldType))
                                                    .Select(field => field.GetValue(view) as PresentationProvider)
                                                    .FirstOrDefault(found => found != null);
                if (provider != null)
                    return provider;
            }
            return null;
        }

        /// <summary>Moves the focus to the control bound to what the validation result is about, once the view is idle.</summary>
        public static void ActivateControlByValidationResultAsync(Control root, IValidationResult result)
        {
            Binding binding = FindBinding(root, result);
            if (binding == null)
                return;
            if (root.IsHandleCreated)
                root.BeginInvoke(new Action(() => binding.Control.Focus()));
            else
                binding.Control.Focus();
        }

        /// <summary>
        /// Moves the focus to the first visible and enabled control with a data binding below the
        /// control (in tab order), leaving out read-only text boxes unless asked to, and selects
        /// its text when asked to.
        /// </summary>
        public static void ActivateFirstBoundInputControl(Control root, bool includeReadOnly = false, bool selectContent = false)
        {
            Control first = FirstBoundInputControl(root, includeReadOnly);
            if (first == null)
                return;
            first.Focus();
            if (selectContent)
                (first as TextBoxBase)?.SelectAll();
        }

        private static Control FirstBoundInputControl(Control control, bool includeReadOnly)
        {
            if (control == null || !control.Visible || !control.Enabled)
                return null;
            if (control.DataBindings.Count > 0 && (includeReadOnly || !((control as TextBoxBase)?.ReadOnly ?? false)))
                return control;
            return control.Controls.Cast<Control>().OrderBy(child => child.TabIndex)
                          .Select(child => FirstBoundInputControl(child, includeReadOnly))
                          .FirstOrDefault(found => found != null);
        }
    }
}
