/*
 * Marks an extender of an index mask: the extender's type and its place among the mask's
 * extenders (lowest priority first).
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class IndexMaskExtenderAttribute : Attribute
    {
        public IndexMaskExtenderAttribute(Type extenderType, int priority)
        {
            ExtenderType = extenderType;
            Priority = priority;
        }

        public Type ExtenderType { get; }

        public int Priority { get; }
    }
}
