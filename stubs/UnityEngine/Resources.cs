// Stand-in for the Unity engine (UnityEngine): Resources.Load<T> reading Resources/<path>.json beside the built program. Not the engine; only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!cache.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;
                asset = typeof(ScriptableObject).IsAssignableFrom(typeof(T))
                    ? ScriptableObject.CreateSilent(typeof(T))
                    : (Object)Activator.CreateInstance(typeof(T), true);
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    Fill(asset, doc.RootElement);
                asset.name = Path.GetFileName(path);
                cache[path] = asset;
                if (asset is ScriptableObject so) so.SendCreated();
            }
            return asset as T;
        }

        internal static void ResetAll() => cache.Clear();

        static void Fill(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in Serialized.Fields(target.GetType()))
                if (json.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(target, Read(v, f.FieldType));
        }

        static object Read(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            // Unity links such a field to the referenced asset itself. Here each reference gets a
            // new blank object, so two fields naming the same asset hold different objects.
            if (typeof(Object).IsAssignableFrom(t)) return Placeholder(t, v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString());
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                var items = new List<object>();
                foreach (JsonElement e in v.EnumerateArray()) items.Add(Read(e, et));
                Array a = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (JsonElement e in v.EnumerateArray()) l.Add(Read(e, t.GetGenericArguments()[0]));
                return l;
            }
            object o = Activator.CreateInstance(t, true);
            Fill(o, v);
            return o;
        }

        // An engine-object field gets a blank placeholder named by the JSON string.
        static Object Placeholder(Type t, string name)
        {
            if (t.IsAbstract) return null;
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                ScriptableObject so = ScriptableObject.CreateSilent(t);
                so.name = name;
                return so;
            }
            if (t == typeof(GameObject)) return StandIn.MakeAsset(new GameObject(name));
            if (typeof(Component).IsAssignableFrom(t))
                return StandIn.MakeAsset(new GameObject(name)).AddComponent(t);
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }
    }
}
