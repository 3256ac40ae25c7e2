/*
 * Keeps a singleton that holds the hack detection level, persisted in PlayerPrefs and cached in
 * memory, plus a per-type byte table read by getRandomValue. It also converts values between plain
 * .NET types and the project's wrapper types. encodeChangeType maps a primitive or string to its
 * wrapper and a Hashtable to an mHashtable. decodeChangeType reverses this by reading the
 * wrapper's Value, recursing through decodeHashtable for nested tables. Values that neither method
 * recognises are returned as they are, so decoding an already plain value gives it back unchanged.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using dorneRen.Detector.Common;
using dorneRen.Detector.Type;

namespace dorneRen.Detector.Util
{
    /// <summary>
    /// Utility class
    /// </summary>
    public class mUtils : mObject
    {
        // ======================================================================================================================
        // Enumerables...
        // ======================================================================================================================
        public enum eDetectLevel
        {
            LEVEL_0 = 0,
            LEVEL_1,
            LEVEL_2,
        }

        /// <summary>
        /// PlayerPrefs key under which setDetectLevel stores the level and from which initInstance
        /// reads it back.
        /// </summary>
        private const string SOLVOLOR_DETECT_LEVEL = "solvolor_detect_level";


        /// <summary>
        /// Holds one byte for each eType ordinal from SBYTE to STRING, filled in initInstance.
        /// </summary>
        private byte[] _randValue;
        private eDetectLevel _detectLevel;

        // ======================================================================================================================
        // Instance...
        // ======================================================================================================================
        public static mUtils getInstance()
        {
            return mSingleton<mUtils>.getInstance();
        }

        public override void initInstance()
        {
            _randValue = new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88, 0x99, 0xAA, 0xBB, 0xCC, 0xDD, 0xEE };
            // With no stored key the level starts at LEVEL_0. A stored integer is cast without a
            // range check, so a stored 7 becomes (eDetectLevel)7, whose ToString is "7".
            int defaultLevel = (int)eDetectLevel.LEVEL_0;
            // 해커 등급을 로컬에서 읽어 온다.
            _detectLevel = (eDetectLevel)PlayerPrefs.GetInt(SOLVOLOR_DETECT_LEVEL, defaultLevel);
        }

        public override void exitInstance()
        {
          
        }

        public enum eType
        {
            SBYTE = 0,          // 8 bits
            BYTE,               // 8 bits
            CHAR,               // 16 bits

            SHORT,              // 16 bits
            USHORT,             // 16 bits
            
            // integer
            INT,                // 32 bits
            UINT,               // 32 bits
            LONG,               // 64 bits
            ULONG,              // 64 bits
            
            // real
            FLOAT,              // 32 bits
            DOUBLE,             // 64 bits
            DECIMAL,            // 128 bits
         
            BOOL,               // boolean
            STRING,
            
            /// <summary>
            /// MAX only counts the members; it has no entry in _randValue.
            /// </summary>
            MAX,
        }
        
        // encode to random value.
        public static byte getRandomValue(eType t)
        {
            // Indexes the table by the enum's ordinal, e.g. INT is 5 and yields the sixth byte;
            // MAX, or any value past STRING, throws IndexOutOfRangeException.
            return mUtils.getInstance()._randValue[(int)t];
        }

        // 해커 탐지 레벨 조회
        public static eDetectLevel getDetectLevel()
        {
            // Returns the cached value. PlayerPrefs is read only in initInstance, so a change made
            // to the key elsewhere is not seen here.
            return mUtils.getInstance()._detectLevel;
        }

        // 해커 탐지 레벨 세팅
        public static void setDetectLevel( eDetectLevel level )
        {
            // Writes the preference first and then the cache, keeping the two in step for later
            // getDetectLevel calls and for the next initInstance.
            PlayerPrefs.SetInt( SOLVOLOR_DETECT_LEVEL, (int)level );
            mUtils.getInstance()._detectLevel = level;
        }


        // byte -> mByte class 변환
        public static mHashtable encodeHashtable( System.Collections.Hashtable table )
        {
            mHashtable result = new mHashtable();

            foreach( DictionaryEntry e in table )
            {
                // Entries are copied with their values as they are, and encodeChangeType is not
                // applied, so a plain int stays an int in the result.
                result.add( e.Key, e.Value);
            }

            return result;
        }

        // mByte -> byte class 변환
        public static System.Collections.Hashtable decodeHashtable( mHashtable table)
        {
            System.Collections.Hashtable result = new System.Collections.Hashtable();

            foreach (DictionaryEntry e in table)
            {
                // Each value is unwrapped, recursing into nested mHashtable values, so the result
                // holds only plain types where wrappers were found.
                object o = decodeChangeType(e.Value);
                result.Add(e.Key, o );
            }

            return result;
        }


        /// <summary>
        /// encodes the change type.
        /// </summary>
        /// <returns>The change type.</returns>
        /// <param name="v">V.</param>
        public static object encodeChangeType(object v)
        {
            // Convert.GetTypeCode returns Empty for null, so a null argument falls through to the
            // final return and comes back as null.
            TypeCode tc = System.Convert.GetTypeCode(v);
            System.Type t;

            switch (tc)
            {
                case TypeCode.Empty:
                    {
                        break;
                    }
                case TypeCode.Object:
                    {
                        t = v.GetType();

                        // This is an exact type comparison: only a Hashtable itself is converted,
                        // and a subclass of it or any other object is returned unchanged.
                        if ( t == typeof(Hashtable))
                        {
                            return mUtils.encodeHashtable( (Hashtable) v);
                        }

                        break;

                    }
                case TypeCode.DBNull: break;
                    
                // Each primitive or string becomes its wrapper, e.g. the int 5 has TypeCode.Int32
                // and returns (mInt)5.
                case TypeCode.Boolean: return (mBool)(bool)v;
                case TypeCode.Byte:     return (mByte)(byte)v;
                case TypeCode.Char:     return (mChar)(char)v;
                case TypeCode.Decimal:  return (mDecimal)(decimal)v;
                case TypeCode.Double:   return (mDouble)(double)v;
                case TypeCode.Single:   return (mFloat)(float)v;
                case TypeCode.Int32:    return (mInt)(int)v;
                case TypeCode.Int64:    return (mLong)(long)v;
                case TypeCode.SByte:    return (mSByte)(sbyte)v;
                case TypeCode.Int16:    return (mShort)(short)v;
                case TypeCode.String:   return (mString)(string)v;
                case TypeCode.UInt32:   return (mUInt)(uint)v;
                case TypeCode.UInt64:   return (mULong)(ulong)v;
                case TypeCode.UInt16:   return (mUShort)(ushort)v;

                // Other codes, such as DateTime, have no wrapper and reach the final return
                // unchanged.
                default:
                    break;

            }

            return v;
        }

        public static object decodeChangeType(object v)
        {
            TypeCode tc = System.Convert.GetTypeCode(v);
            System.Type t;

            switch (tc)
            {
                case TypeCode.Empty:
                    {
                        // nothing..
                        break;
                    }
                // Wrappers are recognised only when Convert.GetTypeCode reports Object for them.
                // The checks compare exact types, so a subclass of a wrapper is not unwrapped.
                case TypeCode.Object:
                    {
                        t = v.GetType();

                        if( t == typeof(mHashtable))
                        {
                            return mUtils.decodeHashtable( (mHashtable)v );
                        }
                        else if (t == typeof(mBool)) { return ((mBool)v).Value; }
                        else if (t == typeof(mByte)) { return ((mByte)v).Value; }
                        else if (t == typeof(mChar)) { return ((mChar)v).Value; }
                        else if (t == typeof(mDecimal)) { return ((mDecimal)v).Value; }
                        else if (t == typeof(mDouble)) { return ((mDouble)v).Value; }
                        else if (t == typeof(mFloat)) { return ((mFloat)v).Value; }
                        else if (t == typeof(mInt)) { return ((mInt)v).Value; }
                        else if (t == typeof(mLong)) { return ((mLong)v).Value; }
                        else if (t == typeof(mSByte)) { return ((mSByte)v).Value; }
                        else if (t == typeof(mShort)) { return ((mShort)v).Value; }
                        else if (t == typeof(mString)) { return ((mString)v).Value; }
                        else if (t == typeof(mUInt)) { return ((mUInt)v).Value; }
                        else if (t == typeof(mULong)) { return ((mULong)v).Value; }
                        else if (t == typeof(mUShort)) { return ((mUShort)v).Value; }

                        break;
                    }

                // Plain primitives and strings land here and are returned unchanged.
                default:
                    break;

            }

            return v;
        }
      

    }
}
