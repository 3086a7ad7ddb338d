/*
 * Marks an extender of an index mask: the extender's type and its place among the mask's
 * extenders (lowest priority first), given as a number or as a named place (Position).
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

        public IndexMaskExtenderAttribute(Type extenderType, Position position)
            : this(extenderType, (int)position)
        {
        }

        /// <summary>Named places among the extenders: Middle is the place between accounting (2) and order management (4).</summary>
        public enum Position
        {
            Middle = 3
        }

        public Type ExtenderType { get; }

        public int Priority { get; }
    }
}
