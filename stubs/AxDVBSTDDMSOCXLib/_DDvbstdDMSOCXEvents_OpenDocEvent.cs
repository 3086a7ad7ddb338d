/*
 * Stand-in: the arguments of the document list's request to open a document; a handler sets
 * lplHandled to 1 when it has dealt with it.
 */
using System;

namespace AxDVBSTDDMSOCXLib
{
    public class _DDvbstdDMSOCXEvents_OpenDocEvent : EventArgs
    {
        public int lplHandled;
    }
}
