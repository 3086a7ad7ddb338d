/*
 * Wraps a late-bound COM user object, passing each property read or write straight to the member
 * of that name with no recording, and forwarding Save, AddGroup and RemoveGroup as COM method
 * calls.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	public class User:LateBoundComObject,IUser
	{
		public User( object o )
			: base( o )
		{
		}

		#region IUser Members

		public string Groups
		{
			get {
				return (string) this["Groups"];
			}
		}

		public string Name
		{
			get {
				return (string) this["Name"];
			}

			set {
				this["Name"] = value;
			}
		}

		public string Fullname
		{
			get {
				return (string) this["Fullname"];
			}

			set {
				this["Fullname"] = value;
			}
		}

		public bool OsSynchr
		{
			get {
				return (bool) this["OSSynchr"];
			}

			set {
				this["OSSynchr"] = value;
			}
		}

		public string Description
		{
			get {
				return (string) this["Description"];
			}

			set {
				this["Description"] = value;
			}
		}

		public string EMail
		{
			get {
				return (string) this["EMail"];
			}

			set {
				this["EMail"] = value;
			}
		}

		public string Id
		{
			get {
				// ToString accepts any non-null boxed type for the ID, but a null value throws
				// NullReferenceException.
				return this["ID"].ToString();
			}

			set {
				this["ID"] = value;
			}
		}

		public long DfPresent
		{
			get {
				// Goes through text, so a boxed int, long or numeric string all parse; a
				// non-numeric value throws FormatException.
				return long.Parse( this["DFPresent"].ToString() );
			}

			set {
				// Writes the long as given, while the getter accepts whatever type the COM object
				// hands back.
				this["DFPresent"] = value;
			}
		}

		public void Save()
		{
			Invoke( "Save" );
		}

		public string Password
		{
			get {
				return (string) this["Password"];
			}

			set {
				this["Password"] = value;
			}
		}

		public void AddGroup( string group )
		{
			Invoke( "AddGroup",group );
		}

		public void RemoveGroup( string group )
		{
			Invoke( "RemoveGroup",group );
		}

		public bool PasswordRequired
		{
			get {
				return (bool) this["PasswordRequired"];
			}

			set {
				this["PasswordRequired"] = value;
			}
		}

		#endregion

		#region Dynamically create API object

		public static IUser CreateObject( object o )
		{
			if( o == null ) {
				return null;
			}
			return new User( o );
		}

		/// <summary>
		/// Same null handling as CreateObject, but returns the wrapper typed as object instead of
		/// IUser.
		/// </summary>
		public static object CreateObjectAsObj( object o )
		{
			if( o == null ) {
				return null;
			}
			return new User( o );
		}

		#endregion
	}
}
