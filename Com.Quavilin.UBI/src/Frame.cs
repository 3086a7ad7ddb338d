/*
 * Wraps one native annotation frame handle and exposes its native getters and setters as plain
 * .NET calls. Every wrapper makes one native call on the hObj handle and checks the return code. A
 * managed exception raised during the call is rethrown as UBIRTException. A code other than ERR_OK
 * becomes UBIRCException, which carries that code and the text ErrText fetches right afterwards.
 * String getters fill a StringBuilder of defaultBufferSize capacity and may retry once with a
 * larger one. Dispose releases the handle once, and the finalizer calls it as a fallback.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Com.Quavilin.UBI {

/// <summary>
/// Each instance owns one native frame handle, stored by the base class and read here as hObj.
/// Every public method works on that handle, so none of them should be called after Dispose has
/// released it.
/// </summary>
public class Frame : UBIObject {

	/// <summary>
	/// Internal, so code outside the assembly cannot build a frame from a raw pointer; the handle
	/// comes from other native calls and is handed straight to the base constructor.
	/// </summary>
	internal Frame (IntPtr handle) : base (handle) {}
	
	// release UBIObject handle
	~Frame() {
		// Runs on the finalizer thread when no explicit Dispose happened first; the isDisposed
		// guard in Dispose makes this a no-op for a frame already disposed.
		Dispose();
	}

	#region UBIFrame functions D-L 

	/// <summary>
	/// All imports share these settings: cdecl calling convention, the entry point looked up by its
	/// exact name with no A/W suffix, and String or StringBuilder arguments marshalled as ANSI
	/// single-byte strings.
	/// </summary>
	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
    static extern UBIReturnCode UBIFrame_releaseObject(IntPtr hObj);

	/// <summary>
	/// Passes the mode straight through without checking it, so any range rules are enforced only
	/// by the native side and show up as a non-OK return code.
	/// </summary>
	public void SetLogMode (Int32 logMode) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setLogMode(hObj, logMode);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		// ErrText runs right after the failing call, before any other native call on this handle,
		// so the exception text belongs to this failure.
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText()); 
	}
	
	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
    static extern UBIReturnCode UBIFrame_setLogMode (IntPtr hObj, Int32 logMode);

	/// <summary>
	/// Unlike the other wrappers, this neither catches exceptions nor checks the code; it returns
	/// the native status as is, so a load or entry point failure escapes unwrapped.
	/// </summary>
	public UBIReturnCode ErrNo () {
		return UBIFrame_ErrNo (hObj);
	}
	
	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_ErrNo (IntPtr hObj);

	/// <summary>
	/// Uses the same two-pass buffer protocol as the other string getters: the native function
	/// writes into a buffer of maxLng characters and reports the full length it needed in effLng.
	/// </summary>
	public String ErrText () {
		Int32 maxLng = defaultBufferSize;
		StringBuilder errText = new StringBuilder(maxLng);
		Int32 effLng = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_ErrText(hObj, errText, maxLng, out effLng);
			// Retries only when both conditions hold: the needed length exceeds the buffer and the
			// call failed. For example, with maxLng 256 and effLng 300 plus an error code, the
			// builder is rebuilt with capacity 300 and the call is made once more. If effLng is
			// 300 but the code is ERR_OK, no retry happens and only what fit in 256 is returned.
			if (effLng > maxLng && retCode != UBIReturnCode.ERR_OK) {
				maxLng = effLng;
				errText = new StringBuilder(maxLng);
				retCode = UBIFrame_ErrText (hObj, errText, maxLng, out effLng);
			}
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		// On failure this does not call ErrText again; the exception carries the return code and
		// whatever text the buffer holds.
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, errText.ToString());
		return errText.ToString();
	} 
	
	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_ErrText (IntPtr hObj, [Out] StringBuilder errText, Int32 maxLng, out Int32 effLng);

	/// <summary>
	/// Returns the frame's access control list as the native text form, unparsed; it follows the
	/// same grow-once buffer logic as ErrText.
	/// </summary>
	public String GetACL () {
		Int32 maxLng = defaultBufferSize;
		StringBuilder ACL = new StringBuilder(maxLng);
		Int32 effLng = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getACL(hObj, ACL, maxLng, out effLng);
			if (effLng > maxLng && retCode != UBIReturnCode.ERR_OK) {
				maxLng = effLng;
				ACL = new StringBuilder(maxLng);
				retCode = UBIFrame_getACL (hObj, ACL, maxLng, out effLng);
			}
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return ACL.ToString();
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getACL (IntPtr hObj, [Out] StringBuilder ACL, Int32 maxLng, out Int32 effLng);

	/// <summary>
	/// The string goes to native code as ANSI; a null ACL is marshalled as a null pointer, and what
	/// that means is decided by the native side.
	/// </summary>
	public void SetACL (String ACL) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setACL(hObj, ACL);
		} catch(Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setACL (IntPtr hObj, String ACL);

	/// <summary>
	/// Reports whether the frame carries its own ACL rather than one it shares with something else;
	/// the native side writes an integer flag.
	/// </summary>
	public Boolean HasIndividualACL () {
		Int32 ownACL = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_hasIndividualACL(hObj, out ownACL);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		// Only an exact 1 maps to true; any other value, including other nonzero ones, yields
		// false. The other boolean getters use the same rule.
		return ownACL == 1;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_hasIndividualACL (IntPtr hObj, out Int32 ownACL);

	public Boolean GetAsIcon () {
		Int32 asIcon = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getAsIcon(hObj, out asIcon);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return asIcon == 1;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getAsIcon (IntPtr hObj, out Int32 asIcon);
	
	/// <summary>
	/// Booleans cross the boundary as 1 or 0, matching the == 1 test the getters use, so a value
	/// set here reads back the same.
	/// </summary>
	public void SetAsIcon (Boolean asIcon) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setAsIcon (hObj, asIcon ? 1 : 0);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setAsIcon (IntPtr hObj, Int32 asIcon);
	
	/// <summary>
	/// The aspect is an opaque integer passed through unchanged in both directions; the wrapper
	/// gives no meaning to its values.
	/// </summary>
	public Int32 GetAspect () {
		Int32 aspect = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getAspect(hObj, out aspect);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return aspect;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getAspect (IntPtr hObj, out Int32 aspect);
	
	public void  SetAspect (Int32 aspect) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setAspect (hObj, aspect);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setAspect (IntPtr hObj, Int32 aspect);
	
	/// <summary>
	/// Colours are raw 32-bit integers with no conversion to or from any managed colour type; the
	/// same holds for the text colour pair.
	/// </summary>
	public Int32 GetColor () {
		Int32 color = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getColor(hObj, out color);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return color;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getColor (IntPtr hObj, out Int32 color);
	
	public void SetColor (Int32 color) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setColor (hObj, color);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setColor (IntPtr hObj, Int32 color);

	/// <summary>
	/// Sets the font name, size and the three style flags in one native call; the getters below
	/// read them back one at a time. Each flag is sent as 1 or 0, and the name is marshalled as
	/// ANSI.
	/// </summary>
	public void SetFont (String font, Int32 size, Boolean bold, Boolean italic, Boolean underline) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setFont (hObj, font, size, bold ? 1 : 0, italic ? 1 : 0, underline ? 1 : 0);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setFont (IntPtr hObj, String font, Int32 size, Int32 bold, Int32 italic, Int32 underline);

	/// <summary>
	/// Rotation is returned exactly as the native call gives it; no normalisation or range check
	/// happens on the managed side.
	/// </summary>
	public Int32 GetRotation () {
		Int32 rotation = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getRotation(hObj, out rotation);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return rotation;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getRotation (IntPtr hObj, out Int32 rotation);
	
	public void SetRotation (Int32 rotation) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setRotation (hObj, rotation);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setRotation (IntPtr hObj, Int32 rotation);
	
	/// <summary>
	/// Gets a handle to a native collection of links and wraps it, without reading any item here.
	/// </summary>
	public Collection<Link> GetSmartLinks () {
		IntPtr hColl = IntPtr.Zero;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getSmartLinks (hObj, out hColl);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		// A new wrapper is built on every call, so two calls give two separate managed objects
		// over whatever handles the native side returned.
		return new Collection<Link> (hColl);
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getSmartLinks (IntPtr hObj, out IntPtr hColl);
	
	/// <summary>
	/// Same pattern as GetSmartLinks but for a single stamp object: the native handle is wrapped
	/// without any check for IntPtr.Zero, so a successful call that yields no handle still returns
	/// a Stamp.
	/// </summary>
	public Stamp GetStamp () {
		IntPtr hStamp = IntPtr.Zero;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getStamp (hObj, out hStamp);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return new Stamp (hStamp);
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getStamp (IntPtr hObj, out IntPtr hStamp);
	
	/// <summary>
	/// Reads the frame's text through the same grow-once buffer protocol; text that needs more than
	/// defaultBufferSize characters comes back whole only if the first call also reports failure.
	/// </summary>
	public String GetText () {
		Int32 maxLng = defaultBufferSize;
		StringBuilder text = new StringBuilder(maxLng);
		Int32 effLng = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getText(hObj, text, maxLng, out effLng);
			if (effLng > maxLng && retCode != UBIReturnCode.ERR_OK) {
				maxLng = effLng;
				text = new StringBuilder(maxLng);
				retCode = UBIFrame_getText (hObj, text, maxLng, out effLng);
			}
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return text.ToString();
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getText (IntPtr hObj, [Out] StringBuilder text, Int32 maxLng, out Int32 effLng);

	/// <summary>
	/// The text is sent as an ANSI string, so it is converted to the system's single-byte code page
	/// before it reaches native code.
	/// </summary>
	public void SetText (String text) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setText (hObj, text);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setText (IntPtr hObj, String text);

	public Int32 GetTextColor () {
		Int32 color = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getTextColor(hObj, out color);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return color;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getTextColor (IntPtr hObj, out Int32 color);
	
	public void SetTextColor (Int32 color) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setTextColor (hObj, color);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setTextColor (IntPtr hObj, Int32 color);

	/// <summary>
	/// Named GetFrameType but it calls UBIFrame_getType; the integer type code is returned without
	/// interpretation.
	/// </summary>
	public Int32 GetFrameType () {
		Int32 type = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getType(hObj, out type);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return type;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getType (IntPtr hObj, out Int32 type);

	/// <summary>
	/// Same 1-means-true rule as the other boolean getters, so SetWordWrap(true) reads back as true
	/// only if the native side stores exactly 1.
	/// </summary>
	public Boolean GetWordWrap () {
		Int32 wordwrap = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getWordWrap(hObj, out wordwrap);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return wordwrap == 1;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getWordWrap (IntPtr hObj, out Int32 wordwrap);
	
	public void  SetWordWrap (Boolean wordwrap) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setWordWrap (hObj, wordwrap ? 1 : 0);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setWordWrap (IntPtr hObj, Int32 wordwrap);
	
	/// <summary>
	/// WX and WY form a pair read and set one at a time, so there is no atomic way to change both;
	/// a caller changing both makes two native calls, and a failure on the second leaves the first
	/// applied.
	/// </summary>
	public Int32 GetWX () {
		Int32 wx = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getWX(hObj, out wx);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return wx;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getWX (IntPtr hObj, out Int32 wx);
	
	public void  SetWX (Int32 wx) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setWX (hObj, wx);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setWX (IntPtr hObj, Int32 wx);
	
	public Int32 GetWY () {
		Int32 wy = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getWY(hObj, out wy);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return wy;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getWY (IntPtr hObj, out Int32 wy);
	
	public void  SetWY (Int32 wy) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setWY (hObj, wy);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setWY (IntPtr hObj, Int32 wy);
	
	/// <summary>
	/// X and Y are likewise read and set separately. A move that changes both coordinates needs
	/// SetX and SetY, and if the second call throws, the frame stays half moved.
	/// </summary>
	public Int32 GetX () {
		Int32 x = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getX(hObj, out x);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return x;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getX (IntPtr hObj, out Int32 x);
	
	public void  SetX (Int32 x) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setX (hObj, x);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setX (IntPtr hObj, Int32 x);
	
	public Int32 GetY () {
		Int32 y = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getY(hObj, out y);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return y;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getY (IntPtr hObj, out Int32 y);
	
	public void  SetY (Int32 y) {
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_setY (hObj, y);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_setY (IntPtr hObj, Int32 y);

	#endregion

	#region UBIFrame functions M-Z
	
	/// <summary>
	/// Read-only: there is no setter for the creator or modifier id, and both are returned as raw
	/// integers.
	/// </summary>
	public Int32 GetCreatorId () {
		Int32 id = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getCreatorId(hObj, out id);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return id;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getCreatorId (IntPtr hObj, out Int32 id);

	public Int32 GetModifierId () {
		Int32 id = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getModifierId(hObj, out id);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return id;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getModifierId (IntPtr hObj, out Int32 id);

	/// <summary>
	/// The date comes back as native-formatted text, not a DateTime, and is returned without
	/// parsing; it uses the grow-once buffer logic.
	/// </summary>
	public String GetCreationDate () {
		Int32 maxLng = defaultBufferSize;
		StringBuilder date = new StringBuilder(maxLng);
		Int32 effLng = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getCreationDate(hObj, date, maxLng, out effLng);
			if (effLng > maxLng && retCode != UBIReturnCode.ERR_OK) {
				maxLng = effLng;
				date = new StringBuilder(maxLng);
				retCode = UBIFrame_getCreationDate (hObj, date, maxLng, out effLng);
			}
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return date.ToString();
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getCreationDate (IntPtr hObj, [Out] StringBuilder date, Int32 maxLng, out Int32 effLng);

	/// <summary>
	/// Same as GetCreationDate but for the date of the last change; the two share no buffer or
	/// state.
	/// </summary>
	public String GetModifyDate () {
		Int32 maxLng = defaultBufferSize;
		StringBuilder date = new StringBuilder(maxLng);
		Int32 effLng = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getModifyDate(hObj, date, maxLng, out effLng);
			if (effLng > maxLng && retCode != UBIReturnCode.ERR_OK) {
				maxLng = effLng;
				date = new StringBuilder(maxLng);
				retCode = UBIFrame_getModifyDate (hObj, date, maxLng, out effLng);
			}
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return date.ToString();
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getModifyDate (IntPtr hObj, [Out] StringBuilder date, Int32 maxLng, out Int32 effLng);

	/// <summary>
	/// Reads back the font name that SetFont writes; together with GetTextSize and the three style
	/// getters it gives all five SetFont arguments.
	/// </summary>
	public String GetTextFont () {
		Int32 maxLng = defaultBufferSize;
		StringBuilder name = new StringBuilder(maxLng);
		Int32 effLng = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getTextFont(hObj, name, maxLng, out effLng);
			if (effLng > maxLng && retCode != UBIReturnCode.ERR_OK) {
				maxLng = effLng;
				name = new StringBuilder(maxLng);
				retCode = UBIFrame_getTextFont (hObj, name, maxLng, out effLng);
			}
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return name.ToString();
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getTextFont (IntPtr hObj, [Out] StringBuilder name, Int32 maxLng, out Int32 effLng);

	/// <summary>
	/// The size is returned as the raw integer; no unit conversion happens here.
	/// </summary>
	public Int32 GetTextSize () {
		Int32 size = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getTextSize(hObj, out size);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return size;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getTextSize (IntPtr hObj, out Int32 size);

	/// <summary>
	/// Bold, italic and underline are each fetched by a separate native call, so reading all three
	/// costs three calls and three chances to throw.
	/// </summary>
	public Boolean GetTextBold () {
		Int32 bold = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getTextBold(hObj, out bold);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return bold == 1;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getTextBold (IntPtr hObj, out Int32 bold);

	public Boolean GetTextItalic () {
		Int32 italic = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getTextItalic(hObj, out italic);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return italic == 1;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getTextItalic (IntPtr hObj, out Int32 italic);

	public Boolean GetTextUnderline () {
		Int32 underline = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getTextUnderline(hObj, out underline);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return underline == 1;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getTextUnderline (IntPtr hObj, out Int32 underline);

	/// <summary>
	/// Alignment is read-only in this wrapper; the integer code is passed through unchanged.
	/// </summary>
	public Int32 GetTextAlignment () {
		Int32 alignment = 0;
		UBIReturnCode retCode = UBIReturnCode.ERR_OK;
		try {
			retCode = UBIFrame_getTextAlignment(hObj, out alignment);
		} catch (Exception e) {
			throw new UBIRTException(e.ToString());		
		}
		if (retCode != UBIReturnCode.ERR_OK) throw new UBIRCException(retCode, this.ErrText());
		return alignment;
	}

	[DllImport("saubi32.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
	static extern UBIReturnCode UBIFrame_getTextAlignment (IntPtr hObj, out Int32 alignment);

	#endregion UBIFrame functions M-Z

	// release UBI frame object
	public override void Dispose () {
		// Guards against releasing the same handle twice when Dispose is called more than once or
		// runs again from the finalizer.
		if (!isDisposed) {
			try {
				// Any managed exception from the release call is swallowed and its return code is
				// ignored, so Dispose never throws, which matters when it runs on the finalizer
				// thread.
				UBIFrame_releaseObject (hObj);
			} catch {}
			// Set even when the release call threw, so no later Dispose attempts a second release
			// of the same handle.
			isDisposed = true;
		}
	}
}
} // namespace Com.Quavilin.UBI
