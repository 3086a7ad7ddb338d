/*
 * Font style flags, one bit each, that combine; Bold | Underline is 10.
 */
using System;

namespace PeldeRel.Configuration.Interface
{
    [Flags]
    public enum FormatStyles
    {
        None = 0,
        Italic = 1 << 0,
        Bold = 1 << 1,
        Strikeout = 1 << 2,
        Underline = 1 << 3
    }
}
