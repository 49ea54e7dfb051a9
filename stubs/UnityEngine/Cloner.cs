// Stand-in for the Unity engine: the copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Copies the object and its children; each component is made anew and gets the
        /// original's serialized fields, with references into the original pointing at the copies.
        /// </summary>
        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            var copy = Copy(original, null, map, pairs);
            foreach (var pair in pairs)
            {
                foreach (var field in SerializedFields(pair.Key.GetType()))
                {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                }
            }
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(original.name);
            if (!original.activeSelf)
            {
                copy.SetActive(false);
            }
            copy.transform.SetParentKeepingLocal(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.Components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(made);
                map[component] = made;
                pairs.Add(new KeyValuePair<Component, Component>(component, made));
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform, map, pairs);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            var obj = value as Object;
            if (obj != null || value == null)
            {
                Object copy;
                return obj != null && map.TryGetValue(obj, out copy) ? copy : value;
            }
            var type = value.GetType();
            if (type.IsArray)
            {
                var array = (Array)((Array)value).Clone();
                for (var i = 0; i < array.Length; i++)
                {
                    array.SetValue(Remap(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList && type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            if (type.IsPrimitive || type.IsEnum || value is string || type.Namespace == "UnityEngine" || !type.IsDefined(typeof(SerializableAttribute), false))
            {
                return value;
            }
            // A serializable class or struct is copied by value, as the engine does.
            var copied = CloneMethod.Invoke(value, null);
            foreach (var field in SerializedFields(type))
            {
                field.SetValue(copied, Remap(field.GetValue(copied), map));
            }
            return copied;
        }
    }
}
