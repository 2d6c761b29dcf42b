// Stand-in for Unity's sound device and saved preferences (UnityEngine). An AudioSource prints a
// line for each sound it starts or stops; an AudioClip is a blank placeholder with a name.
// PlayerPrefs are kept in one plain file that the host names, a line a key: key, tab, value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool _playing;
        public AudioClip clip;
        public bool mute;
        public float volume = 1, pitch = 1;

        public void Play()
        {
            _playing = true;
            Print("plays " + clip?.name);
        }

        public void Stop()
        {
            if (_playing)
            {
                _playing = false;
                Print("stops " + clip?.name);
            }
        }

        public void PlayOneShot(AudioClip clip) => Print("plays " + clip.name + " once");

        void Print(string what) => Console.WriteLine($"[sound] {name} {what}{(mute ? " (muted)" : "")}");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> _prefs = new Dictionary<string, string>();
        static string _path;

        // The host's file; without one they are kept in memory.
        public static void UseFile(string path)
        {
            _path = path;
            _prefs.Clear();
            if (File.Exists(path))
                foreach (var kv in File.ReadAllLines(path).Select(l => l.Split('\t', 2)))
                    _prefs[kv[0]] = kv[1];
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => int.TryParse(GetString(key, null), out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue) => _prefs.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            _prefs[key] = value;
            if (_path != null)
                File.WriteAllLines(_path, _prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
