/*
 * Wraps one native cursor handle and exposes its operations: moving through results, reading
 * documents and index lines, counting hits, importing and exporting data, deleting records,
 * rebuilding full-text data and showing results. Every public method follows the same path. It
 * passes the inherited handle hObj and the converted arguments to one native entry point. Any
 * exception thrown by the call itself is rethrown as a UBIRTException. Any return code other than
 * ERR_OK becomes a UBIRCException that carries the code and the text from ErrText. Methods that
 * return text use a two-pass buffer that grows once to the length the native side reports. Dispose
 * releases the handle only once, and the finalizer calls it too.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Com.Quavilin.UBI
{
	/// <summary>
	/// Each instance owns one native cursor handle, which it takes through the constructor. The
	/// inherited fields hObj, isDisposed and defaultBufferSize are shared by every method here.
	/// Overloads differ only in which native arguments they fix to constants, so a change to a
	/// default must be made in each overload that uses it.
	/// </summary>
	public class Cursor : UBIObject
	{

		/// <summary>
		/// The constructor is internal, so only code in this assembly can create a cursor from a
		/// raw handle. From then on the instance is responsible for releasing that handle in
		/// Dispose.
		/// </summary>
		internal Cursor(IntPtr handle) : base(handle)
		{
		}

		/// <summary>
		/// This entry point is called only from Dispose, and its return code is never checked.
		/// </summary>
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_releaseObject(IntPtr hObj);

		/// <summary>
		/// The finalizer makes sure the native handle is released even if the caller never disposes
		/// the cursor. The isDisposed guard in Dispose stops an explicit Dispose followed by
		/// finalization from releasing the handle twice.
		/// </summary>
		~Cursor()
		{
			this.Dispose();
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_setLogMode(IntPtr hObj, int logMode);

		/// <summary>
		/// The int is passed to the native side unchanged; nothing is validated here. Like every
		/// void wrapper in this class, the method returns normally only when the native code is
		/// ERR_OK.
		/// </summary>
		public void SetLogMode(int logMode)
		{
			// The code starts as ERR_OK, but it is always overwritten whenever the native call
			// returns; if the call throws instead, the catch block rethrows, so this value is
			// never checked.
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_setLogMode(hObj, logMode);
			}
			catch (Exception exp)
			{
				// Exceptions raised while making the interop call, for example when the DLL or
				// entry point cannot be loaded, are rewrapped with their full ToString text,
				// including the stack trace. The original exception object is not attached.
				throw new UBIRTException(exp.ToString());
			}
			// ErrText is called right after the failing call and before any other call on this
			// cursor, so the exception carries the text the native side gives at that moment.
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_ErrNo(IntPtr hObj);

		/// <summary>
		/// Returns the raw native code without turning it into an exception. Unlike the other
		/// wrappers it has no try/catch, so interop exceptions reach the caller unchanged.
		/// </summary>
		public UBIReturnCode ErrNo()
		{
			return UBICrs_ErrNo(hObj);
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_ErrText(IntPtr hObj, [Out] StringBuilder errText, int maxLng, out int effLng);

		/// <summary>
		/// Reads the error text into a buffer of defaultBufferSize characters. It asks again with a
		/// larger buffer only when the first call both fails and reports that it needs more room.
		/// </summary>
		public string ErrText()
		{
			int length = defaultBufferSize;
			StringBuilder errText = new StringBuilder(length);
			int effLng = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ErrText(hObj, errText, length, out effLng);
				// A retry happens only when effLng > length and the code is not ERR_OK. For
				// example, with a 256-character buffer, a report of effLng 300 with a failure code
				// makes a 300-character builder and calls again. A report of 300 with ERR_OK is
				// accepted as it is, and so is a failure that reports 200.
				if (!((effLng <= length) || (retCode == UBIReturnCode.ERR_OK)))
				{
					// The new capacity is exactly the reported effLng, and only the code from this
					// second call is checked afterwards. There is never a third attempt.
					length = effLng;
					errText = new StringBuilder(length);
					retCode = UBICrs_ErrText(hObj, errText, length, out effLng);
				}
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, retCode.ToString());
			// The text is whatever the native side wrote into the builder, up to its capacity.
			return errText.ToString();
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_AddTables(IntPtr hObj, IntPtr hDoc);

		/// <summary>
		/// hDoc.hObj is read inside the try block, so a null document causes a
		/// NullReferenceException, which is rethrown as a UBIRTException. Only the document's
		/// handle crosses the boundary.
		/// </summary>
		public void AddTables(Document hDoc)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_AddTables(hObj, hDoc.hObj);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Append(IntPtr hObj, IntPtr hDoc, int flags);

		/// <summary>
		/// The flags are passed through as a raw int. The shorter overload below fixes them to a
		/// constant.
		/// </summary>
		public void Append(Document hDoc, int flags)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Append(hObj, hDoc.hObj, flags);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// This overload behaves like Append(hDoc, flags) but with a fixed flag value.
		/// </summary>
		public void Append(Document hDoc)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				// The five ORed bits give 0x01 + 0x02 + 0x04 + 0x08 + 0x10 = 0x1F, or 31, which is
				// sent as flags.
				retCode = UBICrs_Append(hObj, hDoc.hObj, 0x001 | 0x002 | 0x004 | 0x008 | 0x010);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_BulkImport(IntPtr hObj, string csfName, string loaderFile, int threads, int fileMemMB);

		/// <summary>
		/// csfName and loaderFile are marshalled with the platform's default string conversion, and
		/// threads and fileMemMB are passed unchanged. The shorter overloads send 0 in place of
		/// whichever values they omit.
		/// </summary>
		public void BulkImport(string csfName, string loaderFile, int threads, int fileMemMB)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_BulkImport(hObj, csfName, loaderFile, threads, fileMemMB);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Same as the full overload with fileMemMB sent as 0.
		/// </summary>
		public void BulkImport(string csfName, string loaderFile, int threads)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_BulkImport(hObj, csfName, loaderFile, threads, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Same as the full overload with both threads and fileMemMB sent as 0.
		/// </summary>
		public void BulkImport(string csfName, string loaderFile)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_BulkImport(hObj, csfName, loaderFile, 0, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Close(IntPtr hObj);

		/// <summary>
		/// Close only calls the native close on the handle. It does not set isDisposed or release
		/// the handle, so Dispose is still needed afterwards.
		/// </summary>
		public void Close()
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Close(hObj);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_getCount(IntPtr hObj, out int count);

		/// <summary>
		/// Returns the value that the native call writes through its out parameter. A failure code
		/// throws instead, so the initial 0 is never returned after an error.
		/// </summary>
		public int GetCount()
		{
			int count = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_getCount(hObj, out count);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return count;
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_getDBName(IntPtr hObj, [Out] StringBuilder DBName, int maxLng, out int effLng);

		/// <summary>
		/// Uses the same two-pass buffer as ErrText: it grows to effLng only when the first call
		/// fails and reports more than defaultBufferSize characters.
		/// </summary>
		public string GetDBName()
		{
			int length = defaultBufferSize;
			StringBuilder DBName = new StringBuilder(length);
			int effLng = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_getDBName(hObj, DBName, length, out effLng);
				if (!((effLng <= length) || (retCode == UBIReturnCode.ERR_OK)))
				{
					length = effLng;
					DBName = new StringBuilder(length);
					retCode = UBICrs_getDBName(hObj, DBName, length, out effLng);
				}
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return DBName.ToString();
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_DeleteAll(IntPtr hObj);

		/// <summary>
		/// Makes a single native call with no confirmation step. What gets deleted is decided
		/// entirely on the native side for this cursor.
		/// </summary>
		public void DeleteAll()
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_DeleteAll(hObj);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_DeleteCurrent(IntPtr hObj);

		/// <summary>
		/// Acts on whatever position the cursor currently holds, so it depends on an earlier First,
		/// Last, Next or Prev call.
		/// </summary>
		public void DeleteCurrent()
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_DeleteCurrent(hObj);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_getDocument(IntPtr hObj, out IntPtr hDoc);

		/// <summary>
		/// Each call wraps the returned pointer in a new Document, so two calls give two separate
		/// wrapper objects.
		/// </summary>
		public Document GetDocument()
		{
			IntPtr nativeDoc = IntPtr.Zero;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_getDocument(hObj, out nativeDoc);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			// The Document is built only after the return code passes the check, so a failure
			// never produces a wrapper around an unset pointer.
			return new Document(nativeDoc);
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Export(IntPtr hObj, string csfName, int mode, int onlySearchData, string queryMask, int useMediaData);

		/// <summary>
		/// This is the full form; each bool becomes 1 or 0. The shorter overloads fill omitted
		/// arguments with mode 1, onlySearchData 0, queryMask "" and useMediaData 0.
		/// </summary>
		public void Export(string csfName, int mode, bool onlySearchData, string queryMask, bool useMediaData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, mode, onlySearchData ? 1 : 0, queryMask, useMediaData ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Same as the full overload with mode fixed to 1.
		/// </summary>
		public void Export(string csfName, bool onlySearchData, string queryMask, bool useMediaData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, 1, onlySearchData ? 1 : 0, queryMask, useMediaData ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Same as the full overload with an empty queryMask.
		/// </summary>
		public void Export(string csfName, int mode, bool onlySearchData, bool useMediaData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, mode, onlySearchData ? 1 : 0, "", useMediaData ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void Export(string csfName, bool onlySearchData, bool useMediaData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, 1, onlySearchData ? 1 : 0, "", useMediaData ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Same as the full overload with useMediaData sent as 0.
		/// </summary>
		public void Export(string csfName, int mode, bool onlySearchData, string queryMask)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, mode, onlySearchData ? 1 : 0, queryMask, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void Export(string csfName, bool onlySearchData, string queryMask)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, 1, onlySearchData ? 1 : 0, queryMask, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Same as the full overload with both onlySearchData and useMediaData sent as 0.
		/// </summary>
		public void Export(string csfName, int mode, string queryMask)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, mode, 0, queryMask, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void Export(string csfName, string queryMask)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, 1, 0, queryMask, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void Export(string csfName, int mode, bool onlySearchData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, mode, onlySearchData ? 1 : 0, "", 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void Export(string csfName, bool onlySearchData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, 1, onlySearchData ? 1 : 0, "", 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void Export(string csfName, int mode)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, mode, 0, "", 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// The smallest form sends mode 1, onlySearchData 0, an empty queryMask and useMediaData 0.
		/// </summary>
		public void Export(string csfName)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Export(hObj, csfName, 1, 0, "", 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_ExportUIDs(IntPtr hObj, string csfName, int mode, int onlySearchData, string queryMask, int useMediaData);

		/// <summary>
		/// Has the same argument layout and overload defaults as Export (mode 1, flags 0, queryMask
		/// ""), but calls the separate ExportUIDs entry point.
		/// </summary>
		public void ExportUIDs(string csfName, int mode, bool onlySearchData, string queryMask, bool useMediaData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, mode, onlySearchData ? 1 : 0, queryMask, useMediaData ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, bool onlySearchData, string queryMask, bool useMediaData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, 1, onlySearchData ? 1 : 0, queryMask, useMediaData ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, int mode, bool onlySearchData, bool useMediaData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, mode, onlySearchData ? 1 : 0, "", useMediaData ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, bool onlySearchData, bool useMediaData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, 1, onlySearchData ? 1 : 0, "", useMediaData ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, int mode, bool onlySearchData, string queryMask)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, mode, onlySearchData ? 1 : 0, queryMask, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, bool onlySearchData, string queryMask)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, 1, onlySearchData ? 1 : 0, queryMask, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, int mode, string queryMask)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, mode, 0, queryMask, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, string queryMask)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, 1, 0, queryMask, 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, int mode, bool onlySearchData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, mode, onlySearchData ? 1 : 0, "", 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, bool onlySearchData)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, 1, onlySearchData ? 1 : 0, "", 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		public void ExportUIDs(string csfName, int mode)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, mode, 0, "", 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// The smallest form sends the same defaults as Export(csfName): 1, 0, "" and 0.
		/// </summary>
		public void ExportUIDs(string csfName)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportUIDs(hObj, csfName, 1, 0, "", 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Filter(IntPtr hObj, int accessible);

		/// <summary>
		/// The bool is converted to 1 or 0 for the native call, and nothing is returned. Its effect
		/// can be seen through later navigation or counting calls.
		/// </summary>
		public void Filter(bool accessible)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Filter(hObj, accessible ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_First(IntPtr hObj, out int found);

		/// <summary>
		/// Returns true only when the native side writes exactly 1; 0 or any other value gives
		/// false. A not-found result is not an error and does not throw.
		/// </summary>
		public bool First()
		{
			int found = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_First(hObj, out found);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			// The comparison is with 1, not with non-zero, so a native value such as 2 counts as
			// not found.
			return found == 1;
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Hits(IntPtr hObj, out int hits, out int inPercent, out int available);

		/// <summary>
		/// The native call fills three out values, and they are passed to the CursorHits
		/// constructor in that order. The native 'available' value is stored in the local named
		/// pool.
		/// </summary>
		public CursorHits hits()
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			int hits = 0, inPercent = 0, pool = 0;
			try
			{
				retCode = UBICrs_Hits(hObj, out hits, out inPercent, out pool);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return new CursorHits(hits, inPercent, pool);
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Import(IntPtr hObj, string csfName, int handleDouble, out int errors);

		/// <summary>
		/// The returned number is the errors count reported by the native import. A non-zero count
		/// does not throw; only a return code other than ERR_OK does.
		/// </summary>
		public int Import(string csfName, int handleDouble)
		{
			int errors = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Import(hObj, csfName, handleDouble, out errors);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return errors;
		}

		/// <summary>
		/// Same as Import(csfName, handleDouble) with handleDouble sent as 0.
		/// </summary>
		public int Import(string csfName)
		{
			int errors = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Import(hObj, csfName, 0, out errors);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return errors;
		}

		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_getIndexLine(IntPtr hObj, string separator, [Out] StringBuilder indexLine, int maxLng, out int effLng);

		/// <summary>
		/// The separator is passed to the native side unchanged. The result uses the same two-pass
		/// buffer as ErrText: at most one retry, sized to effLng, and only after a failure code.
		/// </summary>
		public string GetIndexLine(string separator)
		{
			int length = defaultBufferSize;
			StringBuilder indexLine = new StringBuilder(length);
			int effLng = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_getIndexLine(hObj, separator, indexLine, length, out effLng);
				if (!((effLng <= length) || (retCode == UBIReturnCode.ERR_OK)))
				{
					length = effLng;
					indexLine = new StringBuilder(length);
					retCode = UBICrs_getIndexLine(hObj, separator, indexLine, length, out effLng);
				}
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return indexLine.ToString();
		}

		/// <summary>
		/// Identical to GetIndexLine(separator) with the separator fixed to "@".
		/// </summary>
		public string GetIndexLine()
		{
			int length = defaultBufferSize;
			StringBuilder indexLine = new StringBuilder(length);
			int effLng = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_getIndexLine(hObj, "@", indexLine, length, out effLng);
				if (!((effLng <= length) || (retCode == UBIReturnCode.ERR_OK)))
				{
					length = effLng;
					indexLine = new StringBuilder(length);
					retCode = UBICrs_getIndexLine(hObj, "@", indexLine, length, out effLng);
				}
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return indexLine.ToString();
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Last(IntPtr hObj, out int found);

		/// <summary>
		/// Follows the same found == 1 rule as First.
		/// </summary>
		public bool Last()
		{
			int found = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Last(hObj, out found);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return found == 1;
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_MakeReader(IntPtr hObj, IntPtr hPoolObj, String queryMask,
			string indexMask, int licenses, int exportRevisions, int useAccess, int delExportTable);

		/// <summary>
		/// hPoolObj is a raw IntPtr and is passed through unchanged; it is not unwrapped from an
		/// object, so the caller must supply a live handle. The three bools become 1 or 0, and
		/// licenses is sent unchanged.
		/// </summary>
		public void MakeReader(IntPtr hPoolObj, String queryMask,
			string indexMask, int licenses, bool exportRevisions, bool useAccess, bool delExportTable)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_MakeReader(hObj, hPoolObj, queryMask, indexMask, licenses,
					exportRevisions ? 1 : 0, useAccess ? 1 : 0, delExportTable ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Next(IntPtr hObj, int requested, out int skipped);

		/// <summary>
		/// Returns the skipped value that the native side reports for the requested step. The
		/// number is not compared with requested here, so the caller must check it to detect
		/// running off the end.
		/// </summary>
		public int Next(int requested)
		{
			int skipped = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Next(hObj, requested, out skipped);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return skipped;
		}

		/// <summary>
		/// Sends requested as 0 and returns the native skipped value.
		/// </summary>
		public int Next()
		{
			int skipped = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Next(hObj, 0, out skipped);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return skipped;
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Prev(IntPtr hObj, int requested, out int skipped);

		/// <summary>
		/// This is the backward counterpart of Next(requested), with the same skipped-count
		/// contract.
		/// </summary>
		public int Prev(int requested)
		{
			int skipped = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Prev(hObj, requested, out skipped);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return skipped;
		}

		/// <summary>
		/// Sends requested as 0, just as Next() does.
		/// </summary>
		public int Prev()
		{
			int skipped = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Prev(hObj, 0, out skipped);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return skipped;
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_PrintAll(IntPtr hObj, string options);

		/// <summary>
		/// The options string is passed through unchanged.
		/// </summary>
		public void PrintAll(string options)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_PrintAll(hObj, options);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Sends an empty options string.
		/// </summary>
		public void PrintAll()
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_PrintAll(hObj, "");
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_QualityAssurance(IntPtr hObj, int level, out int countOK);

		/// <summary>
		/// The level is sent unchanged, and the method returns countOK from the native side.
		/// </summary>
		public int QualityAssurance(int level)
		{
			int countOK = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_QualityAssurance(hObj, level, out countOK);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return countOK;
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_RebuildFullText(IntPtr hObj, out int errCount);

		/// <summary>
		/// The native out parameter is declared as errCount, and its value is returned here under
		/// the name count. A non-zero result therefore reports errors from the rebuild, not a
		/// failure code.
		/// </summary>
		public int RebuildFullText()
		{
			int count = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_RebuildFullText(hObj, out count);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return count;
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_Show(IntPtr hObj, string title, int windowStyle, int showButtons);

		/// <summary>
		/// The full form of Show. The shorter overloads send windowStyle 0 and showButtons 1 for
		/// whichever values they omit.
		/// </summary>
		public void Show(string title, int windowStyle, bool showButtons)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Show(hObj, title, windowStyle, showButtons ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Same as the full overload with windowStyle sent as 0.
		/// </summary>
		public void Show(string title, bool showButtons)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Show(hObj, title, 0, showButtons ? 1 : 0);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Same as the full overload with showButtons sent as 1.
		/// </summary>
		public void Show(string title, int windowStyle)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Show(hObj, title, windowStyle, 1);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}

		/// <summary>
		/// Sends windowStyle 0 and showButtons 1.
		/// </summary>
		public void Show(string title)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_Show(hObj, title, 0, 1);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}


		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_ExportBatch(IntPtr hObj, string csfName, string commandName);

		/// <summary>
		/// Both strings are passed through unchanged.
		/// </summary>
		public void ExportBatch(string csfName, string commandName)
		{
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_ExportBatch(hObj, csfName, commandName);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_NextRecordset(IntPtr hObj, int count, out int records);

		/// <summary>
		/// Sends the requested count and returns the records value from the native side. That value
		/// may be smaller than count; this code does not compare the two.
		/// </summary>
		public int NextRecordset(int count)
		{
			int records = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_NextRecordset(hObj, count, out records);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return records;
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_getNthDocument(IntPtr hObj, int index, out IntPtr hDoc);

		/// <summary>
		/// The index is passed to the native side with no range check here; an index the native
		/// side rejects comes back as a UBIRCException. Each successful call builds a new Document
		/// around the returned pointer.
		/// </summary>
		public Document GetNthDocument(int index)
		{
			IntPtr nativeDoc = IntPtr.Zero;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_getNthDocument(hObj, index, out nativeDoc);
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return new Document(nativeDoc);
		}
		[DllImport("saubi32.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern UBIReturnCode UBICrs_getNthIndexLine(IntPtr hObj, int index, string separator, [Out] StringBuilder indexLine, int maxLng, out int effLng);

		/// <summary>
		/// Combines the index with the same two-pass buffer as GetIndexLine.
		/// </summary>
		public string GetNthIndexLine(int index, string separator)
		{
			int length = defaultBufferSize;
			StringBuilder indexLine = new StringBuilder(length);
			int effLng = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_getNthIndexLine(hObj, index, separator, indexLine, length, out effLng);
				if (!((effLng <= length) || (retCode == UBIReturnCode.ERR_OK)))
				{
					length = effLng;
					indexLine = new StringBuilder(length);
					retCode = UBICrs_getNthIndexLine(hObj, index, separator, indexLine, length, out effLng);
				}
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return indexLine.ToString();
		}

		/// <summary>
		/// Sends the separator as "@".
		/// </summary>
		public string GetNthIndexLine(int index)
		{
			int length = defaultBufferSize;
			StringBuilder indexLine = new StringBuilder(length);
			int effLng = 0;
			UBIReturnCode retCode = UBIReturnCode.ERR_OK;
			try
			{
				retCode = UBICrs_getNthIndexLine(hObj, index, "@", indexLine, length, out effLng);
				if (!((effLng <= length) || (retCode == UBIReturnCode.ERR_OK)))
				{
					length = effLng;
					indexLine = new StringBuilder(length);
					retCode = UBICrs_getNthIndexLine(hObj, index, "@", indexLine, length, out effLng);
				}
			}
			catch (Exception exp)
			{
				throw new UBIRTException(exp.ToString());
			}
			if (retCode != UBIReturnCode.ERR_OK)
				throw new UBIRCException(retCode, this.ErrText());
			return indexLine.ToString();
		}


		/// <summary>
		/// Releases the handle at most once. Any exception from the release is swallowed, and the
		/// native return code is ignored. isDisposed is set even when the release throws, so a
		/// failed release is never attempted again, including by the finalizer.
		/// </summary>
		public override void Dispose()
		{
			if (!isDisposed)
			{
				try
				{
					// After this call hObj still holds the old value, and the other methods do not
					// check isDisposed before using it.
					UBICrs_releaseObject(hObj);
				}
				catch
				{
					// do nothing
				}
				isDisposed = true;
			}
		}
	}
}
