/*
 * Stand-in: the arguments of the document list's selection change.
 */
using System;

namespace AxDVBSTDDMSOCXLib
{
    public class _DDvbstdDMSOCXEvents_SelectionChangedEvent : EventArgs
    {
    }
}
