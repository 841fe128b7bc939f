// Stand-in for what Unity's serializer gives a component: the defaults of a component loaded from a
// scene, and the field copies that Instantiate makes.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static bool SerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) &&
            !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && t.GetConstructor(Type.EmptyTypes) != null;

        /// <summary>Strings start empty, arrays and lists empty, serializable classes and UnityEvents new;
        /// references to engine objects stay null.</summary>
        internal static void Fill(object target, int depth)
        {
            // Filling stops once depth passes 7, while Unity's serializer goes ten levels deep
            // before it stops and warns.
            if (depth > 7) return;
            for (var t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (!Serialized(f)) continue;
                    Type type = f.FieldType;
                    object value = f.GetValue(target);
                    if (value == null)
                    {
                        if (type == typeof(string)) value = "";
                        else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
                        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) value = Activator.CreateInstance(type);
                        else if (typeof(UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract) value = Activator.CreateInstance(type);
                        else if (SerializableClass(type)) value = Activator.CreateInstance(type);
                        else continue;
                        f.SetValue(target, value);
                    }
                    if (SerializableClass(type) && !(value is UnityEventBase)) Fill(value, depth + 1);
                }
        }

        /// <summary>Instantiate's copy: serialized fields of scripts, every field of a stand-in component;
        /// references into the copied hierarchy point at the copies.</summary>
        internal static void CopyFields(object from, object to, System.Collections.Generic.Dictionary<object, object> map)
        {
            bool standIn = from.GetType().Assembly == typeof(Serializer).Assembly;
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsLiteral && (standIn || Serialized(f))) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object value, System.Collections.Generic.Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                // A copied event starts with no listeners, while Unity's Instantiate carries over
                // the listeners wired in the scene (though not those added with AddListener).
                case UnityEventBase _: return Activator.CreateInstance(value.GetType());
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Copy(array.GetValue(i), map), i);
                    return arrayCopy;
                // Dictionaries are copied here with their entries shared. Unity does not serialize
                // dictionaries, so its clone keeps only what the field initializer makes.
                case IDictionary dictionary:
                    var dictionaryCopy = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry e in dictionary) dictionaryCopy[e.Key] = e.Value;
                    return dictionaryCopy;
                case IList list:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) listCopy.Add(Copy(item, map));
                    return listCopy;
            }
            if (!SerializableClass(value.GetType())) return value;
            var copy = Activator.CreateInstance(value.GetType());
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
