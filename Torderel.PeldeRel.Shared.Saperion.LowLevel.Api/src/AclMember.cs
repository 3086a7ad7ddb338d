/*
 * Wraps one entry of an access list. It gives the entry's id and names, its rights and expiry as
 * strings, and a Save call. Every member reads or writes the property of the same name on the
 * wrapped object, apart from Id, which reads ID.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    /// <summary>
    /// This class wrapps interop access to the native ACL's
    /// member object e.g. detection of ACL stamp, or modification
    /// of access rights.
    /// </summary>
    public class AclMember : LateBoundComObject, IAclMember
	{
        public AclMember(object o)
            :base(o)
            
        {
        }


        public int Id
        {
            get
            {
                // Unboxing straight to int throws if the object returns null or a value that is
                // not a boxed int.
                return (int)this["ID"];
            }
        }

        public string Name
        {
            get
            {
                return (string)this["Name"];
            }
        }

        public string FullName
        {
            get
            {
                return (string)this["FullName"];
            }
        }

        public string Rights
        {
            get
            {
                return (string)this["Rights"];
            }

            set
            {
                this["Rights"] = value;
            }
        }

        public string ExpiryDate
        {
            get
            {
                // The expiry date stays in whatever string form the object returns; no date
                // parsing happens here.
                return (string)this["ExpiryDate"];
            }
            set
            {
                this["ExpiryDate"] = value;
            }
        }

        public void Save()
        {
            Invoke("Save");
        }




        /// <summary>
        /// Create a wrapper for the COM object
        /// </summary>
        /// <param name="o">The com object to wrap</param>
        /// <returns>The wrapper object</returns>
        static internal IAclMember CreateObject(object o)
        {
            if (o == null)
            {
                // Null input gives null output, so callers such as Acl.AddUser pass a missing
                // entry through as null.
                return null;
            }
            return new AclMember(o);
        }

    }
}
