// Stand-in for the Unity engine (not the real engine): time, logging, the application, player
// preferences, resources (text, WAV sounds, JSON assets, blank sprites) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        public const float FrameTime = 1f / 60f;
        internal static double timeAsDouble;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time => (float)timeAsDouble;

        internal static void Advance()
        {
            // deltaTime is always one fixed 1/60-second frame scaled by timeScale, unlike Unity,
            // where it is the measured time of the previous frame.
            deltaTime = FrameTime * timeScale;
            timeAsDouble += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = 0;
            timeAsDouble = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RhythmGame");

        public static event Action quitting;
        /// <summary>
        /// This is always false in this stub, while Unity gives true when running inside the
        /// editor.
        /// </summary>
        public static bool isEditor => false;
        /// <summary>
        /// This property is settable here so that the host can switch the network; in Unity it is
        /// read-only and reports the device's connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The folder for saved data; the host and tests set it.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            // Unity has no setter for this path; here, setting it also drops the cached
            // preferences, so they are read again from the new folder.
            set { dataPath = value; PlayerPrefs.Reload(); }
        }

        /// <summary>
        /// This only raises quitting; unlike Unity, the process keeps running afterwards.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>Keeps its values in a JSON file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Values => store ??= System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File), new JsonSerializerOptions { IncludeFields = true })
            : new Store();

        internal static void Reload() => store = null;

        static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values, new JsonSerializerOptions { IncludeFields = true }));

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.ints.TryGetValue(key, out int value) ? value : defaultValue;
        /// <summary>
        /// Each set writes the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values.ints[key] = value; Save(); }
        public static string GetString(string key, string defaultValue) => Values.strings.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) { Values.strings[key] = value; Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() => text;
    }

    public class Sprite : Object
    {
        /// <summary>A blank placeholder picture with a name.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }

        /// <summary>The stand-in keeps no sample data, so there is nothing to free.</summary>
        public bool UnloadAudioData() => true;

        /// <summary>Reads the length from a WAV file's header: data bytes over bytes per second.</summary>
        internal static AudioClip FromWav(string file)
        {
            using var reader = new BinaryReader(System.IO.File.OpenRead(file));
            reader.ReadBytes(12);
            int bytesPerSecond = 0;
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string chunk = new string(reader.ReadChars(4));
                int size = reader.ReadInt32();
                if (chunk == "data") return new AudioClip { length = bytesPerSecond == 0 ? 0 : (float)size / bytesPerSecond };
                byte[] body = reader.ReadBytes(size + size % 2);
                if (chunk == "fmt ") bytesPerSecond = BitConverter.ToInt32(body, 8);
            }
            return new AudioClip();
        }
    }

    /// <summary>Reads the Resources folder beside the game: text files, WAV sounds and .asset files (JSON naming their class).</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object found)) return found;
            string directory = Path.GetDirectoryName(Path.Combine(folder, path));
            string file = Directory.Exists(directory) ? Directory.GetFiles(directory, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".wav": asset = AudioClip.FromWav(file); break;
                case ".asset":
                    string json = System.IO.File.ReadAllText(file);
                    string typeName = (string)JsonNode.Parse(json)["class"];
                    Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
                    asset = (Object)JsonSerializer.Deserialize(json, type, JsonUtility.options);
                    break;
                default: asset = new TextAsset { text = System.IO.File.ReadAllText(file) }; break;
            }
            asset.name = Path.GetFileName(path);
            return cache[path] = asset;
        }
    }

    /// <summary>Public and [SerializeField] fields, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFieldsOnly } },
            Converters = { new AssetReferenceConverter() },
        };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        static void SerializedFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            foreach (JsonPropertyInfo property in info.Properties.ToList())
                if (!(property.AttributeProvider is FieldInfo field) || field.IsDefined(typeof(NonSerializedAttribute)))
                    info.Properties.Remove(property);
            foreach (FieldInfo field in Cloner.SerializedFields(info.Type).Where(f => !f.IsPublic))
            {
                JsonPropertyInfo property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                property.Get = field.GetValue;
                property.Set = field.SetValue;
                info.Properties.Add(property);
            }
        }

        /// <summary>An asset field holds a resource path; a sprite field names a blank placeholder.</summary>
        class AssetReferenceConverter : JsonConverterFactory
        {
            public override bool CanConvert(Type type) => typeof(Object).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type);
            public override JsonConverter CreateConverter(Type type, JsonSerializerOptions options) =>
                (JsonConverter)Activator.CreateInstance(typeof(Reference<>).MakeGenericType(type));

            class Reference<T> : JsonConverter<T> where T : Object
            {
                public override T Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
                {
                    string path = reader.GetString();
                    if (path == null) return null;
                    return typeof(T) == typeof(Sprite) ? (T)(Object)new Sprite(path) : Resources.Load<T>(path);
                }

                public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) => writer.WriteStringValue(value?.name);
            }
        }
    }
}
