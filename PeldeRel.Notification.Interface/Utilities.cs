/*
 * Helpers of the notification: whether a text is a GUID, and the removal of a control's bindings
 * to an action of the action source host.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ActionModel;

namespace PeldeRel.Notification.Interface
{
    public static class Utilities
    {
        public static bool IsGuid(string text)
        {
            Guid guid;
            return Guid.TryParse(text, out guid);
        }

        /// <summary>Removes the control's event and status bindings to the action, if the host has it.</summary>
        public static void RemoveActionBindingsForControl(string actionKey, IActionSourceHost actionSourceHost, Control control)
        {
            var actionSource = actionSourceHost?.GetActionSource(actionKey);
            actionSource?.RemoveBindings(control);
        }
    }
}
