/*
 * The error a check plug-in reports to the data-quality tool.
 */
using System;

namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public class DQPlugInException : Exception
    {
        public DQPlugInException(string message)
            : base(message)
        {
        }

        public DQPlugInException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
