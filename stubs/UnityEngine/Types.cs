// Stand-in for the Unity engine: values, assets, settings, the device and the attributes the
// scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y); }
    }

    [Serializable]
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// A fixed step: each Frame adds exactly this to time, whereas Unity measures deltaTime
        /// from the real frame.
        /// </summary>
        public static float deltaTime = 1f / 30f;
        public static int frameCount;
    }

    public static class Random
    {
        /// <summary>
        /// Range draws with NextDouble, which stays below 1, so it never returns max itself, while
        /// Unity's float Range can.
        /// </summary>
        static readonly System.Random azar = new System.Random();
        /// <summary>A float in [min, max].</summary>
        public static float Range(float min, float max) { return min + (float)azar.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> valores = new Dictionary<string, object>();
        public static string GetString(string key) { return valores.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
        public static void SetString(string key, string value) { valores[key] = value; }
        public static int GetInt(string key) { return valores.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { valores[key] = value; }
        public static void DeleteKey(string key) { valores.Remove(key); }
    }

    public static class Application
    {
        public static string persistentDataPath = "";
        public static bool isPlaying = true;
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    /// <summary>The device's screen, set by the host.</summary>
    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 420;
    }

    public class Sprite : Object { }
    public class Font : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader, never null, unlike Unity, which returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader.name; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    /// <summary>
    /// The required type is discarded, so AddComponent adds nothing with the script, whereas Unity
    /// also adds the required component when it is missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    /// <summary>Unity's rule on Newtonsoft.Json: public and [SerializeField] fields only.</summary>
    public static class JsonUtility
    {
        sealed class SoloCampos : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type tipo)
            {
                var campos = new List<MemberInfo>();
                // A field whose class lacks [Serializable] is still written here, and Newtonsoft
                // also writes dictionaries, both of which Unity's JsonUtility leaves out.
                foreach (FieldInfo f in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)))) campos.Add(f);
                return campos;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization serialization)
            {
                JsonProperty p = base.CreateProperty(member, serialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings ajustes = new JsonSerializerSettings { ContractResolver = new SoloCampos() };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, ajustes); }
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, ajustes); }
    }
}
