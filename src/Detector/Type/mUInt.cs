// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mUInt
//
public class mUInt : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mUInt( uint v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.UINT; }
	/// <summary>
	/// Four bytes are stored; ToUInt32 rebuilds the value from the decoded array starting at index
	/// 0.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return BitConverter.ToUInt32( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.UInt32; }

	// 형변환 연산자
	public static implicit operator mUInt( uint v ) { return new mUInt( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes afresh.
	/// </summary>
	public static implicit operator uint( mUInt v ) { return (uint) v.Value; }
	/// <summary>
	/// After valueOf unwraps an mUInt, any operand that is not a uint makes UInt32.CompareTo throw
	/// ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((uint) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( uint value )	{ return ((uint) Value).CompareTo( value ); }
}// end of class mUInt

} // end of namespace =============================================
