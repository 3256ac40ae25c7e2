// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mShort
//
public class mShort : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mShort( short v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.SHORT; }
	/// <summary>
	/// Two bytes are stored, and ToInt16 rebuilds the value from the decoded array starting at
	/// index 0.
	/// </summary>
	protected override object convertType( byte[] d )	{ return BitConverter.ToInt16( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.Int16; }

	// 형변환 연산자
	public static implicit operator mShort( short v )	{ return new mShort( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes afresh.
	/// </summary>
	public static implicit operator short( mShort v ) 	{ return (short) v.Value; }
	/// <summary>
	/// After valueOf unwraps an mShort, any operand that is not a short makes Int16.CompareTo throw
	/// ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((short) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( short value )	{ return ((short) Value).CompareTo( value ); }
}// end of class mShort

} // end of namespace =============================================
