// Stand-in for the game engine's audio, rendering and storage (UnityEngine.AudioSource, AudioClip,
// Material, Renderer, Camera, PlayerPrefs). Nothing is drawn or heard: an AudioSource plays a
// clip for the clip's length and tells the host what starts; PlayerPrefs are kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>Raised whenever a source starts a clip, for the host to show.</summary>
        public static event Action<AudioSource, AudioClip> started;

        private float playingUntil;
        public AudioClip clip;
        public float pitch = 1;

        /// <summary>True while the clip started by Play lasts, in real time.</summary>
        public bool isPlaying => clip != null && Time.unscaledTime < playingUntil;

        public void Play()
        {
            if (clip == null) return;
            playingUntil = Time.unscaledTime + clip.length / Mathf.Abs(pitch);
            started?.Invoke(this, clip);
        }

        public void Stop() => playingUntil = 0;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) started?.Invoke(this, oneShot);
        }
    }

    public sealed class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Components.OfType<Camera>().FirstOrDefault(c => c && c.isActiveAndEnabled && c.gameObject.tag == "MainCamera");

        /// <summary>Viewport x and y (0 to 1) at distance z in front of the camera, in world space.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float halfHeight = orthographic ? orthographicSize : position.z * MathF.Tan(fieldOfView * MathF.PI / 360f);
            var rotation = transform.rotation;
            return transform.position + rotation * new Vector3((position.x * 2 - 1) * halfHeight * aspect, (position.y * 2 - 1) * halfHeight, position.z);
        }
    }

    /// <summary>
    /// Saved preferences, kept in the file that the PLAYERPREFS_FILE environment variable names
    /// (by default PlayerPrefs.txt in the program's folder of the user's local application data).
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string loadedFrom;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string path && path != ""
            ? path
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Assembly.GetEntryAssembly()?.GetName().Name ?? "Game", "PlayerPrefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values.Clear();
                if (File.Exists(loadedFrom))
                {
                    foreach (var line in File.ReadAllLines(loadedFrom).Where(l => l.Contains('\t')))
                        values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value));
        }
    }
}
