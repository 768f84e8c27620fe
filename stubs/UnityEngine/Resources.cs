// Stand-in for UnityEngine's Resources, JsonUtility and the assets they hand out (Sprite, TextAsset) (Unity can't be had here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        internal Sprite(string name)
        {
            this.name = name;
        }
    }

    public class TextAsset : Object
    {
        readonly string mText;

        public TextAsset(string text)
        {
            mText = text;
        }

        public string text
        {
            get { return mText; }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), Object> sLoaded = new Dictionary<(Type, string), Object>();

        // Not Unity API: makes the tree an asset (out of the scene, never woken, never found) loadable under path.
        public static void Register(string path, GameObject prefab)
        {
            prefab.transform.Detach();
            sPrefabs[path] = prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // A registered prefab; else Resources/<path>.txt beside the build as a TextAsset; a Sprite or
        // AudioClip is a blank placeholder named after the path. The same object on every load.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (sPrefabs.TryGetValue(path, out var prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                return prefab;
            }
            if (sLoaded.TryGetValue((systemTypeInstance, path), out var loaded))
            {
                return loaded;
            }
            if (systemTypeInstance == typeof(Sprite))
            {
                loaded = new Sprite(path);
            }
            else if (systemTypeInstance == typeof(AudioClip))
            {
                loaded = new AudioClip(path, 1f);
            }
            else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                if (File.Exists(file))
                {
                    loaded = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            if (loaded != null)
            {
                sLoaded[(systemTypeInstance, path)] = loaded;
            }
            return loaded;
        }

        internal static void Clear()
        {
            foreach (var prefab in sPrefabs.Values)
            {
                prefab.Discard();
            }
            sPrefabs.Clear();
            sLoaded.Clear();
        }
    }

    // System.Text.Json over public instance fields (as Unity serializes them); enums as numbers; missing fields keep their defaults.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { PublicFieldsOnly } },
        };

        static void PublicFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (!(info.Properties[i].AttributeProvider is FieldInfo field) || !field.IsPublic || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
                {
                    info.Properties.RemoveAt(i);
                }
            }
        }

        public static string ToJson(object obj)
        {
            return obj == null ? string.Empty : JsonSerializer.Serialize(obj, obj.GetType(), sOptions);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            return JsonSerializer.Deserialize(json, type, sOptions);
        }
    }
}
