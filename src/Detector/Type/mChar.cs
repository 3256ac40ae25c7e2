// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mChar
//
public class mChar : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mChar( char v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.CHAR; }
	/// <summary>
	/// A char is stored as its two-byte UTF-16 code unit, so 'A' becomes 41 00 before encoding, and
	/// ToChar rebuilds it from those two bytes.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return BitConverter.ToChar( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.Char; }

	// 형변환 연산자
	public static implicit operator mChar( char v ) { return new mChar( v ); }
	/// <summary>
	/// Each cast decodes afresh and runs the tamper check first.
	/// </summary>
	public static implicit operator char( mChar v ) { return (char) v.Value; }
	/// <summary>
	/// valueOf unwraps an mChar operand; anything that is not then a char makes Char.CompareTo
	/// throw ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((char) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( char value )		{ return ((char) Value).CompareTo( value ); }
}// end of class mChar

} // end of namespace =============================================
