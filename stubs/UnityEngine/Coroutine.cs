// Stand-in for Unity's coroutines (not Unity): the body runs at once up to its first yield; null
// resumes next frame, WaitForSeconds after that much game time, a CustomYieldInstruction (WaitUntil)
// once it stops waiting, checked once a frame; nested enumerators and coroutines are awaited.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeAt;
        int yieldedFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop() { done = true; stack.Clear(); owner.coroutines.Remove(this); }

        bool Waiting()
        {
            if (waitingOn == null) return false;
            if (waitingOn is WaitForSeconds) return Time.time < resumeAt;
            if (waitingOn is Coroutine c) return !c.done;
            if (waitingOn is CustomYieldInstruction cy) return cy.keepWaiting;
            return false;
        }

        /// <summary>Called by the frame loop once a frame; resumes when its wait is over.</summary>
        internal void Tick()
        {
            if (done || yieldedFrame >= Time.frameCount || Waiting()) return;
            Advance();
        }

        internal void Advance()
        {
            waitingOn = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Stop(); Debug.LogException(e); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitingOn = y;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                yieldedFrame = Time.frameCount;
                return;
            }
            if (!done) Stop();
        }
    }
}
