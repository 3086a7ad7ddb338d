/*
 * Wraps one native archive document object and forwards each operation to a native function,
 * passing the object's handle hObj. Every wrapper has the same shape: the native call runs inside
 * a try block that turns any managed exception into a UBIRTException, and a return code other than
 * ERR_OK becomes a UBIRCException whose message ErrText reads from the same object. String getters
 * fill a StringBuilder sized by defaultBufferSize and may retry once with the size the native side
 * reports. Methods that yield new native objects wrap the returned handle in Document, Cursor,
 * Frame or a collection type. Many overloads only supply fixed default arguments and otherwise
 * behave exactly like their full form.
 */
using System;
using System.Text;

namespace Com.Quavilin.UBI
{
	public partial class Document:UBIObject
	{
		/// <summary>
		/// Wraps a handle that already exists on the native side instead of creating a new native
		/// document. Clone, Clone2 and CreateLink use it so the returned Document refers to the
		/// object their native call produced.
		/// </summary>
		internal Document (IntPtr handle)
			:base(handle)
		{
		}
		
		/// <summary>
		/// Runs when the garbage collector finalizes an instance, routing cleanup through Dispose.
		/// Because finalizers run on the finalizer thread, whatever Dispose does must be valid
		/// there.
		/// </summary>
		~Document ()
		{
			Dispose();
		}

		/// <summary>
		/// Static so it can run inside the base constructor call of the public constructor, before
		/// any instance exists. It returns the new native handle only when the native call reports
		/// ERR_OK; every other outcome throws.
		/// </summary>
		static IntPtr create()
		{
			// Starts as IntPtr.Zero, but that value is never returned: a thrown call or a non-OK
			// code both leave the method by exception.
			IntPtr	handle		= IntPtr.Zero;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_createObject(out handle);
			}
			catch (Exception e)
			{
				// An exception from the interop call itself, such as a library or entry point that
				// cannot be loaded, is rethrown as UBIRTException. The message is the full
				// ToString text, which includes the exception type and stack trace.
				throw new UBIRTException(e.ToString());
			}
			
			// A fixed message is used here instead of ErrText, because ErrText needs an object
			// handle and none exists yet.
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, "unnable to create Document object");
			
			return handle;
		}
		/// <summary>
		/// Creates a fresh native document through create and hands its handle to the base class.
		/// If creation fails, the exception escapes from the constructor, so no half-built Document
		/// reaches the caller.
		/// </summary>
		public 	Document() : base(create())
		{
			
		}
		
		/// <summary>
		/// logMode is forwarded unchanged; the native library alone decides which values it accepts
		/// and what they mean.
		/// </summary>
		public	void	SetLogMode(int	logMode)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_setLogMode(hObj, logMode);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			// ErrText runs only on this failing path and reads the error text from the same
			// object, so the exception carries both the code and the library's description.
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Returns the native error code directly, without the try/catch and ERR_OK check the other
		/// wrappers use. An interop failure here therefore surfaces as the original exception
		/// instead of a UBIRTException.
		/// </summary>
		public	UBIReturnCode	ErrNo()
		{
			return UBIDoc_ErrNo(hObj);
		}
		
		
		/// <summary>
		/// Reads the native error text for this object. Every other wrapper calls it right after a
		/// non-OK return code to fill the UBIRCException message.
		/// </summary>
		public	string	ErrText()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				// bufferSize is passed as the capacity of bufferStr, and realBufferSize receives
				// the size the native side reports for the full text.
				retVal	= UBIDoc_ErrText(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					// The retry happens only when the native side reported both a failure and a
					// needed size larger than the buffer. For example, with capacity 100 and a
					// reported 150, the builder is rebuilt with capacity 150, the call is repeated
					// once, and the second return code decides success. A text that fits, or an
					// ERR_OK return, skips this step.
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_ErrText(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, "unable to read Document error text");
			
			// Returns whatever the native side wrote into the builder; an empty error text gives
			// an empty string, not null.
			return bufferStr.ToString();
		}
		
		
		/// <summary>
		/// Reads the document's access control setting as text, using the same two-step buffer
		/// pattern as ErrText: one call with defaultBufferSize, then at most one retry with the
		/// reported size.
		/// </summary>
		public	string	GetACL()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getACL(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					// The retry reuses the same handle and only swaps in the larger builder, so
					// both attempts ask for the same value.
					retVal	= UBIDoc_getACL(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		/// <summary>
		/// aclName is forwarded unchanged; nothing is checked on the managed side, so an unknown or
		/// empty name is left for the native call to accept or reject through its return code.
		/// </summary>
		public	void	SetACL(string aclName)

		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_setACL(hObj, aclName);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// persistent is converted to 1 or 0 because the native function takes an integer flag;
		/// initValue and arrayIndex pass through unchanged.
		/// </summary>
		public	void	AddProperty(string	propName,	bool	persistent,	string	initValue,	int	arrayIndex)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_AddProperty(hObj, propName, persistent?1:0, initValue, arrayIndex);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Same as the four-argument form with an empty string as the initial value.
		/// </summary>
		public	void	AddProperty(string	propName,	bool	persistent,	int	arrayIndex)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_AddProperty(hObj, propName, persistent?1:0, "", arrayIndex);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Same as the four-argument form with arrayIndex 0.
		/// </summary>
		public	void	AddProperty(string	propName,	bool	persistent,	string	initValue)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_AddProperty(hObj, propName, persistent?1:0, initValue, 0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Applies both defaults: an empty initial value and arrayIndex 0. AddProperty("x", true)
		/// therefore sends "x", 1, "", 0.
		/// </summary>
		public	void	AddProperty(string	propName,	bool	persistent)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_AddProperty(hObj, propName, persistent?1:0, "", 0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Mirrors AddProperty argument for argument but calls UBIDoc_AddPropertyU. The overloads
		/// below use the same defaults as the AddProperty overloads.
		/// </summary>
		public	void	AddPropertyU(string	propName,	bool	persistent,	string	initValue,	int	arrayIndex)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_AddPropertyU(hObj, propName, persistent?1:0, initValue, arrayIndex);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Same as the full AddPropertyU with an empty initial value.
		/// </summary>
		public	void	AddPropertyU(string	propName,	bool	persistent,	int	arrayIndex)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_AddPropertyU(hObj, propName, persistent?1:0, "", arrayIndex);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Same as the full AddPropertyU with arrayIndex 0.
		/// </summary>
		public	void	AddPropertyU(string	propName,	bool	persistent,	string	initValue)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_AddPropertyU(hObj, propName, persistent?1:0, initValue, 0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Sends an empty initial value and arrayIndex 0, so AddPropertyU("x", false) becomes "x",
		/// 0, "", 0.
		/// </summary>
		public	void	AddPropertyU(string	propName,	bool	persistent)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_AddPropertyU(hObj, propName, persistent?1:0, "", 0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// tableName and folderId are forwarded unchanged. Success is signalled only by the absence
		/// of an exception; no value comes back.
		/// </summary>
		public	void	AddToFolder(string	tableName, string	folderId)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_addToFolder(hObj, tableName, folderId);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Returns the native text as is, without parsing it into a DateTime, so callers receive
		/// exactly the string the library formats.
		/// </summary>
		public	string	GetALArchDate()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getALArchDate(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getALArchDate(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		
		/// <summary>
		/// A separate native call from GetALArchDate, so reading date and time takes two calls and
		/// two possible failure points.
		/// </summary>
		public	string	GetALArchTime()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getALArchTime(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getALArchTime(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		/// <summary>
		/// uid is forwarded unchanged to the native delete.
		/// </summary>
		public	void	ALDelete(string	uid)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_ALDelete(hObj, uid);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		public	void	ALDelete()
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				// Passes an empty string as the uid, so any meaning of an empty uid is decided by
				// the native side.
				retVal	= UBIDoc_ALDelete(hObj, "");
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Returns the status as native text, with the same buffer and retry pattern as ErrText.
		/// </summary>
		public	string	GetALDocStatus()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getALDocStatus(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getALDocStatus(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		
		/// <summary>
		/// Returns the document type as native text, with the same buffer and retry pattern as
		/// ErrText.
		/// </summary>
		public	string	GetALDocType()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getALDocType(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getALDocType(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		
		/// <summary>
		/// basket, docType and mask are forwarded unchanged. The call returns nothing on success,
		/// so any result lives in the native object.
		/// </summary>
		public	void	ALGetCurrentDoc(int basket, string	docType,	string	mask)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_ALGetCurrentDoc(hObj, basket, docType, mask);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Same argument handling as ALGetCurrentDoc, with fileName in place of the mask.
		/// </summary>
		public	void	ALGetCurrentDocFiles(int basket, string	docType,	string	fileName)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_ALGetCurrentDocFiles(hObj, basket, docType, fileName);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// delete is converted to 1 or 0 for the native integer flag; fileName and docType pass
		/// through unchanged.
		/// </summary>
		public	void	ALInsertFile(string	fileName,	string	docType, bool delete)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_ALInsertFile(hObj, fileName, docType, delete?1:0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Reads ALLastFN as native text, with the same buffer and retry pattern as ErrText.
		/// </summary>
		public	string	GetALLastFN()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getALLastFN(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getALLastFN(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		/// <summary>
		/// uid is forwarded unchanged to the native load.
		/// </summary>
		public	void	ALLoad(string	uid)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_ALLoad(hObj, uid);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		public	void	ALLoad()
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				// Passes an empty string as the uid, the same convention as the parameterless
				// ALDelete.
				retVal	= UBIDoc_ALLoad(hObj, "");
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// enable is converted to 1 or 0 for the native integer flag.
		/// </summary>
		public	void	EnableGetAllUIDs(bool	enable)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_enableGetAllUIDs(hObj, enable?1:0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Gets a native collection handle, wraps it in UBICollection and copies each item, index
		/// for index, into a new string array. A collection with zero items gives an empty array,
		/// not null.
		/// </summary>
		public	string[]	GetAllUIDs()
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getAllUIDs(hObj, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			UBICollection	coll	= new UBICollection(handle);
			string[]	resColl		= new string[coll.GetCount()];
			// The count is read once to size the array and again on every loop test, so the two
			// readings must agree for every index to stay inside resColl.
			for(int i=0;i<coll.GetCount();i++)
				resColl[i]	= coll.GetItemString(i);
			return resColl;
		}
		
		/// <summary>
		/// Returns the integer the native call writes into retc; because any failure throws,
		/// callers never see the initial 0 from a failed call.
		/// </summary>
		public	int		GetALRetc()
		{
			int			retc		= 0;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_getALRetc(hObj, out retc);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());

			return retc;
		}
		
		/// <summary>
		/// fileName is forwarded unchanged to the native save.
		/// </summary>
		public	void	ALSave(string	fileName)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_ALSave(hObj, fileName);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Returns the identifier as native text, with the same buffer and retry pattern as
		/// ErrText.
		/// </summary>
		public	string	GetALUID()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getALUID(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getALUID(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		/// <summary>
		/// uid is forwarded unchanged. Nothing is checked on the managed side, so an empty or
		/// malformed value is left to the native return code.
		/// </summary>
		public	void	SetALUID(string	uid)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_setALUID(hObj, uid);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Takes no arguments and returns nothing; success is the absence of an exception.
		/// </summary>
		public	void	Analyze()
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_Analyze(hObj);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// From here on the local names swap roles: retVal holds the value the native call delivers
		/// and res holds the return code. The size is returned as the int the library writes.
		/// </summary>
		public	int	GetArchivedSize()
		{
			int			retVal		= 0;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_getArchivedSize(hObj, out retVal);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			
			return retVal;
		}
		
		/// <summary>
		/// rights and matchkind are forwarded unchanged. The returned handle is wrapped in
		/// Collection&lt;UserInfo&gt; without being read here.
		/// </summary>
		public	Collection<UserInfo>	GetAuthorizedUsers(string rights,	int	matchkind)
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_getAuthorizedUsers(hObj, rights, matchkind, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Collection<UserInfo> (handle);
		}
		
		/// <summary>
		/// local is converted to 1 or 0. Only a native result of exactly 1 counts as true; 0 and
		/// every other value give false.
		/// </summary>
		public	bool	CanRender(string	format, bool local)
		{
			int			retVal		= 0;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_CanRender(hObj, format, local?1:0, out retVal);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return retVal == 1;
		}
		
		/// <summary>
		/// Same as CanRender(format, false): the local flag is sent as 0.
		/// </summary>
		public	bool	CanRender(string	format)
		{
			int			retVal		= 0;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_CanRender(hObj, format, 0, out retVal);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return retVal == 1;
		}
		
		/// <summary>
		/// Builds a Cursor around whatever handle the native call produced, whatever value
		/// wantCursor has. The caller decides how to treat the returned Cursor when false was
		/// requested.
		/// </summary>
		public	Cursor	Categorize(string	profile, int minRelevance, bool wantCursor)
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_Categorize(hObj, profile, minRelevance, wantCursor?1:0, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Cursor (handle);
		}
		
		/// <summary>
		/// Uses a fixed minRelevance of 30 and passes wantCursor through as 1 or 0.
		/// </summary>
		public	Cursor	Categorize(string	profile, bool wantCursor)
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_Categorize(hObj, profile, 30, wantCursor?1:0, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Cursor (handle);
		}
		
		/// <summary>
		/// Always requests a cursor by sending 1, and passes minRelevance through.
		/// </summary>
		public	Cursor	Categorize(string	profile, int minRelevance)
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_Categorize(hObj, profile, minRelevance, 1, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Cursor (handle);
		}
		
		/// <summary>
		/// Applies both defaults, so Categorize("p") sends the same arguments as Categorize("p",
		/// 30, true).
		/// </summary>
		public	Cursor	Categorize(string	profile)
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_Categorize(hObj, profile, 30, 1, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Cursor (handle);
		}
		
		/// <summary>
		/// rights is forwarded unchanged. Only a native result of exactly 1 grants access here; any
		/// other value returns false.
		/// </summary>
		public	bool	CheckAccess(string	rights)
		{
			int			retVal		= 0;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_CheckAccess(hObj, rights, out retVal);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return retVal == 1;
		}
		
		/// <summary>
		/// elem is passed on both attempts, so a retry with a larger buffer asks about the same
		/// element.
		/// </summary>
		public	string	GetCheckedBy(int	elem)
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getCheckedBy(hObj, elem, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getCheckedBy(hObj,elem,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		/// <summary>
		/// Same as GetCheckedBy(0).
		/// </summary>
		public	string	GetCheckedBy()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getCheckedBy(hObj, 0, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getCheckedBy(hObj,0,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		/// <summary>
		/// elem is forwarded unchanged to the native check-in.
		/// </summary>
		public	void	CheckIn(int	elem)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_CheckIn(hObj, elem);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Same as CheckIn(0); CheckOut, GetCheckedBy and GetCheckRootUID use the same element 0 in
		/// their parameterless forms.
		/// </summary>
		public	void	CheckIn()
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_CheckIn(hObj, 0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Returns the int the native call writes, unchanged.
		/// </summary>
		public	int	CheckIndex()
		{
			int			retVal		= 0;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_CheckIndex(hObj, out retVal);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			
			return retVal;
		}
		
		/// <summary>
		/// elem is forwarded unchanged to the native check-out.
		/// </summary>
		public	void	CheckOut(int	elem)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_CheckOut(hObj, elem);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Same as CheckOut(0).
		/// </summary>
		public	void	CheckOut()
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_CheckOut(hObj, 0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// elem is passed on both attempts, so a retry reads the root uid of the same element.
		/// </summary>
		public	string	GetCheckRootUID(int	elem)
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getCheckRootUID(hObj, elem, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getCheckRootUID(hObj,elem,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		/// <summary>
		/// Same as GetCheckRootUID(0).
		/// </summary>
		public	string	GetCheckRootUID()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getCheckRootUID(hObj, 0, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getCheckRootUID(hObj,0,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		/// <summary>
		/// Wraps the clone's native handle in a new Document through the internal constructor. The
		/// result is a separate managed object with its own finalizer, independent of this one.
		/// </summary>
		public	Document	Clone()
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_Clone(hObj, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Document (handle);
		}
		
		/// <summary>
		/// keepWorkflow is converted to 1 or 0; otherwise this works like Clone.
		/// </summary>
		public	Document	Clone2(bool keepWorkflow)
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_Clone2(hObj, keepWorkflow?1:0, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Document (handle);
		}
		
		/// <summary>
		/// Only a native value of exactly 1 reads as closed; any other value returns false.
		/// </summary>
		public	bool	GetClosed()
		{
			int			retVal		= 0;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_getClosed(hObj, out retVal);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return retVal == 1;
		}
		
		/// <summary>
		/// closed is sent as 1 or 0, matching the value GetClosed treats as true.
		/// </summary>
		public	void	SetClosed(bool	closed)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_setClosed(hObj, closed?1:0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// basket and user are forwarded unchanged, and autoMode is converted to 1 or 0.
		/// </summary>
		public	void	Copy(int basket,string user, bool autoMode)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_Copy(hObj, basket, user, autoMode?1:0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		
		/// <summary>
		/// Same as Copy(basket, user, false): autoMode is sent as 0.
		/// </summary>
		public	void	Copy(int basket,string user)
		{
			UBIReturnCode	retVal	= UBIReturnCode.ERR_OK;
			
			try
			{
				retVal	= UBIDoc_Copy(hObj, basket, user, 0);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
		}
		
		/// <summary>
		/// Returns the copy type as the raw int the native call writes; no mapping to an enum
		/// happens here.
		/// </summary>
		public	int	GetCopyType()
		{
			int			retVal		= 0;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_getCopyType(hObj, out retVal);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			
			return retVal;
		}
		
		
		/// <summary>
		/// frameType is forwarded unchanged, and the resulting native handle is wrapped in a new
		/// Frame.
		/// </summary>
		public	Frame	CreateFrame(int frameType)
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_createFrame(hObj, frameType, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Frame (handle);
		}
		
		/// <summary>
		/// Wraps the handle from the native link call in a new Document, so a link is used through
		/// the same API as any other document.
		/// </summary>
		public	Document	CreateLink()
		{
			IntPtr			handle		= IntPtr.Zero;
			UBIReturnCode	res		= UBIReturnCode.ERR_OK;

			try
			{
				res	= UBIDoc_CreateLink(hObj, out handle);
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (res != UBIReturnCode.ERR_OK)
				throw new UBIRCException(res, ErrText());

			return	new	Document (handle);
		}
		
		/// <summary>
		/// Returns the creation user as native text, with the same buffer and retry pattern as
		/// ErrText.
		/// </summary>
		public	string	GetCreationUser()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getCreationUser(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getCreationUser(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
		
		
		/// <summary>
		/// A separate native call from GetCreationUser, so the name and the id are fetched
		/// independently and either can fail alone.
		/// </summary>
		public	string	GetCreationUserId()
		{
			int 	bufferSize		= defaultBufferSize;
			int		realBufferSize	= 0;
			StringBuilder	bufferStr		= new StringBuilder(bufferSize);;
			UBIReturnCode	retVal		= UBIReturnCode.ERR_OK;

			try
			{
				retVal	= UBIDoc_getCreationUserId(hObj, bufferStr, bufferSize, out realBufferSize);

				// Und gleich den String correct erzeugen
				if (realBufferSize > bufferSize && retVal != UBIReturnCode.ERR_OK)
				{
					bufferSize = realBufferSize;
					bufferStr	= new StringBuilder(bufferSize);
					retVal	= UBIDoc_getCreationUserId(hObj,bufferStr, bufferSize, out realBufferSize);
				}
			}
			catch (Exception e)
			{
				throw new UBIRTException(e.ToString());
			}
			
			if (retVal != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retVal, ErrText());
			
			return bufferStr.ToString();
		}
	}
}
