/*
 * Forwards a request number and arguments to a caller-supplied startup extension and returns its
 * reply; as a MarshalByRefObject, it is called through a proxy across application domains.
 */
using System;
using unoidl.TORDEREL.Goal;

namespace Torderel.PeldeRel.OI.AddIn.Infrastructure
{
    public class BsOfficeConnector : MarshalByRefObject
    {
        public int Execute(unoidl.TORDEREL.Goal.IExtensionStartup compatExtension, int requestId, string[] arguments)
        {
            // Stays 0 without an extension, so callers cannot tell that case from an extension
            // returning 0.
            int result = 0;

            if (compatExtension != null)
            {
                result = compatExtension.Execute(requestId, arguments);
            }

            return result;
        }

        public string Execute2(unoidl.TORDEREL.Goal.IExtensionStartup2 compatExtension, int requestId, string[] arguments)
        {
            // Null is returned when no extension is given.
            string result = null;

            if (compatExtension != null)
            {
                result = compatExtension.Execute2(requestId, arguments);
            }

            return result;
        }
    }
}
