// Stand-in for the Unity engine: Resources, read from a Resources folder beside the assemblies,
// and PlayerPrefs, kept in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// A prefab that the host registered, a TextAsset from path.xml, or a ScriptableObject from
        /// path.json; null where there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab;
            if (Scene.Prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                return prefab;
            }
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (systemTypeInstance == typeof(TextAsset) && File.Exists(file + ".xml"))
            {
                return new TextAsset(File.ReadAllText(file + ".xml"));
            }
            if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && File.Exists(file + ".json"))
            {
                using (var document = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                {
                    var asset = (Object)Read(document.RootElement, systemTypeInstance);
                    asset.name = path;
                    return asset;
                }
            }
            return null;
        }

        /// <summary>
        /// Public and [SerializeField] fields by name, enums by name; a string where an engine
        /// object is expected names another resource.
        /// </summary>
        private static object Read(JsonElement json, Type type)
        {
            if (json.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (typeof(Object).IsAssignableFrom(type) && json.ValueKind == JsonValueKind.String)
            {
                return Load(json.GetString(), type);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, json.GetString());
            }
            if (type.IsArray)
            {
                var array = Array.CreateInstance(type.GetElementType(), json.GetArrayLength());
                var index = 0;
                foreach (var item in json.EnumerateArray())
                {
                    array.SetValue(Read(item, type.GetElementType()), index++);
                }
                return array;
            }
            if (json.ValueKind != JsonValueKind.Object)
            {
                return json.Deserialize(type);
            }
            var value = Activator.CreateInstance(type, true);
            foreach (var property in json.EnumerateObject())
            {
                var field = type.GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                {
                    field.SetValue(value, Read(property.Value, field.FieldType));
                }
            }
            return value;
        }
    }

    /// <summary>
    /// Kept in the JSON file that the PLAYERPREFS_PATH environment variable names (by default in
    /// the temporary folder), so a second launch reads what the first saved.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
                    ?? Path.Combine(Path.GetTempPath(), "unity-stand-in-playerprefs.json");
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void ClearCache()
        {
            values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum SystemLanguage
    {
        English
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// No keyboard here.
    /// </summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }
}
