// Stand-in for the Unity engine's Animator and AnimatorStateInfo (plain, written from the game's calls).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Animation parameters and the time of the current state. Every clip lasts one second of game
    /// time: normalizedTime grows with game time and starts again on Play (from its value),
    /// SetTrigger (a new state) and Rebind (which also clears the parameters).
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        float m_Time;

        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out float value) ? value : 0f;
        public void SetBool(string name, bool value) => m_Bools[name] = value;

        /// <summary>Also tells whether a trigger is set.</summary>
        public bool GetBool(string name) => m_Bools.TryGetValue(name, out bool value) && value;

        public void SetTrigger(string name)
        {
            m_Bools[name] = true;
            m_Time = 0f;
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_Time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(0, layer, normalizedTime);

        public void Rebind()
        {
            m_Floats.Clear();
            m_Bools.Clear();
            m_Time = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_Time);

        internal override void Tick(float deltaTime) => m_Time += deltaTime;

        internal override void OnCloned()
        {
            m_Floats = new Dictionary<string, float>();
            m_Bools = new Dictionary<string, bool>();
            m_Time = 0f;
        }
    }

    /// <summary>The state an Animator layer is in.</summary>
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime) { this.normalizedTime = normalizedTime; }

        /// <summary>Plays of the clip so far: 1 is one full play.</summary>
        public float normalizedTime { get; }
    }
}
