// Stand-in for the Unity engine (UnityEngine): Instantiate's deep copy and the serialised-field rule it shares with Resources.Load. Not the engine; only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        // Fields the engine would serialise: public or [SerializeField], not static/const/readonly/[NonSerialized], of a serialisable kind.
        internal static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] f)) return f;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (fi.IsInitOnly || fi.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!fi.IsPublic && fi.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(fi.FieldType)) continue;
                    list.Add(fi);
                }
            return cache[type] = list.ToArray();
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsPlain(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsPlain(t.GetGenericArguments()[0]);
            return IsPlain(t);
        }

        static bool IsPlain(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsGenericTypeDefinition || t.IsAbstract || t.IsInterface || t == typeof(object)) return false;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || typeof(UnityEventBase).IsAssignableFrom(t);
        }

        internal static bool IsSerializableClass(Type t) =>
            !t.IsValueType && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) &&
            !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsPlain(t);
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null) return CloneLoose(original);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = Build(src, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                if (p.Key is Transform st)
                {
                    var ct = (Transform)p.Value;
                    ct.localPos = st.localPos; ct.localRot = st.localRot; ct.localScl = st.localScl;
                }
                CopyFields(p.Key, p.Value, map, 0);
            }
            copy.tr.localPos = src.tr.position;
            copy.tr.localRot = src.tr.rotation;
            copy.tr.localScl = src.tr.lossyScale;
            copy.name = src.name + "(Clone)";
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return (Object)map[original];
        }

        static GameObject Build(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            g.self = src.self;
            if (parent != null)
            {
                g.tr.parentT = parent;
                parent.children.Add(g.tr);
            }
            map[src] = g;
            foreach (Component c in src.components)
            {
                Component cc;
                if (c is Transform)
                {
                    if (c.GetType() != typeof(Transform)) g.tr.ReplaceWith((Transform)Activator.CreateInstance(c.GetType(), true));
                    cc = g.tr;
                }
                else
                {
                    cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.go = g;
                    g.components.Add(cc);
                }
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform ch in src.tr.children) Build(ch.go, g.tr, map, pairs);
            return g;
        }

        static Object CloneLoose(Object original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject so)
            {
                ScriptableObject c = ScriptableObject.CreateSilent(so.GetType());
                map[so] = c;
                CopyFields(so, c, map, 0);
                c.name = so.name + "(Clone)";
                c.SendCreated();
                return c;
            }
            // Plain assets are copied only through fields that pass the serialised-field rule, so
            // data kept in auto-properties, such as a Mesh's vertices, triangles, uv and colors,
            // comes out at its defaults. Unity's Instantiate copies the mesh data.
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, map, 0);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Serialized.Fields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
        }

        static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (v == null)
            {
                if (depth < 7 && Serialized.IsSerializableClass(declared) && declared.GetConstructor(Type.EmptyTypes) != null)
                    return Activator.CreateInstance(declared);
                return null;
            }
            Type t = v.GetType();
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is UnityEventBase ev) return ev.CloneFor(map);
            if (depth > 10) return null;
            if (v is Array arr)
            {
                Type et = t.GetElementType();
                Array na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), et, map, depth + 1), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                Type et = t.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in list) nl.Add(CopyValue(e, et, map, depth + 1));
                return nl;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return v;
            object n = t.IsValueType ? v : Activator.CreateInstance(t, true); // a boxed struct is already a copy
            CopyFields(v, n, map, depth + 1);
            return n;
        }
    }
}
