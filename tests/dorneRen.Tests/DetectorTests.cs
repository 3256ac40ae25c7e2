/*
 * Tests protected values and hack reports at each detect level: a test flips a value's hidden
 * bytes through reflection, then checks what reads back and what is reported. The class listens as
 * an IHackEvent observer and on the eHackObserver event, to tell the two paths apart; xUnit makes
 * one instance per test, so the constructor subscribes and Dispose undoes it and resets the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using dorneRen.Detector.Type;
using dorneRen.Detector.Util;
using UnityEngine;
using Xunit;

namespace dorneRen.Tests
{
    public class DetectorTests : IHackEvent, IDisposable
    {
        /// <summary>
        /// Reports given to onAttackHacking through attachObserver.
        /// </summary>
        private readonly List<esHashtable> _observed = new List<esHashtable>();
        /// <summary>
        /// Reports raised through the eHackObserver event.
        /// </summary>
        private readonly List<esHashtable> _events = new List<esHashtable>();

        public DetectorTests()
        {
            mHackEvent.attachObserver(this);
            mHackEvent.getInstance().eHackObserver += _events.Add;
        }

        public void Dispose()
        {
            mHackEvent.detachObserver(this);
            mHackEvent.getInstance().eHackObserver -= _events.Add;
            // The level lives in PlayerPrefs, which the stub keeps for the whole process.
            mUtils.setDetectLevel(mUtils.eDetectLevel.LEVEL_0);
        }

        void IHackEvent.onAttackHacking(esHashtable data) { _observed.Add(data); }

        /// <summary>
        /// Reads the private _v field, the bytes a value is kept in; the array itself comes back,
        /// so writing into it changes the stored value.
        /// </summary>
        private static byte[] held(mTypeBase value)
        {
            return (byte[])typeof(mTypeBase).GetField("_v", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(value);
        }

        [Fact]
        public void protectedValuesConvertBothWaysAndHideTheirBytes()
        {
            // At every level each type converts both ways unchanged, while the held bytes differ
            // from the plain encoding, such as BitConverter's bytes of 123456.
            foreach (mUtils.eDetectLevel level in Enum.GetValues(typeof(mUtils.eDetectLevel)))
            {
                mUtils.setDetectLevel(level);
                mInt i = 123456; mUInt ui = 7u; mLong l = -8L; mULong ul = 9ul; mShort s = -10; mUShort us = 11;
                mByte b = 12; mSByte sb = -13; mChar c = 'ㄱ'; mFloat f = 1.5f; mDouble d = -2.25; mDecimal m = 3.125m;
                mBool t = true; mString str = "문자열";
                Assert.Equal(123456, (int)i); Assert.Equal(7u, (uint)ui); Assert.Equal(-8L, (long)l); Assert.Equal(9ul, (ulong)ul);
                Assert.Equal(-10, (short)s); Assert.Equal(11, (ushort)us); Assert.Equal(12, (byte)b); Assert.Equal(-13, (sbyte)sb);
                Assert.Equal('ㄱ', (char)c); Assert.Equal(1.5f, (float)f); Assert.Equal(-2.25, (double)d); Assert.Equal(3.125m, (decimal)m);
                Assert.True(t); Assert.Equal("문자열", (string)str);
                Assert.NotEqual(BitConverter.GetBytes(123456), held(i));
                Assert.NotEqual(System.Text.Encoding.UTF8.GetBytes("문자열"), held(str));
            }
            Assert.Empty(_observed);
        }

        [Fact]
        public void detectLevelIsKeptInPlayerPrefs()
        {
            mUtils.setDetectLevel(mUtils.eDetectLevel.LEVEL_2);
            Assert.Equal(mUtils.eDetectLevel.LEVEL_2, mUtils.getDetectLevel());
            // Stored as the enum's int value, here 2.
            Assert.Equal(2, PlayerPrefs.GetInt("solvolor_detect_level", 0));
        }

        [Fact]
        public void changedBytesAreIgnoredAtLevel0()
        {
            mUtils.setDetectLevel(mUtils.eDetectLevel.LEVEL_0);
            mInt value = 100;
            held(value)[0] ^= 0xFF;
            // At LEVEL_0 the flipped byte shows in the value read back and nothing is reported.
            Assert.NotEqual(100, (int)value);
            Assert.Empty(_observed);
        }

        [Fact]
        public void changedBytesAreReportedAtLevel1()
        {
            mUtils.setDetectLevel(mUtils.eDetectLevel.LEVEL_1);
            mInt value = 100;
            held(value)[0] ^= 0xFF;
            Assert.NotEqual(100, (int)value);
            Assert.Single(_observed);
            Assert.Equal("LEVEL_1", _observed[0].get<string>(mHackEvent.KEY_LEVEL));
            // At LEVEL_1 the change stays and one report names the level and says it can not be
            // restored.
            Assert.Contains("can not restore", _observed[0].get<string>(mHackEvent.KEY_MESSAGE));
            // The observer and the event receive the very same hashtable.
            Assert.Same(_observed[0], Assert.Single(_events));
        }

        [Fact]
        public void changedBytesAreRestoredAtLevel2()
        {
            mUtils.setDetectLevel(mUtils.eDetectLevel.LEVEL_2);
            mString value = "gold";
            held(value)[1] ^= 0x0F;
            // At LEVEL_2 the value reads back as "gold", and two reads give only one report.
            Assert.Equal("gold", (string)value);
            Assert.Equal("gold", (string)value);
            Assert.Single(_observed);
            Assert.Equal("LEVEL_2", _observed[0].get<string>(mHackEvent.KEY_LEVEL));
            Assert.Contains("restored", _observed[0].get<string>(mHackEvent.KEY_MESSAGE));
            Assert.Single(_events);

            // With the observer detached, the next report reaches only the event: _events grows to
            // 2 while _observed stays at 1.
            mHackEvent.detachObserver(this);
            mInt other = 5;
            held(other)[0] ^= 0x01;
            Assert.Equal(5, (int)other);
            Assert.Single(_observed);
            Assert.Equal(2, _events.Count);
        }

        [Fact]
        public void sendHackObserverAddsTheLevel()
        {
            mUtils.setDetectLevel(mUtils.eDetectLevel.LEVEL_1);
            var data = new esHashtable();
            data.add(mHackEvent.KEY_MESSAGE, "sent");
            // sendHackObserver adds the current level to the data and raises only the event, not
            // the attached observers.
            mHackEvent.sendHackObserver(data);
            Assert.Equal("LEVEL_1", Assert.Single(_events).get<string>(mHackEvent.KEY_LEVEL));
            Assert.Empty(_observed);
        }

        [Fact]
        public void hashtableStoresNestedValuesProtected()
        {
            var plain = new Hashtable { { "gold", 10 }, { "name", "hero" }, { "bag", new Hashtable { { "potion", 3L } } } };
            // encodeHashtable wraps each value in its protected type, nested tables included: int
            // becomes mInt, long mLong.
            mHashtable table = mUtils.encodeHashtable(plain);
            Assert.IsType<mInt>(table["gold"]);
            Assert.IsType<mLong>(table.get<mHashtable>("bag")["potion"]);
            Assert.Equal(10, table.get<int>("gold"));
            Assert.Equal("hero", table.get<string>("name"));

            table.deepCopy(out mHashtable copy);
            // Setting an int on the copy stores it as mInt and leaves the original at 10.
            copy.set("gold", 20);
            Assert.Equal(10, table.get<int>("gold"));
            Assert.IsType<mInt>(copy["gold"]);
            Assert.Equal(3L, copy.get<mHashtable>("bag").get<long>("potion"));

            // decodeHashtable gives plain values back, the nested table as a Hashtable.
            Hashtable decoded = mUtils.decodeHashtable(table);
            Assert.Equal(10, decoded["gold"]);
            Assert.Equal(3L, ((Hashtable)decoded["bag"])["potion"]);
            int step = 0;
            mHashtable.printTable(table, ref step);
        }
    }
}
