/*
 * Font styles of a grid row, one bit each, that combine.
 */
using System;

namespace PeldeRel.Notification.Interface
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
