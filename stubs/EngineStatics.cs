// Stand-in for the Unity engine's static classes Time, Random, Debug, PlayerPrefs, Application and the RuntimePlatform enum (plain, written from the game's calls).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Game time, set by the host on each frame.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Random numbers.</summary>
    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();

        /// <summary>Top excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : s_Random.Next(minInclusive, maxExclusive);

        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
    }

    /// <summary>The console log: printed, and kept in Host.Logged.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(text);
            Host.Logged.Add(text);
        }
    }

    /// <summary>Saved preferences, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => s_Ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => s_Ints[key] = value;
        internal static void Clear() => s_Ints.Clear();
    }

    /// <summary>The player the game runs in: the Android player, with a folder for saved data.</summary>
    public static class Application
    {
        static string s_PersistentDataPath;

        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>A folder that exists; by default a new temporary one. Stand-in: settable.</summary>
        public static string persistentDataPath
        {
            get
            {
                s_PersistentDataPath ??= Path.Combine(Path.GetTempPath(), "unity-data-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set => s_PersistentDataPath = value;
        }
    }

    /// <summary>The platforms a player runs on.</summary>
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
}
