// Stand-in for the Unity engine's Object base class (plain, written from the game's calls).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns: a name, and equal to null once destroyed.
    /// </summary>
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => (other is null || other is Object) && this == (Object)other;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);

        /// <summary>Nothing to do: there is one scene only.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>Called on a fresh shallow copy so it drops the engine state of its original.</summary>
        internal virtual void OnCloned() { }

        /// <summary>
        /// Copies the game object of original (a GameObject or a Component) with its children and
        /// components; the game's fields that point into the copied hierarchy point to the copies.
        /// The copy is a root; Awake and OnEnable run on it when it is active.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (Object copy in new List<Object>(map.Values))
                if (copy is Component && !(copy is Transform)) RemapFields(copy, map);
            if (!Host.building && root.activeInHierarchy) Host.Activate(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { m_ActiveSelf = source.activeSelf, tag = source.tag };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) copy.transform.Attach(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.OnCloned();
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void RemapFields(Object target, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type t = target.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(flags))
                    field.SetValue(target, Remap(field.GetValue(target), map));
        }

        /// <summary>Object references are remapped; arrays and lists are copied with their items remapped.</summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is System.Array array && array.Rank == 1)
            {
                var result = (System.Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var result = (IList)System.Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            return value;
        }
    }
}
