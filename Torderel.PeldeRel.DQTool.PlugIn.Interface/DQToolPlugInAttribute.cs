/*
 * Marks the entry class of a check plug-in, the class that the data-quality tool creates, with
 * the name of the plug-in's assembly.
 */
using System;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class DQToolPlugInAttribute : Attribute
    {
        public DQToolPlugInAttribute(string plugInAssemblyName)
        {
            PlugInAssemblyName = plugInAssemblyName;
        }

        public string PlugInAssemblyName { get; }
    }
}
