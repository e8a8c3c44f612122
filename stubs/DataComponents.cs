// Stand-in for the Unity engine's plain data components and assets (CanvasGroup, renderers, Material, TextMesh, colliders, Rigidbody, CharacterJoint, audio, Sprite), written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Alpha of a UI group, kept between 0 and 1.</summary>
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;

        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    }

    /// <summary>Draws an object; its own material is made on first use.</summary>
    public class Renderer : Component
    {
        Material m_Material;

        public bool enabled { get; set; } = true;
        public Material material => m_Material ?? (m_Material = new Material());

        internal override void OnCloned()
        {
            if (!(m_Material is null)) m_Material = new Material(m_Material);
        }
    }

    /// <summary>Draws a mesh.</summary>
    public class MeshRenderer : Renderer { }

    /// <summary>Draws a sprite in a colour.</summary>
    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>A material: a colour, and texture offsets by property name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
        }

        public Color color { get; set; } = Color.white;

        public void SetTextureOffset(string name, Vector2 value) => m_Offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => m_Offsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
    }

    /// <summary>Text drawn in the 3D world.</summary>
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public FontStyle fontStyle { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Font styles.</summary>
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    /// <summary>A physics shape (no physics runs here: the host sends trigger and collision messages).</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A capsule collider.</summary>
    public class CapsuleCollider : Collider { }

    /// <summary>A box collider.</summary>
    public class BoxCollider : Collider { }

    /// <summary>A physics body.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
    }

    /// <summary>A ragdoll joint.</summary>
    public class CharacterJoint : Component
    {
        public bool enableProjection { get; set; }
    }

    /// <summary>A sound. Stand-in: made with new, by name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name = "") { this.name = name; }
    }

    /// <summary>Plays sounds: each clip played is printed and kept in Played.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>Stand-in: the clips played with PlayOneShot, in order.</summary>
        public List<AudioClip> Played { get; private set; } = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            Played.Add(clip);
            Console.WriteLine("[sound] " + (clip is null ? "null" : clip.name));
        }

        internal override void OnCloned() { Played = new List<AudioClip>(); }
    }

    /// <summary>A 2D image.</summary>
    public class Sprite : Object { }
}
