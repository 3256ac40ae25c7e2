// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mBool
//
public class mBool : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mBool( bool v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.BOOL; }
	/// <summary>
	/// BitConverter.GetBytes(bool) yields a single byte, so only one byte is encoded; ToBoolean
	/// reads any nonzero first byte as true.
	/// </summary>
	protected override object convertType( byte[] d )	{ return BitConverter.ToBoolean( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.Boolean; }

	// 형변환 연산자
	public static implicit operator mBool( bool v ) { return new mBool( v ); }
	/// <summary>
	/// Each cast reads Value again, which runs the tamper check and decodes anew; casting a null
	/// mBool throws when Value is read.
	/// </summary>
	public static implicit operator bool( mBool v ) { return (bool) v.Value; }
	/// <summary>
	/// valueOf unwraps a protected operand first; any operand that is not then a bool makes
	/// Boolean.CompareTo throw ArgumentException, and null gives 1.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((bool) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( bool value )		{ return ((bool) Value).CompareTo( value ); }
}// end of class mBool

} // end of namespace =============================================
