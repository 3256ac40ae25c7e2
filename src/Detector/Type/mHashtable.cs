// 1byte:UTF8
using TCHAR = System.Byte;

using UnityEngine;
using System;
using System.Collections;
using dorneRen.Detector.Util;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mHashtable
//
public class mHashtable : Hashtable {
	///////////////////////////////////////////////////////////////////////////
	// get
	//
	public T get<T>( string key ) {
		T result = default(T);
		if( key == null ) return result;
		if( !ContainsKey( key ) ) return result;
		
		TypeCode typecode = Convert.GetTypeCode( this[key] );
		switch( typecode ) {
		case TypeCode.Object: {
			try {
				result = (T) this[key];
			} catch( InvalidCastException ) {
				result = changeValue<T>( this[key] );
			}
		} break;
		case TypeCode.Empty: {
		} break;
		case TypeCode.DBNull: {
		} break;
		default: {
			result = (T) Convert.ChangeType( this[key], System.Type.GetTypeCode( typeof(T) ) );
		} break;
		}
		
		return result;
	}

	public override void Add (object key, object value) {
		object obj = mUtils.encodeChangeType( value );
		base.Add (key, obj);
	}
	
	///////////////////////////////////////////////////////////////////////////
	// add( object, object )
	//
	public void add( object k, object v ) {
		// add 함수와 set 함수는 실행 결과 나 데이터 타입이 동일하다 
		// 그러나 name을 꼭 명시해야 하는 경우가 있어 서로 다른 함수 명을 사용했다
		if( k == null || v == null ) return;
		
		// 변환 연산자 실행
		object v_enc = mUtils.encodeChangeType( v );
		
		// add
		if( ContainsKey( k ) ) { this[k] = v_enc;  	return; }
		Add( k, v_enc );
	}
	
	///////////////////////////////////////////////////////////////////////////
	// set( object, object )
	//
	public void set( object k, object v ) {
		// add 함수와 그 결과 및 데이터 타입은 동일하다 따라서 base.add()를 실행해도 무방하다
		// add()와 set()을 구별해서 사용하는 이유는, 의미론적으로 명시하기 위해서다
		if( k == null || v == null ) return;
		
		// 변환 연산자 실행
		object v_enc = mUtils.encodeChangeType( v );
		
		// add or set
		if( !ContainsKey( k ) ) { Add( k, v_enc );  return; }
		this[k] = v_enc;
	}
	
	///////////////////////////////////////////////////////////////////////////
	// deepCopy 
	// Deep Copy : nested tables are copied, protected values are stored again
	public void deepCopy( out mHashtable dst ) {
		dst = new mHashtable();
		foreach( DictionaryEntry de in this ) {
			if ( de.Value is mHashtable ) {
				mHashtable child;
				((mHashtable) de.Value).deepCopy( out child );
				dst[de.Key] = child;
			} else {
				dst.Add( de.Key, ( de.Value is mTypeBase ) ? ((mTypeBase) de.Value).Value : de.Value );
			}
		}
	}
	
	private T changeValue<T>( object v ) {
		mTypeBase b = (mTypeBase) v;
		T result = (T) b.Value;
		
		return result;
	}
	
	public static void printTable( Hashtable table, ref int step ) {
		bool start = false;
		if ( step == 0 ) { 	start = true; Debug.Log( "--------------------- START" ); }
		
		string s = "";
		for( int i=0; i < step; ++i ) s += " ";
		step += 4;
		
		foreach( DictionaryEntry de in table ) {
			Debug.Log( string.Format( "{0}{1}={2} : {3}", s, de.Key, de.Value, de.Value.GetType().ToString() ) );
			if ( de.Value.GetType() == typeof(Hashtable) || de.Value.GetType() == typeof(mHashtable) ) printTable( (Hashtable) de.Value, ref step );
		}
		step -= 4;
		
		if ( start ) Debug.Log( "--------------------- END" );
	}
}// end of class mHashtable

} // end of namespace =============================================
