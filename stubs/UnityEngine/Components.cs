// Stand-in for the Unity engine, not Unity itself: the built-in components, assets and services the
// game's scripts use, each doing its plain work; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component Clone()
        {
            var copy = (Renderer)base.Clone();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>Not in Unity: how often Play was called, for a run to read.</summary>
        public int timesPlayed;

        public void Play() { timesPlayed++; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>())
                    .FirstOrDefault(c => !(c is null) && c.enabled);
            }
        }

        /// <summary>Screen points map to world x, y one to one; the ray looks along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -1000), new Vector3(0, 0, 1)); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The front-most active object whose enabled box holds the ray's x, y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            BoxCollider best = null;
            foreach (GameObject g in Engine.Active())
                foreach (BoxCollider box in g.components.OfType<BoxCollider>())
                {
                    Transform t = g.transform;
                    bool inside = Math.Abs(ray.origin.x - t.position.x) <= Math.Abs(box.size.x * t.localScale.x) / 2
                        && Math.Abs(ray.origin.y - t.position.y) <= Math.Abs(box.size.y * t.localScale.y) / 2;
                    if (box.enabled && inside && (best is null || t.position.z < best.transform.position.z)) best = box;
                }
            hit = new RaycastHit { collider = best };
            return !(best is null);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Resources
    {
        /// <summary>A Sprite named after Resources/name.png beside the program, or null; the art is not read.</summary>
        public static T Load<T>(string path) where T : Object
        {
            bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"));
            return found && typeof(T).IsAssignableFrom(typeof(Sprite)) ? (T)(Object)new Sprite { name = path } : null;
        }
    }

    /// <summary>In memory: a missing key, or one of another type, reads 0, 0 or "".</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>The maximum is excluded, as in Unity.</summary>
        public static int Range(int min, int max) { return generator.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
