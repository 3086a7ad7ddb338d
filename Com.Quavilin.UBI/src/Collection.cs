/*
 * Wraps a native handle list in a UBICollection and exposes it as a typed, enumerable sequence.
 * Each indexer access creates a fresh T from the item handle, using T's non-public IntPtr
 * constructor found by reflection. Count reads straight from the native list. Dispose, or the
 * finalizer, releases the list once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Com.Quavilin.UBI
{
	///<summary>
	/// UBICollection is a helper object for Collection Class
	///</summary>
	public class Collection<T> : IEnumerable<T> where T : UBIObject
	{
		UBICollection collection;
		bool isDisposed = false;
		
		///<summary>
		///direct collection initialization with native handle array *coll
		///</summary>
		internal Collection ( System.IntPtr  coll )
		{
			collection = new UBICollection( coll );
		}

		///<summary>
		///Destructor
		///</summary>
		~Collection()
		{
			Dispose();
		}

		/// <summary>
		/// Gets an IEnumerator that will iterate over the collection
		/// </summary>
		/// <returns></returns>
		public IEnumerator<T> GetEnumerator()
		{
			return new Enumerator<T>(this);
		}

		/// <summary>
		/// see IEnumerable&lt;T&gt;.GetEnumerator()
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new Enumerator<T>(this);
		}

		/// <summary>
		/// Indexer to return the baseobject with the given index
		/// </summary>
		/// <param name="i">the index of the object</param>
		/// <returns>returns the object created, when T is the object type</returns>
		public T this[ int i ]
		{
			get {
				object[] prms = { collection.GetItemObject(i) };
				// Only non-public constructors are searched, because the flags leave out
				// BindingFlags.Public.
				ConstructorInfo[] ci = typeof ( T ).GetConstructors( BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance );

				foreach ( ConstructorInfo c in ci )
				{
					if ( c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType == typeof( IntPtr ) )
						return (T) c.Invoke( prms );
				}
				// Returns null when T has no constructor that takes a single IntPtr.
				return null;
			}
		}

		/// <summary>
		/// Release ressources
		/// </summary>
		public void Dispose() 
		{
			if (!isDisposed) 
			{
				// Releases the native list. The flag below makes repeated calls, including the
				// finalizer's, do nothing.
				collection.Dispose();
				collection = null;
				isDisposed = true;
			}
		}

		/// <summary>
		/// the number of elmemts in the collection
		/// </summary>
		public int Count
		{
			get
			{				
				return collection.GetCount();
			}
		}

	}
}
