// Stand-in for the Unity engine (UnityEngine): application, prefs kept in a file, input, logging, resources, audio,
// animation and physics records. Nothing is rendered or played: audio and animation only record what was played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        /// <summary>From the environment's LANG: ru gives Russian, anything else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
        }

        public static void Quit() { Engine.quit = true; }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
    }

    /// <summary>Every Set is written to the file at once, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        static PlayerPrefs()
        {
            Use(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "car-combat", "prefs.txt"));
        }

        internal static void Use(string path)
        {
            file = path ?? file;
            values.Clear();
            if (!File.Exists(file))
                return;
            foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[f[0]] = f[1] == "i" ? (object)int.Parse(f[2], CultureInfo.InvariantCulture) : float.Parse(f[2], CultureInfo.InvariantCulture);
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : "f") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is float f ? f : 0f;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        /// <summary>The file is written only when a value changes: some scripts set the same key every frame.</summary>
        static void Set(string key, object value)
        {
            object old;
            if (values.TryGetValue(key, out old) && old.Equals(value))
                return;
            values[key] = value;
            Save();
        }

        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True for the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Load(path); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled Camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }

        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clips played, in order; "" for the default clip.</summary>
        public readonly List<string> played = new List<string>();

        public void Play() { played.Add(""); }

        public void Play(string animation) { played.Add(animation); }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>An impulse adds force / mass to the velocity; no physics engine moves the body.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            if (mode == ForceMode.Impulse)
                velocity += force / mass;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other) { gameObject = other; }
    }
}
