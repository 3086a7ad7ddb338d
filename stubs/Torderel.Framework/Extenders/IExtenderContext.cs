/*
 * Stand-in for the context in which an extender is asked (Torderel.Framework.Extenders
 * .IExtenderContext): values that the asking part hands on by name.
 */
using System.Collections.Generic;

namespace Torderel.Framework.Extenders
{
    public interface IExtenderContext
    {
        IDictionary<string, object> Values { get; }
    }
}
