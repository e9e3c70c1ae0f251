// Stand-in for Unity's services (UnityEngine): time, input, random numbers, saved preferences, the application and audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Random
    {
        static readonly System.Random numbers = new System.Random();

        public static float value { get { return (float)numbers.NextDouble(); } }

        public static int Range(int min, int max) { return numbers.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)numbers.NextDouble() * (max - min); }
    }

    // Keys live in memory; Save writes them to a file in the working folder, read back on the next run.
    public static class PlayerPrefs
    {
        public static string file = "playerprefs.txt";
        static Dictionary<string, string> saved;

        static Dictionary<string, string> keys
        {
            get
            {
                if (saved == null)
                {
                    saved = new Dictionary<string, string>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] kv = line.Split('\t', 2);
                            saved[kv[0]] = kv[1];
                        }
                    }
                }
                return saved;
            }
        }

        public static bool HasKey(string key) { return keys.ContainsKey(key); }

        // Values are kept with a type mark: "i" for an int, "s" for a string.
        public static int GetInt(string key)
        {
            return keys.TryGetValue(key, out string v) && v.StartsWith("i") ? int.Parse(v.Substring(1)) : 0;
        }

        public static void SetInt(string key, int value) { keys[key] = "i" + value; }

        public static void SetString(string key, string value) { keys[key] = "s" + value; }

        public static void Save() { File.WriteAllLines(file, keys.Select(kv => kv.Key + "\t" + kv.Value)); }

        public static void DeleteAll()
        {
            keys.Clear();
            File.Delete(file);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

        public static void Quit() { Engine.quit = true; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // A sound that would be heard prints one line; a muted one prints nothing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { PlayOneShot(clip); }

        // A source only prints as it starts, so stopping leaves nothing to undo.
        public void Stop() { }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip && AudioListener.volume > 0)
            {
                Console.WriteLine("[sound] " + clip.name);
            }
        }
    }
}
