/*
 * Stand-in for the host framework's work item registration (Torderel.Framework.WorkItemModel
 * .WorkItemAttribute): the plug-in manager enters each class so marked into the type catalog,
 * under its key or under the full name of the host interface it serves (IShellWorkItem, an
 * entry-point or work-item interface).
 */
using System;

namespace Torderel.Framework.WorkItemModel
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class WorkItemAttribute : Attribute
    {
        public WorkItemAttribute(string key)
        {
            Key = key;
        }

        public WorkItemAttribute(Type registerAs)
        {
            RegisterAs = registerAs;
            Key = registerAs.FullName;
        }

        public string Key { get; }

        public Type RegisterAs { get; }
    }
}
