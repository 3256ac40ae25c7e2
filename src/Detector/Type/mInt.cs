// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mInt
//
public class mInt : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mInt( int v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.INT; }
	/// <summary>
	/// Four bytes are stored; 1 is 01 00 00 00 on a little-endian machine before each byte is XORed
	/// with its key byte.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return BitConverter.ToInt32( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.Int32; }

	// 형변환 연산자
	public static implicit operator mInt( int v ) 	{ return new mInt( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes afresh.
	/// </summary>
	public static implicit operator int( mInt v ) 	{ return (int) v.Value; }
	/// <summary>
	/// After valueOf unwraps an mInt, any operand that is not an int makes Int32.CompareTo throw
	/// ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((int) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( int value )		{ return ((int) Value).CompareTo( value ); }
}// end of class mInt

} // end of namespace =============================================
