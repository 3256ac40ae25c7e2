// 1byte:UTF8
using TCHAR = System.Byte;

using System;
using System.Text;
using System.Collections.Generic;
using dorneRen.Detector.Util;
using System.Globalization;

namespace dorneRen.Detector.Type {//==============================

///////////////////////////////////////////////////////////////////////////////
// mString
//
public class mString : mTypeBase {
	///////////////////////////////////////////////////////////////////////////
	// Convert
	//
	public mString( string v ) 	{ encrypt( Encoding.UTF8.GetBytes( v ) ); }
	/// <summary>
	/// Text is kept as UTF-8, so the encoded length is the byte count: "héllo" has 5 chars but 6
	/// bytes; a null string makes Encoding.GetBytes throw in the constructor.
	/// </summary>
	protected override mUtils.eType 	getType() 		{ return mUtils.eType.STRING; }
	/// <summary>
	/// Decoding the whole buffer builds a new string instance on every read of Value.
	/// </summary>
	protected override object convertType( byte[] d )	{ return Encoding.UTF8.GetString( d ); }
	public override TypeCode GetTypeCode() { return TypeCode.String; }

	// 형변환 연산자
	public static implicit operator mString( string v ) { return new mString( v ); }
	/// <summary>
	/// Each cast decodes the full text and runs the tamper check; the result is an ordinary string.
	/// </summary>
	public static implicit operator string( mString v ) { return (string) v.Value; }
	/// <summary>
	/// Counts the UTF-16 chars of the decoded text, not the stored bytes.
	/// </summary>
	public int 		Length						{ get { return ((string) Value).Length; } }
	/// <summary>
	/// String.Clone returns the same instance, so this yields the freshly decoded string itself.
	/// </summary>
	public object 	Clone()						{ return ((string) Value).Clone(); }
	/// <summary>
	/// valueOf unwraps an mString operand; a non-string operand makes String.CompareTo throw
	/// ArgumentException, and null gives 1.
	/// </summary>
	public int 		CompareTo( object value )	{ return ((string) Value).CompareTo( valueOf( value ) ); }
	/// <summary>
	/// Culture-sensitive, like String.CompareTo(string).
	/// </summary>
	public int 		CompareTo( string strB )	{ return ((string) Value).CompareTo( strB ); }
	/// <summary>
	/// Ordinal search, as with String.Contains; a null argument throws ArgumentNullException.
	/// </summary>
	public bool 	Contains( string value )	{ return ((string) Value).Contains( value ); }
	/// <summary>
	/// Copies chars from a decoded copy into destination, with String.CopyTo checking the index and
	/// count ranges.
	/// </summary>
	public void 	CopyTo( int sourceIndex, char[] destination, int destinationIndex, int count ) {
		string v = (string) Value;
		v.CopyTo( sourceIndex, destination, destinationIndex, count );
		// The text has not changed, so this writes the same bytes again, but it draws a new key
		// and new sums.
		encrypt( Encoding.UTF8.GetBytes( v ) );
	}
	public bool 	EndsWith( string value )	{ return ((string) Value).EndsWith( value ); }
	public bool 	EndsWith( string value, StringComparison comparisonType ) { return ((string) Value).EndsWith( value, comparisonType ); }
	public bool 	EndsWith( string value, bool ignoreCase, CultureInfo culture ) { return ((string) Value).EndsWith( value, ignoreCase, culture ); }
	/// <summary>
	/// Enumerates a decoded snapshot, so re-encoding the value does not disturb an enumeration in
	/// progress.
	/// </summary>
	public CharEnumerator GetEnumerator()		{ return ((string) Value).GetEnumerator(); }
	/// <summary>
	/// This and the IndexOf overloads below forward to String on the decoded text, return -1 when
	/// nothing is found, and let String throw ArgumentOutOfRangeException for bad start or count
	/// values.
	/// </summary>
	public int 		IndexOf( char value )		{ return ((string) Value).IndexOf( value ); }
	public int 		IndexOf( string value )		{ return ((string) Value).IndexOf( value ); }
	public int 		IndexOf( char value, int startIndex ) { return ((string) Value).IndexOf( value, startIndex ); }
	public int 		IndexOf( string value, int startIndex ) { return ((string) Value).IndexOf( value, startIndex ); }
	public int 		IndexOf( string value, StringComparison comparisonType ) { return ((string) Value).IndexOf( value, comparisonType ); }
	public int 		IndexOf( char value, int startIndex, int count ) { return ((string) Value).IndexOf( value, startIndex, count ); }
	public int 		IndexOf( string value, int startIndex, int count ) { return ((string) Value).IndexOf( value, startIndex, count ); }
	public int 		IndexOf( string value, int startIndex, StringComparison comparisonType ) { return ((string) Value).IndexOf( value, startIndex, comparisonType ); }
	public int 		IndexOf( string value, int startIndex, int count, StringComparison comparisonType ) { return ((string) Value).IndexOf( value, startIndex, count, comparisonType ); }
	public int 		IndexOfAny( char[] anyOf )	{ return ((string) Value).IndexOfAny( anyOf ); }
	public int 		IndexOfAny( char[] anyOf, int startIndex ) { return ((string) Value).IndexOfAny( anyOf, startIndex ); }
	public int 		IndexOfAny( char[] anyOf, int startIndex, int count ) { return ((string) Value).IndexOfAny( anyOf, startIndex, count ); }
	/// <summary>
	/// Like the other string-returning members below, this gives back a new plain string and leaves
	/// the protected value untouched.
	/// </summary>
	public string 	Insert( int startIndex, string value ) { return ((string) Value).Insert( startIndex, value ); }
	public bool 	IsNormalized()				{ return ((string) Value).IsNormalized(); }
	public int 		LastIndexOf( char value )	{ return ((string) Value).LastIndexOf( value ); }
	public int 		LastIndexOf( string value ) { return ((string) Value).LastIndexOf( value ); }
	public int 		LastIndexOf( char value, int startIndex ) { return ((string) Value).LastIndexOf( value, startIndex ); }
	public int 		LastIndexOf( string value, int startIndex ) { return ((string) Value).LastIndexOf( value, startIndex ); }
	public int 		LastIndexOf( string value, StringComparison comparisonType ) { return ((string) Value).LastIndexOf( value, comparisonType ); }
	public int 		LastIndexOf( char value, int startIndex, int count ) { return ((string) Value).LastIndexOf( value, startIndex, count ); }
	public int 		LastIndexOf( string value, int startIndex, int count ) { return ((string) Value).LastIndexOf( value, startIndex, count ); }
	public int 		LastIndexOf( string value, int startIndex, StringComparison comparisonType ) { return ((string) Value).LastIndexOf( value, startIndex, comparisonType ); }
	public int 		LastIndexOf( string value, int startIndex, int count, StringComparison comparisonType ) { return ((string) Value).LastIndexOf( value, startIndex, count, comparisonType ); }
	public int 		LastIndexOfAny( char[] anyOf ) { return ((string) Value).LastIndexOfAny( anyOf ); }
	public int 		LastIndexOfAny( char[] anyOf, int startIndex ) { return ((string) Value).LastIndexOfAny( anyOf, startIndex ); }
	public int 		LastIndexOfAny( char[] anyOf, int startIndex, int count ) { return ((string) Value).LastIndexOfAny( anyOf, startIndex, count ); }
	public string 	Normalize()					{ return ((string) Value).Normalize(); }
	public string 	Normalize( NormalizationForm normalizationForm ) { return ((string) Value).Normalize( normalizationForm ); }
	public string 	PadLeft( int totalWidth )	{ return ((string) Value).PadLeft( totalWidth ); }
	public string 	PadLeft( int totalWidth, char paddingChar ) { return ((string) Value).PadLeft( totalWidth, paddingChar ); }
	public string 	PadRight( int totalWidth )	{ return ((string) Value).PadRight( totalWidth ); }
	public string 	PadRight( int totalWidth, char paddingChar ) { return ((string) Value).PadRight( totalWidth, paddingChar ); }
	/// <summary>
	/// Drops everything from startIndex to the end, for example "abcdef".Remove(2) gives "ab".
	/// </summary>
	public string 	Remove( int startIndex )	{ return ((string) Value).Remove( startIndex ); }
	public string 	Remove( int startIndex, int count ) { return ((string) Value).Remove( startIndex, count ); }
	public string 	Replace( char oldChar, char newChar ) { return ((string) Value).Replace( oldChar, newChar ); }
	public string 	Replace( string oldValue, string newValue ) { return ((string) Value).Replace( oldValue, newValue ); }
	/// <summary>
	/// The pieces come back as plain strings; with no separators given, String.Split splits on
	/// white space.
	/// </summary>
	public string[] Split( params char[] separator ) { return ((string) Value).Split( separator ); }
	public string[] Split( char[] separator, int count ) { return ((string) Value).Split( separator, count ); }
	public string[] Split( char[] separator, StringSplitOptions options ) { return ((string) Value).Split( separator, options ); }
	public string[] Split( string[] separator, StringSplitOptions options ) { return ((string) Value).Split( separator, options ); }
	public string[] Split( char[] separator, int count, StringSplitOptions options ) { return ((string) Value).Split( separator, count, options ); }
	public string[] Split( string[] separator, int count, StringSplitOptions options ) { return ((string) Value).Split( separator, count, options ); }
	/// <summary>
	/// Without a comparison type, StartsWith and EndsWith compare using the current culture.
	/// </summary>
	public bool 	StartsWith( string value )	{ return ((string) Value).StartsWith( value ); }
	public bool 	StartsWith( string value, StringComparison comparisonType ) { return ((string) Value).StartsWith( value, comparisonType ); }
	public bool 	StartsWith( string value, bool ignoreCase, CultureInfo culture ) { return ((string) Value).StartsWith( value, ignoreCase, culture ); }
	/// <summary>
	/// Substring(2, 3) of "abcdef" would give "cde"; this overload keeps everything from startIndex
	/// onward.
	/// </summary>
	public string 	Substring( int startIndex )	{ return ((string) Value).Substring( startIndex ); }
	public string 	Substring( int startIndex, int length ) { return ((string) Value).Substring( startIndex, length ); }
	public char[] 	ToCharArray()				{ return ((string) Value).ToCharArray(); }
	public char[] 	ToCharArray( int startIndex, int length ) { return ((string) Value).ToCharArray( startIndex, length ); }
	/// <summary>
	/// ToLower and ToUpper without a culture use the current culture; the Invariant forms do not
	/// depend on it.
	/// </summary>
	public string 	ToLower()					{ return ((string) Value).ToLower(); }
	public string 	ToLower( CultureInfo culture )	{ return ((string) Value).ToLower( culture ); }
	public string 	ToLowerInvariant()			{ return ((string) Value).ToLowerInvariant(); }
	public string 	ToUpper()					{ return ((string) Value).ToUpper(); }
	public string 	ToUpper( CultureInfo culture )	{ return ((string) Value).ToUpper( culture ); }
	public string 	ToUpperInvariant()			{ return ((string) Value).ToUpperInvariant(); }
	/// <summary>
	/// With no chars given, Trim removes white space; TrimStart and TrimEnd behave the same when
	/// passed an empty array.
	/// </summary>
	public string 	Trim()						{ return ((string) Value).Trim(); }
	public string 	Trim( params char[] trimChars ) { return ((string) Value).Trim( trimChars ); }
	public string 	TrimEnd( params char[] trimChars ) { return ((string) Value).TrimEnd( trimChars ); }
	public string 	TrimStart( params char[] trimChars ) { return ((string) Value).TrimStart( trimChars ); }
}// end of class mString

} // end of namespace =============================================
