/*
 * Plain Exception subclass that adds no state and offers message-only construction.
 */
using System;

namespace Torderel.TaskCreator.Business.Exceptions
{
    public class InvalidMonthsException : Exception
    {
        public InvalidMonthsException() { }
        public InvalidMonthsException(string message) : base(message) { }
    }
}
