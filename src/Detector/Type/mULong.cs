// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mULong
//
public class mULong : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mULong( ulong v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.ULONG; }
	/// <summary>
	/// Eight bytes are stored; ToUInt64 rebuilds the value from the decoded array starting at index
	/// 0.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return BitConverter.ToUInt64( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.UInt64; }

	// 형변환 연산자
	public static implicit operator mULong( ulong v ) { return new mULong( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes afresh.
	/// </summary>
	public static implicit operator ulong( mULong v ) { return (ulong) v.Value; }
	/// <summary>
	/// After valueOf unwraps an mULong, any operand that is not a ulong makes UInt64.CompareTo
	/// throw ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((ulong) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( ulong value )	{ return ((ulong) Value).CompareTo( value ); }
}// end of class mULong

} // end of namespace =============================================
