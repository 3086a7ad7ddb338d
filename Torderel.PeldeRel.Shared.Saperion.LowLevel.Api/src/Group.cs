/*
 * Wraps a user group so that its role, name, full name and description can be read and written by
 * name on the late-bound object, and its member users and subgroups added or removed through
 * invoked methods. Users and Groups are read only here and come back as single strings. No setter
 * or Add/Remove call here invokes Save, so a caller calls Save itself once its changes are made.
 */
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class Group : LateBoundComObject, IGroup
    {
        public Group(object o)
            : base(o)
        {
        }

        public string Role
        {
            // The cast is a reference cast, so a null property value comes back as null instead of
            // throwing.
            get { return (string) this["Role"]; }
            set { this["Role"] = value; }
        }

        public string Name
        {
            get { return (string) this["Name"]; }
            set { this["Name"] = value; }
        }

        public string FullName
        {
            get { return (string) this["FullName"]; }
            set { this["FullName"] = value; }
        }

        public string Description
        {
            get { return (string) this["Description"]; }
            set { this["Description"] = value; }
        }

        /// <summary>
        /// No setter is offered; AddUser and RemoveUser are the members here that target users.
        /// </summary>
        public string Users
        {
            get { return (string) this["Users"]; }
        }

        public string Groups
        {
            get { return (string) this["Groups"]; }
        }

        public void Save()
        {
            Invoke("Save");
        }

        public void AddUser(string userName)
        {
            Invoke("AddUser", userName);
        }

        public void AddGroup(string groupName)
        {
            Invoke("AddGroup", groupName);
        }

        public void RemoveUser(string userName)
        {
            Invoke("RemoveUser", userName);
        }

        public void RemoveGroup(string groupName)
        {
            Invoke("RemoveGroup", groupName);
        }

        /// <summary>
        /// Null in gives null out, so callers can pass a possibly empty COM reference straight
        /// through.
        /// </summary>
        public static IGroup CreateObject(object o)
        {
            return o == null ? null : new Group(o);
        }

        /// <summary>
        /// Identical to CreateObject, but it returns object, so it fits wherever a delegate that
        /// returns object is needed.
        /// </summary>
        public static object CreateObjectAsObj(object o)
        {
            return o == null ? null : new Group(o);
        }
    }
}
