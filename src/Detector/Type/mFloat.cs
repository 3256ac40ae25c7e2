// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mFloat
//
public class mFloat : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mFloat( float v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.FLOAT; }
	/// <summary>
	/// Four IEEE 754 bytes are stored, so special values such as NaN round-trip unchanged.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return BitConverter.ToSingle( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.Single; }

	// 형변환 연산자
	public static implicit operator mFloat( float v ) { return new mFloat( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes the four bytes again.
	/// </summary>
	public static implicit operator float( mFloat v ) { return (float) v.Value; }
	/// <summary>
	/// Single.CompareTo sorts NaN first; an operand that is not a float after valueOf unwraps it
	/// throws ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((float) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( float value )	{ return ((float) Value).CompareTo( value ); }
}// end of class mFloat

} // end of namespace =============================================
