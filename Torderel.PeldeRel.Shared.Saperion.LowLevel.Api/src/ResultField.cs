/*
 * Read-only view of a result field: its name, its sort value and its field, each read by name
 * through the late-bound indexer.
 */
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class ResultField : LateBoundComObject, IResultField
    {
        /// <summary>
        /// The base constructor gets a fixed name string, not an existing object.
        /// </summary>
        public ResultField()
            : base("SAPERION.ResultField")
        {
        }

        /// <summary>
        /// Wraps an existing object, as CreateObject does for every one the host hands out.
        /// </summary>
        public ResultField(object o)
            : base(o)
        {
        }

        public string Name
        {
            get { return (string) this["Name"]; }
        }

        public int Sort
        {
            // The indexer result is unboxed, so it must be a boxed int.
            get { return (int) this["Sort"]; }
        }

        public string Field
        {
            get { return (string) this["Field"]; }
        }

        public static object CreateObject(object o)
        {
            return o == null ? null : new ResultField(o);
        }
    }
}
