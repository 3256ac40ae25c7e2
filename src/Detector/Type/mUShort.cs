// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mUShort
//
public class mUShort : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mUShort( ushort v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.USHORT; }
	/// <summary>
	/// Two bytes are stored; 300 is 2C 01 on a little-endian machine before the XOR key is applied.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return BitConverter.ToUInt16( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.UInt16; }

	// 형변환 연산자
	public static implicit operator mUShort( ushort v ) 	{ return new mUShort( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes afresh.
	/// </summary>
	public static implicit operator ushort( mUShort v ) 	{ return (ushort) v.Value; }
	/// <summary>
	/// After valueOf unwraps an mUShort, any operand that is not a ushort makes UInt16.CompareTo
	/// throw ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((ushort) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( ushort value )	{ return ((ushort) Value).CompareTo( value ); }
}// end of class mUShort

} // end of namespace =============================================
