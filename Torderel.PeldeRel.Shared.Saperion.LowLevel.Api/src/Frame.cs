/*
 * Read-only wrapper that fetches a frame's numeric Type and its Text by name through the
 * late-bound indexer of the base class.
 */
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class Frame : LateBoundComObject, IFrame
    {
        public Frame(object o)
            : base(o)
        {
        }

        public int Type
        {
            get { return (int) this["Type"]; }
        }

        public string Text
        {
            get { return (string) this["Text"]; }
        }

        /// <summary>
        /// Null in gives null out, so a missing frame stays missing; the result is typed as object,
        /// not IFrame.
        /// </summary>
        public static object CreateObject(object o)
        {
            return o == null ? null : new Frame(o);
        }
    }
}
