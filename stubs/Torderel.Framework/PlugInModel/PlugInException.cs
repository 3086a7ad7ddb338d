/*
 * Stand-in for the host framework's plug-in error (Torderel.Framework.PlugInModel.PlugInException):
 * a plug-in or a part it needs cannot be loaded or is not available.
 */
using System;

namespace Torderel.Framework.PlugInModel
{
    [Serializable]
    public class PlugInException : Exception
    {
        public PlugInException()
        {
        }

        public PlugInException(string message)
            : base(message)
        {
        }

        public PlugInException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
