// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mDouble
//
public class mDouble : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mDouble( double v ) 	{ encrypt( BitConverter.GetBytes( v ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.DOUBLE; }
	/// <summary>
	/// Eight IEEE 754 bytes are stored, so NaN, infinities and negative zero round-trip bit for
	/// bit.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return BitConverter.ToDouble( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.Double; }

	// 형변환 연산자
	public static implicit operator mDouble( double v ) { return new mDouble( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes the eight bytes again.
	/// </summary>
	public static implicit operator double( mDouble v ) { return (double) v.Value; }
	/// <summary>
	/// Double.CompareTo sorts NaN below every other value; an operand that is not a double after
	/// unwrapping throws ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((double) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( double value )	{ return ((double) Value).CompareTo( value ); }
}// end of class mDouble

} // end of namespace =============================================
