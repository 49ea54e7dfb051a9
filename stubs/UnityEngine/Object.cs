// Stand-in for the Unity engine: objects and the engine's null rule. No renderer, sound or real
// physics; just enough for the project's code to run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int lastInstanceId;
        private string objectName;

        internal readonly int InstanceId = ++lastInstanceId;
        internal bool Destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Copies the object with its children; references inside the original point at their
        /// copies, others stay as they are.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var component = original as Component;
            var gameObject = component != null ? component.gameObject : original as GameObject;
            // Only game objects and components are copied here and anything else throws, whereas
            // Unity also instantiates other objects such as materials and ScriptableObjects.
            if (gameObject == null)
            {
                throw new ArgumentException("Only game objects and components can be instantiated here");
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = Cloner.Clone(gameObject, map);
            copy.name = gameObject.name + "(Clone)";
            Scene.WakeAll(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var transform = copy is GameObject ? ((GameObject)(Object)copy).transform : ((Component)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// The object goes at the end of the frame, after its OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Scene.MarkForDestroy(obj);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return InstanceId;
        }

        public override string ToString()
        {
            // Gives the bare name, while Unity appends the type in parentheses.
            return name;
        }

        private static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.Destroyed;
        }

        // A destroyed object equals null and is false, as in the engine.
        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public bool HasProperty(string propertyName)
        {
            // Answers by name alone, true only for "_Color", where Unity asks the material's
            // shader.
            return propertyName == "_Color";
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here; Unity's attribute keeps them as min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
