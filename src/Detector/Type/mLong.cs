// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mLong
//
public class mLong : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mLong( long v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.LONG; }
	/// <summary>
	/// Eight bytes are stored; ToInt64 rebuilds the value from the decoded array starting at index
	/// 0.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return BitConverter.ToInt64( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.Int64; }

	// 형변환 연산자
	public static implicit operator mLong( long v ) { return new mLong( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes afresh.
	/// </summary>
	public static implicit operator long( mLong v ) { return (long) v.Value; }
	/// <summary>
	/// After valueOf unwraps an mLong, any operand that is not a long makes Int64.CompareTo throw
	/// ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((long) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( long value )		{ return ((long) Value).CompareTo( value ); }
}// end of class mLong

} // end of namespace =============================================
