/*
 * Exposes an access-list object: adding and removing named users and groups, reading its member
 * collections, and saving changes. Each call is forwarded by name to the wrapped object, and any
 * returned object is wrapped again so that callers never handle raw COM objects. AclMember wraps
 * the entries that come back, and SaperionCollection wraps the Users and Groups lists.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	/// <summary>
	/// Wraps interop access to the native ACL object.
	/// </summary>
	public class Acl : LateBoundComObject, IAcl
	{
        public Acl(object o):base(o)
        {
        }

        #region IAcl Members

        public IAclMember AddUser(string userName)
        {
            // A null result from the object yields null rather than a wrapper, because
            // AclMember.CreateObject maps null to null.
            return AclMember.CreateObject(Invoke("AddUser", userName));
        }

        public IAclMember AddUser(string userName, string rights)
        {
            // The rights string is handed to the object unchanged; nothing here parses or checks
            // it.
            return AclMember.CreateObject(Invoke("AddUser", userName, rights));
        }

        public IAclMember AddGroup(string groupName)
        {
            return AclMember.CreateObject(Invoke("AddGroup", groupName));
        }

        public IAclMember AddGroup(string groupName, string rights)
        {
            return AclMember.CreateObject(Invoke("AddGroup", groupName, rights));
        }

        public void DeleteUser(string userName)
        {
            Invoke("DeleteUser", userName);
        }

        public void DeleteGroup(string groupName)
        {
            Invoke("DeleteGroup", groupName);
        }

        public void Save()
        {
            // A literal null binds as the params array itself, so Save is invoked with no
            // arguments.
            Invoke("Save", null);
        }

        public ISaperionCollection Users
        {
            get
            {
                object saperionCollection = Property("Users");
                // Each read builds a new collection wrapper and hands it the User factory for
                // wrapping items; the Groups getter does the same with the Group factory.
                ISaperionCollection retVal =
                    new SaperionCollection(saperionCollection, User.CreateObjectAsObj);
                return retVal;
            }
        }

        public ISaperionCollection Groups
        {
            get
            {
                object saperionCollection = Property("Groups");
                ISaperionCollection retVal =
                    new SaperionCollection(saperionCollection, Group.CreateObjectAsObj);
                return retVal;
            }
        }

        public string Name
        {
            get
            {
                return (string)this["Name"];
            }
            set
            {
                this["Name"] = value;
            }
        }

        public string Description
        {
            get
            {
                return (string)this["Description"];
            }
            set
            {
                this["Description"] = value;
            }
        }
        #endregion

        /// <summary>
        /// Create a wrapper for the COM object
        /// </summary>
        /// <remarks>
        /// In order to support for MediaClient (DPool) also
        /// this methods takes and returns just objects.
        /// </remarks>
        /// <param name="o">The com object to wrap</param>
        /// <returns>The wrapper object</returns>
        static internal object CreateObject(object o)
        {
            // Returns object rather than Acl so that it fits callers that deal in plain objects;
            // null input stays null.
            if (o == null)
            {
                return null;
            }
            return new Acl(o);
        }
	}
}
