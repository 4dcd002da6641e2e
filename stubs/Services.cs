// Stand-in for the Unity engine (not Unity itself): physics, time, input, resources, saved
// preferences, sound and the plain components and assets that the game's scripts call, written
// from their callers. The speaker prints a line for each Play and Stop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value) { m_textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return m_textures.TryGetValue(name, out t) ? t : null; }
    }

    public class Camera : Component { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("[sound] " + name + " stops");
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active BoxCollider on the mask's layers along the ray: an axis-aligned box of
        /// its size times its object's scale around the object's position. A ray starting inside a
        /// box does not hit it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = maxDistance;
            foreach (GameObject go in Host.s_objects)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                Vector3 half = Vector3.Scale(box.size, go.transform.lossyScale) * 0.5f;
                Vector3 o = origin - go.transform.position;
                float enter = float.NegativeInfinity, exit = nearest;
                for (int a = 0; a < 3; a++)
                {
                    if (Math.Abs(d[a]) < 1e-8f)
                    {
                        if (Math.Abs(o[a]) > Math.Abs(half[a])) exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (-Math.Abs(half[a]) - o[a]) / d[a], t2 = (Math.Abs(half[a]) - o[a]) / d[a];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit)
                {
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : layerName == "Interactable" ? 8 : -1; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0; }

        /// <summary>Not Unity's API: the host sets an axis for the coming frame, as the mouse would.</summary>
        public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }
    }

    public static class Random
    {
        static readonly System.Random s_random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) { return s_random.Next(min, max); }
    }

    public static class Resources
    {
        /// <summary>Each file of Resources/path beside the program is a GameObject asset named after it, in name order.</summary>
        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir))
            {
                return new Object[0];
            }
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (Object)new GameObject(Path.GetFileNameWithoutExtension(f), false)).ToArray();
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, read at first use.</summary>
    public static class PlayerPrefs
    {
        const string FILE = "PlayerPrefs.txt";
        internal static Dictionary<string, float> s_values;

        static Dictionary<string, float> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, float>();
                    foreach (string line in File.Exists(FILE) ? File.ReadAllLines(FILE) : new string[0])
                    {
                        int eq = line.LastIndexOf('=');
                        s_values[line.Substring(0, eq)] = float.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
                    }
                }
                return s_values;
            }
        }

        public static float GetFloat(string key, float defaultValue = 0) { float v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static void Save()
        {
            if (s_values != null)
            {
                File.WriteAllLines(FILE, s_values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
            }
        }

        public static void DeleteAll()
        {
            s_values = new Dictionary<string, float>();
            File.Delete(FILE);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_persistent = new List<UnityAction>();
        readonly List<UnityAction> m_runtime = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_runtime.Add(call); }

        /// <summary>Not Unity's API here: a listener that the scene stores, as the Inspector does.</summary>
        public void AddPersistentListener(UnityAction call) { m_persistent.Add(call); }

        public int GetPersistentEventCount() { return m_persistent.Count; }

        public void Invoke()
        {
            foreach (UnityAction call in m_persistent.Concat(m_runtime).ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Present because the scripts import the namespace; none of its members are called.</summary>
    public static class Assert { }
}
