/*
 * Tests the core helpers on the stub engine: singletons, delegates bound by method name, a
 * frame-driven timer, string encryption and the nested hashtable fed by JSON2. Parallel runs are
 * off because tests share static state such as GameObject.live, PlayerPrefs and singleton
 * instances.
 */
using System;
using System.Collections;
using dorneRen;
using dorneRen.NET;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dorneRen.Tests
{
    public class Counter { }

    /// <summary>
    /// onTimer matches the esTimer.onTimer signature and counts calls, showing how often a timer or
    /// delegate fired.
    /// </summary>
    public class Listener : MonoBehaviour
    {
        public int calls;
        public void onTimer(esTimer timer) { calls++; }
    }

    public class FoundSingleton : esMonoSingleton<FoundSingleton> { }

    /// <summary>
    /// Nothing carries it beforehand, so instance must make one; inits shows Init ran once.
    /// </summary>
    public class MadeSingleton : esMonoSingleton<MadeSingleton>
    {
        public int inits;
        public override void Init() { inits++; }
    }

    public class CoreTests
    {
        [Fact]
        public void singletonSharesOneInstance()
        {
            Assert.Same(esSingleton<Counter>.instance, esSingleton<Counter>.instance);
        }

        [Fact]
        public void monoSingletonFindsLiveComponentOrMakesOne()
        {
            var live = new GameObject("live", typeof(FoundSingleton));
            Assert.Same(live.GetComponent<FoundSingleton>(), FoundSingleton.instance);

            var made = MadeSingleton.instance;
            // The made object is named after the type's full name, here
            // "[Singleton]dorneRen.Tests.MadeSingleton".
            Assert.Equal("[Singleton]" + typeof(MadeSingleton), made.gameObject.name);
            Assert.Equal(1, made.inits);
            Assert.Same(made, MadeSingleton.instance);
            // Removes the object from the shared GameObject.live list, so later tests do not find
            // it.
            UnityEngine.Object.DestroyImmediate(live);
        }

        [Fact]
        public void delegateCallsBoundMethodAndRecordsParameterTypes()
        {
            var obj = new GameObject("delegate", typeof(Listener));
            var listener = obj.GetComponent<Listener>();
            var bound = new esDelegate();
            Assert.Null(bound.createDelegate<esTimer.onTimer>());

            bound.setDelegate(listener, "onTimer");
            bound.createDelegate<esTimer.onTimer>()(null);
            Assert.Equal(1, listener.calls);

            // The test expects parameters to follow the delegate's signature, then to hold only
            // what addMethodParamType adds after createMethodParamType.
            bound.updateDelegateParameter<esTimer.onTimer>();
            Assert.Equal(new[] { typeof(esTimer) }, bound.parameters);
            bound.createMethodParamType();
            bound.addMethodParamType(typeof(string));
            Assert.Equal(new[] { typeof(string) }, bound.parameters);
            UnityEngine.Object.DestroyImmediate(obj);
        }

        [Fact]
        public void timerCountsDownAndCallsOnce()
        {
            var obj = new GameObject("timer", typeof(Listener), typeof(esTimer));
            var timer = obj.GetComponent<esTimer>();
            timer.delegator.setDelegate(obj.GetComponent<Listener>(), "onTimer");
            Assert.False(timer.startTimer(0));
            // One second at 0.4 s a frame: after two frames (0.8 s) nothing fires; six frames (2.4
            // s) give exactly one call, so the timer does not repeat.
            Assert.True(timer.startTimer(1f));
            MonoBehaviour.RunFrame(0.4f);
            MonoBehaviour.RunFrame(0.4f);
            Assert.Equal(0, obj.GetComponent<Listener>().calls);
            for (int i = 0; i < 4; i++) MonoBehaviour.RunFrame(0.4f);
            Assert.Equal(1, obj.GetComponent<Listener>().calls);

            timer.startTimer(1f);
            timer.stopTimer();
            for (int i = 0; i < 4; i++) MonoBehaviour.RunFrame(0.4f);
            Assert.Equal(1, obj.GetComponent<Listener>().calls);

            timer.destroyTimer();
            // The stub's Destroy and DestroyImmediate both remove the component from the list at
            // once, so GetComponent gives null here.
            Assert.Null(obj.GetComponent<esTimer>());
            UnityEngine.Object.DestroyImmediate(obj);
        }

        [Fact]
        public void cryptoRoundTripsWithValidKeysOnly()
        {
            foreach (var key in new[] { new string('k', 16), new string('k', 24), new string('k', 32) })
            {
                var data = esCrypto.encrypt("비밀 text", key);
                Assert.NotEqual(System.Text.Encoding.UTF8.GetBytes("비밀 text"), data);
                Assert.Equal("비밀 text", esCrypto.decrypt(data, key));
            }
            // A 5-character key gives null on both encrypt and decrypt.
            Assert.Null(esCrypto.encrypt("text", "short"));
            Assert.Null(esCrypto.decrypt(esCrypto.encrypt("text", new string('k', 16)), "short"));
        }

        [Fact]
        public void hashtableConvertsNestsFiltersAndCopies()
        {
            // JSON2 turns every number into a double, so "kind" is compared with 1.0 below, not 1.
            var table = (esHashtable)JSON2.JsonDecode("{\"a\":{\"kind\":1,\"n\":\"3\"},\"b\":{\"kind\":2,\"n\":4.0},\"c\":{\"kind\":1,\"n\":5}}");
            // get<T> converts along the path: the string "3" reads as int 3, the double 4.0 as the
            // string "4", and a missing row "x" as 0.
            Assert.Equal(3, table.get<int>("a", "n"));
            Assert.Equal("4", table.get<string>("b", "n"));
            Assert.Equal(0, table.get<int>("x", "n"));
            Assert.Equal(3, table.getRowCount());
            Assert.Equal(2, table.getRowCount("kind", 1.0));
            Assert.Equal(new[] { "a", "b", "c" }, Sorted(table.getRowKeyList()));
            Assert.Equal(new[] { "a", "c" }, Sorted(table.getRowKeyList("kind", 1.0)));

            table.add("d", new esHashtable());
            table.set("d", "plain");
            Assert.Equal("plain", table.get<string>("d"));

            table.deepCopy(out esHashtable copy);
            copy.get<esHashtable>("a").set("n", "9");
            // deepCopy copies nested tables too: changing "a" in the copy leaves the original at
            // 3.
            Assert.Equal(3, table.get<int>("a", "n"));
            Assert.Equal(9, copy.get<int>("a", "n"));
            table.printTable("table");
        }

        [Fact]
        public void jsonDecodesEachKindAndRefusesMalformedText()
        {
            var table = (esHashtable)JSON2.JsonDecode("{\"list\":[1,\"s\",true,null]}");
            Assert.Equal(new ArrayList { 1.0, "s", true, null }, table.get<ArrayList>("list"));
            // Truncated text makes JsonDocument throw JsonException, which JsonDecode turns into
            // null.
            Assert.Null(JSON2.JsonDecode("{\"a\":"));
        }

        /// <summary>
        /// Sorts so the comparison does not depend on the order getRowKeyList returns keys in.
        /// </summary>
        internal static string[] Sorted(ArrayList list)
        {
            var keys = (string[])list.ToArray(typeof(string));
            Array.Sort(keys);
            return keys;
        }
    }
}
