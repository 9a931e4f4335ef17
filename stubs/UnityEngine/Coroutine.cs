// Stand-in for Unity's coroutines: the body runs at once up to its first yield; null or any other
// object (a Type too) resumes next frame, WaitForSeconds after that much scaled time,
// WaitForEndOfFrame at this frame's end, a Coroutine when it has finished. One started by name
// stops by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool alive = true, finished, waitsForEndOfFrame;
        internal string name;
        private Coroutine waitingFor;
        private int yieldFrame;
        private double resumeTime = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            World.coroutines.Add(this);
        }

        internal bool DueNow()
        {
            return alive && waitingFor == null && !waitsForEndOfFrame && World.frame > yieldFrame
                && (resumeTime < 0 || Time.time + Time.Epsilon >= resumeTime);
        }

        internal void Stop()
        {
            alive = false;
            World.coroutines.Remove(this);
        }

        internal void Resume()
        {
            waitingFor = null;
            waitsForEndOfFrame = false;
            resumeTime = -1;
            Step();
        }

        internal void Step()
        {
            while (alive)
            {
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    finished = true;
                    Stop();
                    foreach (Coroutine waiter in waiters.ToArray())
                        if (waiter.alive) waiter.Resume();
                    return;
                }
                object yielded = routine.Current;
                yieldFrame = World.frame;
                if (yielded is Coroutine child)
                {
                    if (child.finished) continue;
                    waitingFor = child;
                    child.waiters.Add(this);
                }
                else if (yielded is WaitForSeconds wait) resumeTime = Time.time + wait.seconds;
                else if (yielded is WaitForEndOfFrame) waitsForEndOfFrame = true;
                return;
            }
        }
    }
}
