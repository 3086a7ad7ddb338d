/*
 * Country flags for the installed Eo base; Germany | Austria gives 0x03.
 */
using System;

namespace PeldeRel.Configuration.Interface
{
    [Flags]
    public enum InstalledEoBasis
    {
        NotSpecified = 0x00,
        Default = NotSpecified,
        Germany = 0x01,
        Austria = 0x02,
    }
}
