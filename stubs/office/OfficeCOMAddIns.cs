/*
 * Stand-in for the COM add-ins an Office application keeps: a list of add-ins, found by ProgID in
 * any case; as in Office, a missing one is an ArgumentException. The application stand-ins load
 * their add-in through their host (a test or script calls its OnConnection), not as a registered
 * COM add-in, so the list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public sealed class OfficeCOMAddIns : COMAddIns
    {
        private readonly List<COMAddIn> addIns = new List<COMAddIn>();

        public int Count => addIns.Count;

        public COMAddIn this[object Index]
        {
            get
            {
                return addIns.FirstOrDefault(a => string.Equals(a.ProgId, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase))
                    ?? throw new ArgumentException("No COM add-in " + Index + ".");
            }
        }
    }
}
