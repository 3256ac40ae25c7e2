// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mByte
//
public class mByte : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mByte( byte v )	{ short h = v; encrypt( BitConverter.GetBytes( h ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.BYTE; }
	/// <summary>
	/// The byte is widened to a short, so two bytes are encoded; for 200 the plain bytes are C8 00
	/// on a little-endian machine, and ToInt16 reads back 200 before the narrowing cast.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return (byte) BitConverter.ToInt16( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.Byte; }

	// 형변환 연산자
	public static implicit operator mByte( byte v ) { return new mByte( v ); }
	/// <summary>
	/// Unboxes the decoded byte; each cast repeats the tamper check and the decode.
	/// </summary>
	public static implicit operator byte( mByte v ) { return (byte) v.Value; }
	/// <summary>
	/// An operand that is neither a byte nor an mByte makes Byte.CompareTo throw ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((byte) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( byte value )		{ return ((byte) Value).CompareTo( value ); }
}// end of class mByte

} // end of namespace =============================================
