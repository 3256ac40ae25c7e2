// Stands in for the Unity engine: its attributes, log, settings, clock, platform and textures.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 0,
        OSXEditor,
        WindowsEditor,
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
    }

    // A blank placeholder: nothing here draws.
    public class Texture2D : Object
    {
    }
}

// src/ only names these namespaces; an empty one would not reach another assembly, so each holds a marker.
namespace UnityEngine.Networking
{
    internal class Marker
    {
    }
}

namespace UnityEngine.EventSystems
{
    internal class Marker
    {
    }
}
