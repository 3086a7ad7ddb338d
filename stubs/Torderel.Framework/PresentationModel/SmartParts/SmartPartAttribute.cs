/*
 * Stand-in for the host framework's smart part mark (Torderel.Framework.PresentationModel
 * .SmartParts.SmartPartAttribute): a Windows Forms control registered under a key (or the full name
 * of a type) in the type catalog, to be shown in a workspace.
 */
using System;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class SmartPartAttribute : Attribute
    {
        public SmartPartAttribute(string key)
        {
            Key = key;
        }

        public SmartPartAttribute(Type registerAs)
        {
            Key = registerAs.FullName;
        }

        public string Key { get; }
    }
}
