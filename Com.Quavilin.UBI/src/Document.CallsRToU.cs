/*
 * Exposes operations on one archived document by passing the handle in hObj, plus the call's
 * arguments, to a matching UBIDoc_ function. Every method takes the same path: make the native
 * call inside a try, rethrow any exception raised there as UBIRTException built from the full
 * exception text, then turn any return code other than ERR_OK into UBIRCException paired with
 * ErrText(). Overloads differ only in the constant defaults they pass for omitted arguments, and
 * booleans always cross as 1 or 0. String results are read into a StringBuilder of
 * defaultBufferSize that is replaced once by a larger one when the first call fails and reports a
 * bigger length. Handle results come back as new Document wrappers or, for Summary, as strings
 * copied out of a UBICollection.
 */
using System;
using System.Text;

namespace Com.Quavilin.UBI
{
    using HANDLE = System.IntPtr;

	public partial class Document : UBIObject
	{
		/// <summary>
		/// The only Render overload that passes the caller's local flag, converted to 1 or 0;
		/// resolution is fixed at 300 and page format is an empty string. The native call writes
		/// id, which is returned only when the code is ERR_OK; otherwise UBIRCException is thrown
		/// and id is never seen by the caller.
		/// </summary>
		public int Render(string format, bool local)
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			// Any exception raised while making the native call, whatever its type, is caught and
			// rethrown as UBIRTException built from ex.ToString(), so callers always see one
			// exception type, with the original type name, message and stack trace kept only as
			// text.
			try
			{
				// The arguments after local, 0 and an empty string, are the same in every Render
				// overload, so no public overload can set them.
				ret = UBIDoc_Render(this.hObj, format, 300, "", (local ? 1 : 0), 0, "", out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			// A return code other than ERR_OK is reported separately as UBIRCException carrying
			// both the code and ErrText(), so callers can tell a call that ran and failed from one
			// that threw by the exception type alone.
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		/// <summary>
		/// Passes the caller's resolution and page format unchanged, with local fixed at 0.
		/// </summary>
		public int Render(string format, int resolution, string pageFormat)
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Render(this.hObj, format, resolution, pageFormat, 0, 0, "", out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		/// <summary>
		/// Resolution falls back to 300, the same value the other defaulting overloads use; local
		/// is 0.
		/// </summary>
		public int Render(string format, string pageFormat)
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Render(this.hObj, format, 300, pageFormat, 0, 0, "", out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		/// <summary>
		/// Keeps the caller's resolution but sends an empty page format and local 0.
		/// </summary>
		public int Render(string format, int resolution)
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Render(this.hObj, format, resolution, "", 0, 0, "", out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		/// <summary>
		/// Uses every default: resolution 300, empty page format, local 0. This makes it identical
		/// to Render(format, false).
		/// </summary>
		public int Render(string format)
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Render(this.hObj, format, 300, "", 0, 0, "", out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		/// <summary>
		/// Wraps the handle the native call writes to retObj in a newly constructed Document. Each
		/// call builds a fresh wrapper, so two results are never the same object reference,
		/// whatever handles they hold.
		/// </summary>
		public Document ResolveLink()
		{
			HANDLE retObj = System.IntPtr.Zero;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_ResolveLink(this.hObj, out retObj);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return new Document(retObj);
		}

		/// <summary>
		/// Reads a string result with a one-retry buffer scheme that GetRevisionUID,
		/// GetSIZChecksum, GetTimestamp, GetTransaction, TryLock and GetUID repeat unchanged, apart
		/// from which native function fills the buffer.
		/// </summary>
		public string GetRetentionTime()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbRetentionTime = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				// The first attempt uses defaultBufferSize as both the builder capacity and the
				// length passed in; the native call also writes rcLen, which becomes the buffer
				// size for a retry.
				ret = UBIDoc_getRetentionTime(this.hObj, sbRetentionTime, bufLen, out rcLen);
				// The retry is skipped when the first call returned ERR_OK or when rcLen does not
				// exceed bufLen. Only a failed call that reports rcLen greater than bufLen
				// triggers it. Example: bufLen 256, the first call fails with rcLen 900, so a
				// builder of capacity 900 is made and the call runs once more.
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbRetentionTime = new StringBuilder(bufLen);
				    // There is only a single retry. If this second call also fails, its code
				    // reaches the check below and is thrown as UBIRCException.
				    ret = UBIDoc_getRetentionTime(this.hObj, sbRetentionTime, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			// On success, the text the native call wrote into the builder is returned as-is; no
			// parsing or reformatting happens here.
			return sbRetentionTime.ToString();
		}

		/// <summary>
		/// dtStr is handed to the native call unchanged, with no managed parsing or validation. Any
		/// rejection of the value comes back as a non-OK return code or as an exception from the
		/// call.
		/// </summary>
		public void SetRetentionTime(string dtStr)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_setRetentionTime(this.hObj, dtStr);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// The native call writes an int. Only exactly 1 maps to true, so 0 or any other value,
		/// such as 2 or -1, gives false. A failed call throws instead of returning false, so false
		/// always means the call itself succeeded.
		/// </summary>
		public bool RevisionCheck()
		{
			int passed;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_RevisionCheck(this.hObj, out passed);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return (passed == 1);
		}

		/// <summary>
		/// Returns true only when the native out value revfileExist is exactly 1. A non-OK return
		/// code throws, so a false result still means the repair call returned ERR_OK.
		/// </summary>
		public bool RevisionRepair()
		{
			int revfileExist;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_RevisionRepair(this.hObj, out revfileExist);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return (revfileExist == 1);
		}

		/// <summary>
		/// Uses the same one-retry buffer scheme as GetRetentionTime. Reallocation happens only
		/// when the first call fails and reports rcLen larger than defaultBufferSize.
		/// </summary>
		public string GetRevisionUID()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbRevUID = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getRevisionUID(this.hObj, sbRevUID, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbRevUID = new StringBuilder(bufLen);
				    ret = UBIDoc_getRevisionUID(this.hObj, sbRevUID, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbRevUID.ToString();
		}

		/// <summary>
		/// Uses the same buffer scheme. The builder is named sbRevUID but holds the result of
		/// UBIDoc_getRevisionUser.
		/// </summary>
		public string GetRevisionUser()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbRevUID = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getRevisionUser(this.hObj, sbRevUID, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbRevUID = new StringBuilder(bufLen);
				    ret = UBIDoc_getRevisionUser(this.hObj, sbRevUID, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbRevUID.ToString();
		}

		/// <summary>
		/// Uses the same pattern through UBIDoc_getRevisionUserId. GetRevisionUser and
		/// GetRevisionUserId differ only in which native entry point fills the buffer.
		/// </summary>
		public string GetRevisionUserId()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbRevUID = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getRevisionUserId(this.hObj, sbRevUID, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbRevUID = new StringBuilder(bufLen);
				    ret = UBIDoc_getRevisionUserId(this.hObj, sbRevUID, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbRevUID.ToString();
		}

		/// <summary>
		/// Like ResolveLink, this wraps the handle from the native call in a newly constructed
		/// Document, so repeated calls return distinct wrapper objects.
		/// </summary>
		public Document GetRoot()
		{
			HANDLE retObj = System.IntPtr.Zero;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getRoot(this.hObj, out retObj);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return new Document(retObj);
		}

		/// <summary>
		/// The barcode string is forwarded unchanged. Like every void method here, it returns
		/// nothing, so success is known only because no exception was thrown.
		/// </summary>
		public void SAPSendBarcode(string barcode)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SAPSendBarcode(this.hObj, barcode);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Both elem and quality go to the native call unchanged. The shorter overloads fill in 0
		/// for whichever argument is omitted.
		/// </summary>
		public void Save(int elem, int quality)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Save(this.hObj, elem, quality);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Equivalent to Save(elem, 0).
		/// </summary>
		public void Save(int elem)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Save(this.hObj, elem, 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Sends elem 0 and quality 0. SubDocument() defaults elem to 1 instead, so the two
		/// no-argument forms do not pass the same element number.
		/// </summary>
		public void Save()
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Save(this.hObj, 0, 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Full form of SaveAs. After compression, the three booleans become 1 or 0 in the order
		/// notes, convert, forceBlackmarker. The shorter overloads default compression, convert and
		/// forceBlackmarker to 0.
		/// </summary>
		public void SaveAs(int elem, string toFilename, int compression, bool notes, bool convert, bool forceBlackmarker)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveAs(this.hObj, elem, toFilename, compression, (notes ? 1 : 0), (convert ? 1 : 0), (forceBlackmarker ? 1 : 0));
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Compression is sent as 0; the three flags come from the caller.
		/// </summary>
		public void SaveAs(int elem, string toFilename, bool notes, bool convert, bool forceBlackmarker)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveAs(this.hObj, elem, toFilename, 0, (notes ? 1 : 0), (convert ? 1 : 0), (forceBlackmarker ? 1 : 0));
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// forceBlackmarker is sent as 0; the other arguments come from the caller.
		/// </summary>
		public void SaveAs(int elem, string toFilename, int compression, bool notes, bool convert)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveAs(this.hObj, elem, toFilename, compression, (notes ? 1 : 0), (convert ? 1 : 0), 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Both compression and forceBlackmarker are sent as 0.
		/// </summary>
		public void SaveAs(int elem, string toFilename, bool notes, bool convert)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveAs(this.hObj, elem, toFilename, 0, (notes ? 1 : 0), (convert ? 1 : 0), 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// convert and forceBlackmarker are sent as 0, while notes is taken from the caller.
		/// </summary>
		public void SaveAs(int elem, string toFilename, int compression, bool notes)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveAs(this.hObj, elem, toFilename, compression, (notes ? 1 : 0), 0, 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Compression defaults to 0 and notes is taken from the caller; convert and
		/// forceBlackmarker are 0.
		/// </summary>
		public void SaveAs(int elem, string toFilename, bool notes)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveAs(this.hObj, elem, toFilename, 0, (notes ? 1 : 0), 0, 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// When notes is omitted it is sent as 1, unlike convert and forceBlackmarker, which
		/// default to 0. SaveAs(elem, file, 5) therefore equals SaveAs(elem, file, 5, true, false,
		/// false).
		/// </summary>
		public void SaveAs(int elem, string toFilename, int compression)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveAs(this.hObj, elem, toFilename, compression, 1, 0, 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Sends compression 0 and notes 1, so it matches SaveAs(elem, toFilename, true), not a
		/// call with notes set to false.
		/// </summary>
		public void SaveAs(int elem, string toFilename)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveAs(this.hObj, elem, toFilename, 0, 1, 0, 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// saveIndex is sent as 1 or 0. The no-argument overload always sends 1.
		/// </summary>
		public void SaveChanges(bool saveIndex)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveChanges(this.hObj, (saveIndex ? 1 : 0));
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Equivalent to SaveChanges(true).
		/// </summary>
		public void SaveChanges()
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SaveChanges(this.hObj, 1);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// ADF becomes 1 or 0 and before is passed as given. The native call writes id, which is
		/// returned on success. The other overloads fill any omitted ADF or before with 0, so
		/// ScanImage() equals ScanImage(false, 0).
		/// </summary>
		public int ScanImage(bool ADF, int before)
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_ScanImage(this.hObj, (ADF ? 1 : 0), before, out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		/// <summary>
		/// ADF is sent as 0 and only before comes from the caller.
		/// </summary>
		public int ScanImage(int before)
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_ScanImage(this.hObj, 0, before, out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		/// <summary>
		/// before is sent as 0 and only the ADF flag comes from the caller.
		/// </summary>
		public int ScanImage(bool ADF)
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_ScanImage(this.hObj, (ADF ? 1 : 0), 0, out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		public int ScanImage()
		{
			int id = 0;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_ScanImage(this.hObj, 0, 0, out id);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return id;
		}

		/// <summary>
		/// Returns the page number the native search writes to pageNumber, given startPage and the
		/// search text. caseSensitive becomes 1 or 0, and the two-argument overload sends 0, so
		/// searches are case-insensitive by default.
		/// </summary>
		public int SearchText(int startPage, string searchText, bool caseSensitive)
		{
			int pageNumber;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SearchText(this.hObj, startPage, searchText, (caseSensitive ? 1 : 0), out pageNumber);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return pageNumber;
		}

		public int SearchText(int startPage, string searchText)
		{
			int pageNumber;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SearchText(this.hObj, startPage, searchText, 0, out pageNumber);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return pageNumber;
		}

		/// <summary>
		/// Same shape as SearchText but calls UBIDoc_SearchTextU. The shorter overload likewise
		/// sends caseSensitive 0.
		/// </summary>
		public int SearchTextU(int startPage, string searchText, bool caseSensitive)
		{
			int pageNumber;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SearchTextU(this.hObj, startPage, searchText, (caseSensitive ? 1 : 0), out pageNumber);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return pageNumber;
		}

		public int SearchTextU(int startPage, string searchText)
		{
			int pageNumber;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SearchTextU(this.hObj, startPage, searchText, 0, out pageNumber);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return pageNumber;
		}

		/// <summary>
		/// address, subject and note are forwarded in that order. The shorter overloads send empty
		/// strings, not null, for an omitted subject or note.
		/// </summary>
		public void Send(string address, string subject, string note)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Send(this.hObj, address, subject, note);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		public void Send(string address, string subject)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Send(this.hObj, address, subject, "");
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		public void Send(string address)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Send(this.hObj, address, "", "");
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// arrayIndex goes to the native call unchanged. The two-argument overload sends 0, so
		/// SetProperty(n, v) equals SetProperty(n, v, 0).
		/// </summary>
		public void SetProperty(string propName, string propValue, int arrayIndex)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SetProperty(this.hObj, propName, propValue, arrayIndex);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		public void SetProperty(string propName, string propValue)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SetProperty(this.hObj, propName, propValue, 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Mirrors SetProperty but goes through UBIDoc_SetPropertyU, with the same arrayIndex
		/// default of 0.
		/// </summary>
		public void SetPropertyU(string propName, string propValue, int arrayIndex)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SetPropertyU(this.hObj, propName, propValue, arrayIndex);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		public void SetPropertyU(string propName, string propValue)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SetPropertyU(this.hObj, propName, propValue, 0);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// profile and comment are forwarded as given. Sign(profile) sends an empty comment
		/// instead.
		/// </summary>
		public void Sign(string profile, string comment)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Sign(this.hObj, profile, comment);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		public void Sign(string profile)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Sign(this.hObj, profile, "");
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// True only when the native out value isSigned is exactly 1. Any other value gives false,
		/// and a failed call throws.
		/// </summary>
		public bool GetSigned()
		{
			int isSigned;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getSigned(this.hObj, out isSigned);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return (isSigned == 1);
		}

		/// <summary>
		/// Uses the one-retry buffer scheme from GetRetentionTime. The checksum text is returned
		/// exactly as the native call wrote it.
		/// </summary>
		public string GetSIZChecksum()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbSizCheckSum = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getSIZChecksum(this.hObj, sbSizCheckSum, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbSizCheckSum = new StringBuilder(bufLen);
				    ret = UBIDoc_getSIZChecksum(this.hObj, sbSizCheckSum, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbSizCheckSum.ToString();
		}

		/// <summary>
		/// Uses the same buffer scheme through UBIDoc_getSIZUID.
		/// </summary>
		public string GetSIZUID()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbSIZUid = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getSIZUID(this.hObj, sbSIZUid, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbSIZUid = new StringBuilder(bufLen);
				    ret = UBIDoc_getSIZUID(this.hObj, sbSIZUid, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbSIZUid.ToString();
		}

		/// <summary>
		/// process.hObj is read inside the try. Passing null makes that read throw
		/// NullReferenceException, which is rethrown as UBIRTException instead of reaching the
		/// caller directly.
		/// </summary>
		public void StartAdhocWorkflow(AdhocWfProcess process)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_startAdhocWorkflow(this.hObj, process.hObj);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// dbInsert and setCounters become 1 or 0. Store(dbInsert) sends setCounters as 1, and
		/// Store() sends 1 for both, so Store() equals Store(true, true).
		/// </summary>
		public void Store(bool dbInsert, bool setCounters)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Store(this.hObj, (dbInsert ? 1 : 0), (setCounters ? 1 : 0));
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		public void Store(bool dbInsert)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Store(this.hObj, (dbInsert ? 1 : 0), 1);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		public void Store()
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Store(this.hObj, 1, 1);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// elem is forwarded as given, and the handle the native call returns is wrapped in a new
		/// Document.
		/// </summary>
		public Document SubDocument(int elem)
		{
			HANDLE retObj = System.IntPtr.Zero;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SubDocument(this.hObj, elem, out retObj);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return new Document(retObj);
		}

		/// <summary>
		/// Uses elem 1 when none is given, unlike Save(), which sends 0.
		/// </summary>
		public Document SubDocument()
		{
			HANDLE retObj = System.IntPtr.Zero;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_SubDocument(this.hObj, 1, out retObj);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return new Document(retObj);
		}
		
		/// <summary>
		/// bAutonomy becomes 1 or 0. On success the native call leaves a collection handle in
		/// array, which is read only after the return code has been checked.
		/// </summary>
		public string[] Summary(bool bAutonomy)
		{
			HANDLE array = System.IntPtr.Zero;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Summary(this.hObj, (bAutonomy ? 1 : 0), out array);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			// Items are copied into a managed string array sized by GetCount(). An empty
			// collection gives a zero-length array, never null.
			UBICollection arr = new UBICollection(array);
			string[] retArr = new string[arr.GetCount()];
			// Each index from 0 up to one less than the count is read with GetItemString, so the
			// array keeps the collection's order.
			for (int i = 0; i < arr.GetCount(); i++)
				retArr[i] = arr.GetItemString(i);
			return retArr;
		}

		/// <summary>
		/// Uses the same one-retry buffer scheme. The timestamp text is returned unparsed.
		/// </summary>
		public string GetTimestamp()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbTimeStampXml = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getTimestamp(this.hObj, sbTimeStampXml, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbTimeStampXml = new StringBuilder(bufLen);
				    ret = UBIDoc_getTimestamp(this.hObj, sbTimeStampXml, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbTimeStampXml.ToString();
		}

		/// <summary>
		/// Uses the same buffer scheme through UBIDoc_getTransaction. The builder name sbRevUID is
		/// reused here for the transaction text.
		/// </summary>
		public string GetTransaction()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbRevUID = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getTransaction(this.hObj, sbRevUID, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbRevUID = new StringBuilder(bufLen);
				    ret = UBIDoc_getTransaction(this.hObj, sbRevUID, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbRevUID.ToString();
		}

		/// <summary>
		/// taStr is forwarded unchanged to UBIDoc_setTransaction, with no managed validation.
		/// </summary>
		public void SetTransaction(string taStr)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_setTransaction(this.hObj, taStr);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Returns true only when the native out value bLocked is exactly 1. userEdit becomes 1 or
		/// 0.
		/// </summary>
		public bool TryIndex(string indexMask, bool userEdit)
		{
			int bLocked;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_TryIndex(this.hObj, indexMask, (userEdit ? 1 : 0), out bLocked);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return (bLocked == 1);
		}

		/// <summary>
		/// Sends userEdit 1, so it equals TryIndex(indexMask, true).
		/// </summary>
		public bool TryIndex(string indexMask)
		{
			int bLocked;

			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_TryIndex(this.hObj, indexMask, 1, out bLocked);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
			return (bLocked == 1);
		}

		/// <summary>
		/// Reads a string result with the one-retry buffer scheme. Unlock takes no argument, so
		/// this string is not needed to call Unlock.
		/// </summary>
		public string TryLock()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbHandle = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_TryLock(this.hObj, sbHandle, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbHandle = new StringBuilder(bufLen);
				    ret = UBIDoc_TryLock(this.hObj, sbHandle, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbHandle.ToString();
		}

		/// <summary>
		/// Uses the same buffer scheme through UBIDoc_getUID. The text is returned as written.
		/// </summary>
		public string GetUID()
		{
			int bufLen = defaultBufferSize;
			StringBuilder sbUID = new StringBuilder(bufLen);

			int rcLen;
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_getUID(this.hObj, sbUID, bufLen, out rcLen);
				bool reAlloc = rcLen <= bufLen || ret == UBIReturnCode.ERR_OK;
				if (!reAlloc)
				{
					bufLen = rcLen;
					sbUID = new StringBuilder(bufLen);
				    ret = UBIDoc_getUID(this.hObj, sbUID, bufLen, out rcLen);
				}
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());

			return sbUID.ToString();
		}

		/// <summary>
		/// uid is forwarded unchanged to UBIDoc_setUID; any rejection arrives as a non-OK return
		/// code.
		/// </summary>
		public void SetUID(string uid)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_setUID(this.hObj, uid);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Takes only the document handle. Failure is reported through the usual two exception
		/// types.
		/// </summary>
		public void Unlock()
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Unlock(this.hObj);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// Takes only the document handle and returns nothing, unlike the Render overloads, which
		/// return an id.
		/// </summary>
		public void Unrender()
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_Unrender(this.hObj);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		/// <summary>
		/// saveIndex becomes 1 or 0. UpdateSign() sends 1, the same default SaveChanges() uses for
		/// its saveIndex argument.
		/// </summary>
		public void UpdateSign(bool saveIndex)
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_UpdateSign(this.hObj, (saveIndex ? 1 : 0));
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}

		public void UpdateSign()
		{
			UBIReturnCode ret = UBIReturnCode.ERR_OK;
			try
			{
				ret = UBIDoc_UpdateSign(this.hObj, 1);
			}
			catch (System.Exception ex)
			{
				throw new UBIRTException(ex.ToString());
			}
			if (ret != UBIReturnCode.ERR_OK)
				throw new UBIRCException(ret, ErrText());
		}
	}
}
