// Stand-in for the Unity engine's coroutine types: YieldInstruction, WaitForSeconds, Coroutine (plain, written from the game's calls).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Something a coroutine can yield to wait on.</summary>
    public class YieldInstruction { }

    /// <summary>Waits that many seconds of game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A running coroutine: null waits a frame, WaitForSeconds waits game time, a nested
    /// IEnumerator runs inside it, a yielded Coroutine is waited for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        long m_Frame;
        double m_Until;
        Coroutine m_Other;
        internal bool done;

        internal Coroutine(IEnumerator routine) { m_Stack.Push(routine); }

        internal bool Ready => Host.frame >= m_Frame && Host.time + 1e-6 >= m_Until && (m_Other == null || m_Other.done);

        internal void MoveOn()
        {
            while (!done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more = top.MoveNext();
                if (done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    done = m_Stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                m_Frame = Host.frame + 1;
                m_Until = current is WaitForSeconds wait ? Host.time + wait.seconds : 0;
                m_Other = current as Coroutine;
                if (!(current is IEnumerator nested)) return;
                m_Stack.Push(nested);
            }
        }
    }
}
