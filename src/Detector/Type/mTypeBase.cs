// 1byte:UTF8
using TCHAR = System.Byte;

using UnityEngine;
using System;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mTypeBase
//
public class mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// abstract
	//
	protected virtual mUtils.eType	getType() 		{ return mUtils.eType.INT; }
	/// <summary>
	/// Subclasses override this pair; the base reports INT and turns any bytes into a boxed 0.
	/// </summary>
	protected virtual object convertType( byte[] d ){ return 0; }

	///////////////////////////////////////////////////////////////////////////
	// mTypeBase
	//
	private const int RANDOM_VALUE = 0;
	/// <summary>
	/// These are slot indexes into _check: slot 0 holds the key byte, VALUE_XOR and TEMP_XOR hold
	/// wrapping byte sums of the encoded value and temp copy, and CHECK_XOR holds the sum of slots
	/// 0 to 2.
	/// </summary>
	private const int VALUE_XOR = 1;
	private const int TEMP_XOR = 2;
	private const int CHECK_XOR = 3;
	/// <summary>
	/// This is the length of _check; checkXor and encrypteByte sum every slot below the last, so
	/// CHECK_XOR must stay the last index.
	/// </summary>
	private const int INDEX_MAX = 4;
	
	/// <summary>
	/// Each byte i is XORed with key+i+1, wrapping at 256; the bytes stay in plain form only inside
	/// decrypt.
	/// </summary>
	private byte[] 	_v;			// xor 결과
	/// <summary>
	/// Stays null at LEVEL_0; the key then comes from mUtils.getRandomValue and no sums are kept.
	/// </summary>
	private byte[] 	_check;		// xor 후 검증
	/// <summary>
	/// A second encoded copy of the plain bytes, allocated only at LEVEL_2 and keyed from key/2+35,
	/// from which checkMemoryHack can rebuild _v.
	/// </summary>
	private byte[] 	_temp;		// xor 에 사용되는 변수

	///////////////////////////////////////////////////////////////////////////
	// Value
	//
	public object Value { get { return decrypt(); } }
	// 보호 값이면 그 원래 값을, 아니면 그대로 돌려준다 (CompareTo( object ) 용)
	protected static object valueOf( object v ) { return v is mTypeBase ? ((mTypeBase) v).Value : v; }
	
	///////////////////////////////////////////////////////////////////////////
	// ToString
	//
	public override string ToString () { return Value.ToString(); }
	
	///////////////////////////////////////////////////////////////////////////
	// GetBaseType
	//
	public System.Type GetBaseType() { return Value.GetType(); }
	public virtual TypeCode GetTypeCode() { return TypeCode.Int32; }
	
	///////////////////////////////////////////////////////////////////////////
	// encrypt
	//
	protected bool encrypt( byte[] val ) {
		// Must run before encoding, because it draws the new key into _check and allocates _temp,
		// both of which encrypteByte reads.
		setCheckValue( val );
		
		// The given array is kept and overwritten in place, so callers hand over a buffer they no
		// longer use.
		_v = val;
		return encrypteByte();
	}
	
	///////////////////////////////////////////////////////////////////////////
	// decrypt
	//
	protected object decrypt() {
		// 메모리 변조 검출
		checkMemoryHack();
		
		// Decodes _v in place for convertType; the check has to come first because the sums cover
		// the encoded bytes. If the type is MAX, a boxed 0 is returned.
		if ( !xorByte() ) return 0;
		object o = convertType( _v );
		// Applies the same XOR stream again to restore the encoded form that the next check
		// expects.
		xorByte();

		return o;
	}
	
	///////////////////////////////////////////////////////////////////////////
	// encrypteByte
	//
	private bool encrypteByte() {
		mUtils.eType type = getType();
		if ( type == mUtils.eType.MAX ) return false;

		byte rndVal = 0;
		byte rndTemp = 0;
		// With key 10 the value bytes get 11, 12, 13…, and the temp bytes get 41, 42…, because
		// 10/2+35 is 40.
		getRandomValue( ref rndVal, ref rndTemp );
		
		byte checkValue = 0;
		byte checkTempValue = 0;
		
		for( int i = 0; i < _v.Length; ++i ) {
			// 임시 변수 사용
			if ( _temp != null ) {
				++rndTemp;
				// The temp copy is taken from the plain byte before the next lines overwrite
				// _v[i].
				_temp[i] = (byte) (_v[i] ^ rndTemp);
				checkTempValue += _temp[i];
			}
			
			++rndVal;
			_v[i] = (byte) (_v[i] ^ rndVal);

			if ( _check != null ) {
				// The byte cast makes these sums wrap modulo 256.
				checkValue += _v[i];
			}
		}

		// 검증값 씀
		if ( _check != null ) {
			_check[VALUE_XOR] = checkValue;
			_check[TEMP_XOR] = checkTempValue;
			
			byte xor = 0;
			for( int i = 0; i < _check.Length-1; ++i ) {
				xor += _check[i];
			}
			// For example, key 10 with a value sum of 200 and a temp sum of 100 gives 310, which
			// is stored as 54.
			_check[CHECK_XOR] = xor;
		}
		
		return true;
	}

	///////////////////////////////////////////////////////////////////////////
	// decryptValueByte
	// _temp 보정
	private byte[] decryptValueByte() {
		// 1. 값 복호화
		byte rndVal = 0;
		byte rndTemp = 0;
		// Uses the current key; the argument to encrypt is evaluated before setCheckValue draws a
		// new key.
		getRandomValue( ref rndVal, ref rndTemp );
		
		// Decodes into a fresh array and leaves _v untouched.
		byte[] v = new byte[ _v.Length ];
		for( int i=0; i < _v.Length; ++i ) {
			++rndVal;
			v[i] = (byte) (_v[i] ^ rndVal);
		}
		return v;
	}
	
	///////////////////////////////////////////////////////////////////////////
	// decryptTempByte
	// _v 보정
	private byte[] decryptTempByte() {
		// 1. 값 복호화
		byte rndVal = 0;
		byte rndTemp = 0;
		getRandomValue( ref rndVal, ref rndTemp );
		
		// Rebuilds the plain bytes from _temp with the rndTemp stream; it is called only when
		// _temp exists.
		byte[] v = new byte[ _temp.Length ];
		for( int i=0; i < _temp.Length; ++i ) {
			++rndTemp;
			v[i] = (byte) (_temp[i] ^ rndTemp);
		}
		return v;
	}

	///////////////////////////////////////////////////////////////////////////
	// xorByte
	//
	private bool xorByte() {
		mUtils.eType type = getType();
		if ( type == mUtils.eType.MAX ) return false;

		byte rndVal = 0;
		byte rndTemp = 0;
		getRandomValue( ref rndVal, ref rndTemp );
		
		// XOR undoes itself, so the same call both decodes and re-encodes _v.
		for( int i=0; i < _v.Length; ++i ) {
			++rndVal;
			_v[i] = (byte) (_v[i] ^ rndVal);
		}

		return true;
	}
	
	///////////////////////////////////////////////////////////////////////////
	// checkMemoryHack
	//
	private bool checkMemoryHack() {
		// At LEVEL_0 there are no sums, so nothing can be checked.
		if ( _check == null ) return true;

		bool	source_xor_check = checkXor();
		bool	value_xor_check = checkXorValue();
		bool	temp_xor_check = checkXorTemp();

		// Each branch below re-encodes with a fresh key and fresh sums, so the next read passes,
		// and hands a message table to mHackEvent's notify; decrypt ignores the result.
		if ( source_xor_check && value_xor_check && temp_xor_check ) return true;

		// 검출은 됐는데 복원이 되지 않음
		if ( !source_xor_check ) {
			// When the sum slot fails, the stored sums cannot show which copy is intact, so the
			// current _v is re-encoded as it stands.
			encrypt( decryptValueByte() );
            esHashtable t = new esHashtable();
            t.add( mHackEvent.KEY_MESSAGE, "Checksum value suspected hacking. Your data have not the possibility of recovery." );
			mHackEvent.getInstance().notify(t);
			
			return true;
		}
		
		// With no temp copy only _v exists; a failed value sum is reported and _v is re-encoded
		// unchanged.
		if ( _temp == null ) {
			if ( !value_xor_check ) {
				encrypt( decryptValueByte() );
                esHashtable t = new esHashtable();
                t.add( mHackEvent.KEY_MESSAGE, "Source value suspected hacking. Your data can not restore." );
				mHackEvent.getInstance().notify(t);
				
				return true;
			}
			
			return true;
		} else {
			// If both copies fail their sums, _v is kept as it stands.
			if ( !value_xor_check && !temp_xor_check ) {
				encrypt( decryptValueByte() );
                esHashtable t = new esHashtable();
                t.add( mHackEvent.KEY_MESSAGE, "Source & Temporary value suspected hacking. Your data can not restore." );
				mHackEvent.getInstance().notify(t);
				
				return true;
			} else if ( value_xor_check && !temp_xor_check ) {
				// If only the temp sum fails, _v still matches its sum, and re-encoding rebuilds
				// _temp from it.
				encrypt( decryptValueByte() );
                esHashtable t = new esHashtable();
                t.add( mHackEvent.KEY_MESSAGE, "Temporary value suspected hacking. Your data was restored from source value." );
				mHackEvent.getInstance().notify(t);
				
				return true;
			} else if ( !value_xor_check ) {
				if ( temp_xor_check ) {
					// If the value sum fails but the temp sum holds, the plain bytes are rebuilt
					// from _temp, and both copies are rewritten from them.
					encrypt( decryptTempByte() );
                    esHashtable t = new esHashtable();
                    t.add( mHackEvent.KEY_MESSAGE, "Source value suspected hacking. Your data was restored from temporary value." );
					mHackEvent.getInstance().notify(t);
					
					return true;
				}
			}
		}
		
		return true;
	}

	///////////////////////////////////////////////////////////////////////////
	// checkXor
	//
	private bool checkXor() {
		if ( _check == null ) return true;

		byte xor = 0;
		for( int i = 0; i < _check.Length-1; ++i ) {
			xor += _check[i];
		}
		
		// Recomputes the sum of slots 0 to 2 and compares it with the CHECK_XOR slot.
		if ( xor != _check[CHECK_XOR] ) return false;
		return true;
	}
	
	///////////////////////////////////////////////////////////////////////////
	// checkXorValue
	//
	private bool checkXorValue() {
		if ( _check == null ) return true;
		
		byte xor = 0;
		// Sums _v while it is still encoded, matching what encrypteByte stored.
		for( int i = 0; i < _v.Length; ++i ) {
			xor += _v[i];
		}
		
		if ( xor != _check[VALUE_XOR] ) return false;
		return true;
	}

	///////////////////////////////////////////////////////////////////////////
	// checkXorTemp
	//
	private bool checkXorTemp() {
		if ( _check == null || _temp == null ) return true;
		
		byte xor = 0;
		for( int i = 0; i < _temp.Length; ++i ) {
			xor += _temp[i];
		}
		
		if ( xor != _check[TEMP_XOR] ) return false;
		return true;
	}

	///////////////////////////////////////////////////////////////////////////
	// getSystemRandomValue
	//
	private byte getSystemRandomValue() {
		// 지금 시간값으로 랜덤 함수 초기화
		System.Random r = new System.Random( (int) System.DateTime.Now.Ticks & 0x0000ffff );
		// Next(1, 255) yields 1 to 254, so the key byte is never 0; the seed is the low 16 bits of
		// the clock ticks, so values encrypted within the same tick share a key.
		return (byte) ( r.Next( 1, 255 ) );
	}


	///////////////////////////////////////////////////////////////////////////
	// setCheckValue
	//
	private void setCheckValue( byte[] val ) {
		// 1byte 배열 길이를 생성한다(검증 배열)
		mUtils.eDetectLevel plevel = mUtils.getDetectLevel();
		// At LEVEL_0 _check stays null, which turns off the sums and the temp copy.
		if ( plevel == mUtils.eDetectLevel.LEVEL_0 ) return;
		
		// Allocated once and reused by later encrypts.
		if ( _check == null ) _check = new byte[INDEX_MAX];

		// 랜덤 값 생성
		_check[RANDOM_VALUE] = getSystemRandomValue();
		
		 // 출력변수 _temp가 필요한 경우 : 분실될 수 있으니 보정용으로 사용
		if ( plevel == mUtils.eDetectLevel.LEVEL_2 && _temp == null ) {
			// Sized from the first value and not resized on later encrypts.
			_temp = new byte[val.Length];
		}
	}

	private void getRandomValue( ref byte rndVal, ref byte rndTemp ) {		
		// Without _check, the key comes from mUtils.getRandomValue for this type.
		if ( _check == null ) { rndVal = mUtils.getRandomValue( getType() ); }
		else { rndVal = _check[RANDOM_VALUE]; }
		
		// For example, key 254 gives 127 + 35 = 162, so rndTemp stays within a byte.
		rndTemp = (byte) (rndVal / 2 + 35);
	}

	///////////////////////////////////////////////////////////////////////////
	// printDebug
	//
	public void printDebug() {
		// Skips values that were never encoded.
		if ( _v == null ) return;
		
		Debug.Log( getType() + " : " + GetBaseType() + ", Value : " + Value.ToString() );
	}
	
	/// <summary>
	/// Logs each byte in decimal separated by dashes, then again in hex; a null or empty array
	/// prints nothing.
	/// </summary>
	private void printByte( string msg, byte[] b ) {
		if ( b == null || b.Length <= 0 ) return;
		
		string s = "";
		string ss = "";
		
		for( int i=0; i < b.Length; i++ ) {
			s  += string.Format( "{0}-", b[i] );
			ss += string.Format( "{0:X} ", b[i] );
		}
		Debug.Log( msg + "=====>> " + s + "[" + ss + "]" );
	}
	
}// end of class mTypeBase

} // end of namespace =============================================
