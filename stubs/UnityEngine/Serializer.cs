// Stand-in for the Unity engine (the serializer's share: filling new components, copying them on Instantiate), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

// The engine's serializer follows [Serializable] and [NonSerialized].
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    internal static class Serializer
    {
        /// <summary>
        /// Nested serializable classes stop at this depth here; Unity's serializer allows up to 10
        /// levels.
        /// </summary>
        private const int MaxDepth = 7;
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        // Public or [SerializeField] instance fields, not [NonSerialized]; auto-property backing fields are kept too.
        private static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] found;
            if (!s_fields.TryGetValue(type, out found))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Backing fields of auto-properties pass here without [field:
                        // SerializeField], which Unity's serializer requires; CopyFields carries
                        // them over on Instantiate, though Fill skips them.
                        if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.Name.EndsWith("k__BackingField")))
                        {
                            list.Add(f);
                        }
                    }
                }
                found = list.ToArray();
                s_fields[type] = found;
            }
            return found;
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t != typeof(string) && !t.IsArray && (t.Namespace == null || !t.Namespace.StartsWith("System"))
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // A constructor that throws leaves the field null, with the error in the log.
        private static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        // Null arrays, lists, strings and serializable classes become empty ones; engine object references stay null.
        internal static void Fill(object target) { Fill(target, 0); }

        private static void Fill(object target, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.Name.EndsWith("k__BackingField") || f.GetValue(target) != null)
                {
                    continue;
                }
                Type t = f.FieldType;
                if (t == typeof(string))
                {
                    f.SetValue(target, "");
                }
                else if (t.IsArray && t.GetArrayRank() == 1)
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (IsList(t))
                {
                    f.SetValue(target, Activator.CreateInstance(t));
                }
                else if (depth < MaxDepth && IsSerializableClass(t))
                {
                    object v = New(t);
                    if (v != null)
                    {
                        Fill(v, depth + 1);
                        f.SetValue(target, v);
                    }
                }
            }
        }

        // Copies the serialized fields; references into the copied tree point at the copies.
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map) { CopyFields(from, to, map, 0); }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object v = f.GetValue(from);
                Type t = f.FieldType;
                if (v == null || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray || IsList(t) || IsSerializableClass(t))
                {
                    f.SetValue(to, CopyValue(v, map, depth));
                }
            }
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)v, out mapped) ? mapped : v;
            }
            Type t = v.GetType();
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)v;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (IsList(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    list.Add(CopyValue(item, map, depth));
                }
                return list;
            }
            if (depth < MaxDepth && IsSerializableClass(t))
            {
                object copy = New(t);
                if (copy != null)
                {
                    CopyFields(v, copy, map, depth + 1);
                }
                return copy;
            }
            return v;
        }

        // Instantiate of an asset that is not a game object (a material, a texture): a copy of its fields.
        internal static object CloneAsset(Object original)
        {
            if (original is Material)
            {
                return new Material((Material)original);
            }
            // This makes a shallow copy of every field, serialized or not, so arrays and lists
            // stay shared with the original. Unity's Instantiate copies an asset through its
            // serializer.
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            return clone.Invoke(original, null);
        }
    }
}
