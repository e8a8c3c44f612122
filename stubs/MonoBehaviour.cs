// Stand-in for the Unity engine's MonoBehaviour (plain, written from the game's calls).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of the game's scripts: messages, coroutines and repeated invokes.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<Invocation> invokes = new List<Invocation>();

        /// <summary>Runs the routine to its first yield now; the host resumes it on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                System.Console.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.MoveOn();
            if (coroutine.done) coroutines.Remove(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines) coroutine.done = true;
            coroutines.Clear();
        }

        /// <summary>Calls the method after time seconds of game time, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, next = Host.time + time, rate = repeatRate });
        }

        internal override void OnCloned()
        {
            awoken = started = false;
            coroutines = new List<Coroutine>();
            invokes = new List<Invocation>();
        }

        internal sealed class Invocation
        {
            public string method;
            public double next;
            public float rate;
        }
    }
}
