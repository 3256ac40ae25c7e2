// 1byte:UTF8
using TCHAR = System.Byte;

using UnityEngine;
using System;
using dorneRen.Detector.Util;
using System.IO;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mDecimal
//
public class mDecimal : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mDecimal( decimal v ) { 
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter( m );
		
		// BinaryWriter writes a decimal as 16 bytes, and those bytes become the array that encrypt
		// takes over.
		w.Write( v );
		// ToArray copies the written bytes out before the stream and the writer are closed.
		byte[] b = m.ToArray();
		m.Close();
		w.Close();
		
		encrypt( b );
	}
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.DECIMAL; }
	protected override object convertType( byte[] d ) 	{
		MemoryStream m = new MemoryStream( d );
		BinaryReader r = new BinaryReader( m );
		
		// ReadDecimal consumes the 16 bytes from the array that decrypt has just decoded in place.
		decimal v = r.ReadDecimal();
		m.Close();
		r.Close();
		
		return v;
	}
	public override TypeCode GetTypeCode() { return TypeCode.Decimal; }

	// 형변환 연산자
	public static implicit operator mDecimal( decimal v ) { return new mDecimal( v ); }
	/// <summary>
	/// Every cast decodes the full 16 bytes and runs the tamper check.
	/// </summary>
	public static implicit operator decimal( mDecimal v ) { return (decimal) v.Value; }
	/// <summary>
	/// A non-decimal operand, after valueOf unwraps protected values, makes Decimal.CompareTo throw
	/// ArgumentException.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((decimal) Value).CompareTo( valueOf( value ) ); }
	public int 		CompareTo( decimal value )	{ return ((decimal) Value).CompareTo( value ); }
}// end of class mDecimal

} // end of namespace =============================================
