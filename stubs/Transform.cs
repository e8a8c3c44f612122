// Stand-in for the Unity engine's Transform (plain, written from the game's calls).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of a game object, and its place in the hierarchy. The world pose
    /// combines positions and rotations only; scale is kept as plain data.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => m_Parent is null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition;
            set => localPosition = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
        }

        public Quaternion rotation
        {
            get => m_Parent is null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Setting it keeps the world pose, as SetParent does.</summary>
        public Transform parent { get => m_Parent; set => SetParent(value); }

        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            bool was = gameObject.activeInHierarchy;
            Attach(parent);
            position = worldPosition;
            rotation = worldRotation;
            Host.HierarchyChanged(gameObject, was);
        }

        /// <summary>Rotates in local space by Euler angles in degrees.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal void Attach(Transform parent)
        {
            m_Parent?.children.Remove(this);
            m_Parent = parent;
            parent?.children.Add(this);
        }
    }
}
