/*
 * Stand-in implementation of an extender's context (see IExtenderContext).
 */
using System.Collections.Generic;

namespace Torderel.Framework.Extenders
{
    public class ExtenderContext : IExtenderContext
    {
        public IDictionary<string, object> Values { get; } = new Dictionary<string, object>();
    }
}
