/*
 * The host stand-in's smart part: the handle of one Windows Forms control (see ISmartPart), whose
 * properties the host reads by name (ISmartPartBase), shown as a window (IWindow).
 */
using System.Reflection;
using System.Windows.Forms;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public sealed class SmartPart : ISmartPart, ISmartPartBase, IWindow
    {
        public SmartPart(string key, Control control)
        {
            Key = key;
            PlatformObject = control;
        }

        public string Key { get; }

        public object PlatformObject { get; }

        public bool IsAdapter => true;

        public object PropertyRead(string propertyName)
        {
            PropertyInfo property = PlatformObject.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
            return property == null ? null : property.GetValue(PlatformObject, null);
        }
    }
}
