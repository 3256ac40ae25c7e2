// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mSByte
//
public class mSByte : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mSByte( sbyte v )	{ short h = v; encrypt( BitConverter.GetBytes( h ) ); }
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.SBYTE; }
	/// <summary>
	/// The sbyte is widened to a short, so two bytes are stored: -5 becomes FB FF on a
	/// little-endian machine, and ToInt16 reads -5 back before the cast narrows it.
	/// </summary>
	protected override object convertType( byte[] d ) 	{ return (sbyte) BitConverter.ToInt16( d, 0 ); }
	public override TypeCode GetTypeCode() { return TypeCode.SByte; }

	// 형변환 연산자
	public static implicit operator mSByte( sbyte v ) { return new mSByte( v ); }
	/// <summary>
	/// Each cast runs the tamper check and decodes afresh.
	/// </summary>
	public static implicit operator sbyte( mSByte v ) { return (sbyte) v.Value; }
	/// <summary>
	/// After valueOf unwraps an mSByte, any operand that is not an sbyte makes SByte.CompareTo
	/// throw ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((sbyte) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( sbyte value )	{ return ((sbyte) Value).CompareTo( value ); }
}// end of class mSByte

} // end of namespace =============================================
