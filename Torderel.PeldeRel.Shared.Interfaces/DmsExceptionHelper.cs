/*
 * Tells the exceptions a handler must let pass from those it may wrap or swallow. A system
 * exception is one after which the process cannot go on safely: out of memory, stack overflow, a
 * thread abort, an access violation or a broken program image. IsOfType tells whether the
 * exception or one of its inner exceptions is of the given type.
 */
using System;
using System.Threading;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsExceptionHelper
    {
        public static bool IsSystemException(this Exception exception)
        {
            return exception is OutOfMemoryException || exception is StackOverflowException ||
                   exception is ThreadAbortException || exception is AccessViolationException ||
                   exception is BadImageFormatException || exception is InvalidProgramException;
        }

        public static bool IsOfType<T>(this Exception exception) where T : Exception
        {
            for (var current = exception; current != null; current = current.InnerException)
                if (current is T)
                    return true;
            return false;
        }
    }
}
