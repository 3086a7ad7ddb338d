/*
 * Read-only view of one outline level definition: its name, the fields for target, selection, join
 * and home, and an edit mask, each read by name through the late-bound indexer. Every property is
 * a string and none has a setter.
 */
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class OutlinerLevel : LateBoundComObject, IOutlinerLevel
    {
        /// <summary>
        /// Parameterless: the base constructor gets a fixed name string rather than an existing
        /// object to wrap.
        /// </summary>
        public OutlinerLevel()
            : base("SAPERION.OutlinerLevel")
        {
        }

        /// <summary>
        /// Wraps an existing object, as CreateObject does for every one the host hands out.
        /// </summary>
        public OutlinerLevel(object o)
            : base(o)
        {
        }

        public string DefName
        {
            get { return (string) this["DefName"]; }
        }

        public string TargetField
        {
            get { return (string) this["TargetField"]; }
        }

        public string SelectField
        {
            get { return (string) this["SelectField"]; }
        }

        public string JoinField
        {
            get { return (string) this["JoinField"]; }
        }

        public string HomeField
        {
            get { return (string) this["HomeField"]; }
        }

        public string EditMask
        {
            get { return (string) this["EditMask"]; }
        }

        public static object CreateObject(object o)
        {
            return o == null ? null : new OutlinerLevel(o);
        }
    }
}
