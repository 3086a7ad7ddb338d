/*
 * Wraps a COM object behind late-bound reflection calls so that subclasses can read and write its
 * properties and call its methods by name. A wrapper either creates a fresh instance from a ProgID
 * or a type, or adopts an object it is given. After that, every call goes through
 * Type.InvokeMember on the stored type and instance. The two fields are the wrapper's whole state:
 * a null instance marks it as disposed, and every member call checks for that first.
 * ResetNativeObject swaps in a new instance of the same type, and AsNativeInterface lets sibling
 * code unwrap a wrapper so the raw object can be passed back into COM calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
/// <summary>
/// Abstracts the invocation of members of the COM-object.
/// </summary>
/// <remarks>Only the abstraction of the underlying MS-COM actions
/// are subject of this class. Behavioral aspects are dealt with
/// in descendent classes, which are actual COM wrapper classes.</remarks>
    public class LateBoundComObject : IDisposable, INativeObjectSupplier
    {
        /// <summary>
        /// Type against which every member name is resolved; Dispose clears it along with obj, and
        /// ResetNativeObject restores it afterwards.
        /// </summary>
        private Type type;
        /// <summary>
        /// The wrapped instance; null means disposed, which makes ThrowIfDisposed reject every
        /// later member call.
        /// </summary>
        private object obj;

    #region Construction

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="LateBoundComObject"/> class with a new instance
        /// of the specified COM-type.
        /// </summary>
        /// <param name="progId">The programmatic identifier of the COM-type.</param>
        protected LateBoundComObject(string progId):this(GetTypeFromProgId(progId))
        {
        }

        /// <summary>
        /// The class registered under the ProgID. Where the platform has no COM (Mono), the class
        /// is a managed one marked with that ProgID, in the assembly named after the ProgID's
        /// library part (the text before the first dot, in any case) in this library's folder.
        /// </summary>
        private static Type GetTypeFromProgId(string progId)
        {
            try
            {
                return Type.GetTypeFromProgID(progId, true);
            }
            catch (NotImplementedException)
            {
                var library = progId.Split('.')[0] + ".dll";
                var folder = Path.GetDirectoryName(typeof(LateBoundComObject).Assembly.Location);
                var file = Directory.GetFiles(folder, "*.dll").FirstOrDefault(f => string.Equals(Path.GetFileName(f), library, StringComparison.OrdinalIgnoreCase));
                var type = file == null ? null : Assembly.LoadFrom(file).GetTypes().FirstOrDefault(t =>
                    t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(a => string.Equals(a.Value, progId, StringComparison.OrdinalIgnoreCase)));
                if (type == null)
                {
                    throw new COMException("Class not registered: " + progId, unchecked((int)0x80040154));
                }
                return type;
            }
        }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="LateBoundComObject"/> class with a new instance
        /// of the specified COM-type.
        /// </summary>
        /// <param name="t">The COM-type.</param>
        protected LateBoundComObject(Type t)
        {
            // A null type would leave nothing to create; the ProgID overload passes true to
            // GetTypeFromProgID, so an unregistered ProgID throws there instead of arriving here
            // as null.
            if (t == null)
            {
                throw new ArgumentNullException("t");
            }
            type = t;
            // The instance is created at once, so construction itself fails if the COM class
            // cannot be instantiated.
            obj = Activator.CreateInstance(t);
        }


        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="LateBoundComObject"/> class wrapping the specified object.
        /// </summary>
        /// <param name="o">The object to wrapped.</param>
        protected LateBoundComObject(object o)
        {
            if ( o == null )
            {
                throw new ArgumentNullException("o");
            }
            // Adopts the given object without creating anything; its runtime type becomes the
            // binding target for all later calls.
            type = o.GetType();
            obj = o;
        }

        /// <summary>
        /// Ensures construction
        /// </summary>
        /// <remarks>This is to fake
        /// that we construct the real objects when needed.</remarks>
        public void AssureValid()
        {
            // Creates an instance of the stored type only when none is held; otherwise the call
            // does nothing.
            if (obj == null)
            {
                obj = Activator.CreateInstance(type);
            }
        }

    #endregion Construction

    #region Invoking methods, retrieving, setting and indexed fields of the COM-object

        /// <summary>
        /// Invokes the method with the specified parameters on the wrapped COM-object. 
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>The return value of the invocation.</returns>
        protected object Invoke(
            string methodName, 
            params object[] args)
        {
            ThrowIfDisposed();

            // The method is resolved by name on obj at call time, so a misspelt or missing member
            // shows up only when called, as an exception thrown by InvokeMember.
            return type.InvokeMember
                (methodName, BindingFlags.InvokeMethod, null, obj, args);
        }

        protected object InvokeWithProperty(
            string methodName, 
            params object[] args)
        {
            ThrowIfDisposed();

			// Both flags are set so that the member is reached whether the object exposes it as a
			// method or as a property getter.
			return type.InvokeMember(
				methodName, 
                BindingFlags.InvokeMethod|BindingFlags.GetProperty, 
				null, 
				obj, 
				args
				);
        }


		/// <summary>
		/// Distributes call to the wrapped object 
		/// processing parameters specified by ref.
		/// </summary>
		/// <param name="methodName"></param>
		/// <param name="args"></param>
		/// <param name="byRefFlags"></param>
		/// <returns></returns>
		protected object Invoke(
			string methodName,
			object[] args,
            bool[] byRefFlags
			) 
		{
            ThrowIfDisposed();

			// One modifier slot per flag, and byRefFlags must not be null. For example, args {a,
			// b} with flags {false, true} passes b by reference, and InvokeMember writes its
			// returned value back into args[1], where the caller reads it.
			ParameterModifier modifier = new ParameterModifier(byRefFlags.GetLength(0));


            int i = 0;
			for (; i <= byRefFlags.GetUpperBound(0); i++)
			{
				modifier[i] = byRefFlags[i];
			}
			return type.InvokeMember(
				methodName,
				BindingFlags.InvokeMethod,
				null,
				obj,
				args,
				new ParameterModifier[] {modifier},
				null,
				null
				);
		}



        /// <summary>
        /// Gets or sets the property value with the specified sender.
        /// </summary>
        /// <value>Name of the property.</value>
        protected object this[string propertyName]
        {
            get
            {
                ThrowIfDisposed();

                // Null args reads a plain property that takes no arguments.
                return type.InvokeMember
                    (propertyName, BindingFlags.GetProperty, null, obj, null);
            }


            set
            {
                ThrowIfDisposed();

                // The setter passes the new value as the only argument.
                type.InvokeMember
                    (propertyName, BindingFlags.SetProperty, null, obj, new object[]{ value } );
            }
        }

        /// <summary>
        /// Gets or sets the property value with the specified sender.
        /// </summary>
        /// <value>Name of the property.</value>
        protected object Property(string propertyName, params object[] args)
        {
            ThrowIfDisposed();

			// Any args are passed as property indices, which reads a parameterized property such
			// as an indexed item.
			return type.InvokeMember(
					propertyName, 
					BindingFlags.GetProperty, 
					null, 
					obj, 
					args);
        }


        /// <summary>
        /// Gets or sets the property value with the specified sender.
        /// the field is passed as an argument
        /// </summary>
        /// <value>Name of the property.</value>
        protected object InvokeIndexField(
            string propertyName, 
            int index)
        {
            ThrowIfDisposed();

            // The int index is boxed into a one-element argument array, so this reads
            // propertyName[index].
            return type.InvokeMember
                (propertyName, BindingFlags.GetProperty, null, obj, new object[1] { index } );
        }
    #endregion

        /// <summary>
        /// Unwraps a wrapper to its raw instance. It returns null for null input, for any object
        /// that is not a LateBoundComObject, and for a disposed wrapper.
        /// </summary>
        internal static object AsNativeInterface(object comProxy)
        {
            object result = null;

            if ( comProxy != null)
            {
                LateBoundComObject lbo = comProxy as LateBoundComObject;
                if ( lbo != null)
                {
                    result = lbo.obj;
                }
            }

            return result;
        }

        private void ThrowIfDisposed()
        {
            if (obj == null)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }
       #region IDisposable Members

       public void Dispose()
       {
           Dispose(true);
           GC.SuppressFinalize(this);
       }

        /// <summary>
        /// Releases the com object
        /// </summary>
        /// <param name="disposing">if <c>true</c> it is disposed
        /// via user code</param>
        protected virtual void Dispose(bool disposing)
        {
            // Takes effect once: after the first pass obj is null, so later calls do nothing.
            if (obj != null)
            {
                // For COM objects only the references are dropped. IDisposable is honoured only
                // for managed objects, and only when the call comes from Dispose().
                if (disposing && !type.IsCOMObject)
                {
                    IDisposable disposable = obj as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

				// Clearing both fields makes every later member call throw
				// ObjectDisposedException.
				type = null;
                obj = null;
            }
        }

       #endregion

        #region INativeObjectSupplier Members

        public object NativeObject
        {
            get
            {
                // Returns null after disposal.
                return obj;
            }
        }

        public void ResetNativeObject()
        {
            // type is saved first because Dispose(true) clears it.
            Type t = type;
            if (t != null)
            {
                try
                {
                    try
                    {
                    Dispose(true);
                }
                catch (Exception ex)
                {
                    // Exceptions that DmsExceptionHelper.IsSystemException accepts are rethrown;
                    // all others raised during disposal are swallowed so that the reset can
                    // continue.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                }
					// Restores the saved type and creates a fresh instance. If creation fails, the
					// exception reaches the caller, type is set but obj stays null, so the
					// wrapper then behaves as disposed.
					type = t;
					obj = Activator.CreateInstance(t);
				}
                catch (Exception ex)
                {
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }
                    throw;
                }
            }
        }
        #endregion
    }

}
