/*
 * Wraps a profile whose name, description, command text and user-specific flag are read and
 * written by name on the late-bound object. Setters take effect on the COM object at once, and
 * Save is a separate call that no member here makes on its own.
 */
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class Profile : LateBoundComObject, IProfile
    {
        public Profile(object o)
            : base(o)
        {
        }

        public string Name
        {
            get { return (string) this["Name"]; }
            set { this["Name"] = value; }
        }

        public string Description
        {
            get { return (string) this["Description"]; }
            set { this["Description"] = value; }
        }

        public string Commands
        {
            get { return (string) this["Commands"]; }
            set { this["Commands"] = value; }
        }

        public bool IsUserSpecific
        {
            // Unboxing to bool throws InvalidCastException if the COM value is not a boxed bool.
            get { return (bool) this["IsUserSpecific"]; }
            set { this["IsUserSpecific"] = value; }
        }

        public void Save()
        {
            Invoke("Save");
        }

        /// <summary>
        /// Null in gives null out; otherwise the object is wrapped and typed as IProfile.
        /// </summary>
        public static IProfile CreateObject(object o)
        {
            return o == null ? null : new Profile(o);
        }
    }
}
