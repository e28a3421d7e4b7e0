// Stand-in for UnityEngine's small services: Time on a simulated clock, PlayerPrefs (kept in a
// file the host names), Resources, Debug, Application, Input, yield instructions and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            // realtimeSinceStartup moves only by the dt passed in, unlike Unity, where it follows
            // the real clock; like Unity's, it ignores timeScale.
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            timeScale = 1f;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string file;

        /// <summary>Forgets what is held, then reads the file (if any); Save writes back to it.</summary>
        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path != null && File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        public static void Save()
        {
            // Nothing reaches the file unless Save is called, unlike Unity, which also writes the
            // prefs to disk when the application quits.
            if (file != null)
                File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Registers a prefab: it leaves the scene, never wakes, and Instantiate copies it.</summary>
        public static void Add(string path, GameObject prefab)
        {
            prefab.isAsset = true;
            Engine.roots.Remove(prefab);
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>A registered prefab, a TextAsset from the output's Resources/ folder, or a blank Sprite, Material or AudioClip.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Any path gives an object of these three types here, unlike Unity, which returns null
            // when no asset is at the path.
            if (systemTypeInstance == typeof(Sprite) || systemTypeInstance == typeof(Material) || systemTypeInstance == typeof(AudioClip))
            {
                Object blank = (Object)Activator.CreateInstance(systemTypeInstance);
                blank.name = Path.GetFileName(path);
                return blank;
            }
            if (prefabs.TryGetValue(path, out GameObject prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
                return prefab;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (found != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found) };
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Set by Quit; the host stops on it.</summary>
        public static bool isQuitting;

        public static void Quit()
        {
            isQuitting = true;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public class TextAsset : Object
    {
        public string text;

        public override string ToString()
        {
            return text;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}
