// Stand-in for the Unity engine's Component and Behaviour (plain, written from the game's calls).
namespace UnityEngine
{
    /// <summary>A part of a game object.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    /// <summary>A component that can be switched on and off (OnEnable/OnDisable when its object is active).</summary>
    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy)
                    Host.Call(script, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;

        /// <summary>One frame of the engine's own work (animation, timeline, video time).</summary>
        internal virtual void Tick(float deltaTime) { }
    }
}
