// Stand-in for Unity's coroutines and yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeTime;
        int resumeFrame;
        internal string methodName;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine)
        {
            return stack.Contains(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        bool Ready(bool endOfFrame)
        {
            object w = waitingFor;
            if (w == null)
            {
                return Frames.frameCount >= resumeFrame;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= resumeTime;
            }
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame || Frames.frameCount >= resumeFrame;
            }
            if (w is Coroutine c)
            {
                return c.done;
            }
            if (w is CustomYieldInstruction y)
            {
                return !y.keepWaiting;
            }
            if (w is AsyncOperation op)
            {
                return op.isDone;
            }
            return Frames.frameCount >= resumeFrame;
        }

        // Runs the routine until its next wait that is not yet over.
        internal void Advance(bool endOfFrame = false)
        {
            if (done)
            {
                return;
            }
            if (resumeFrame > 0 && !Ready(endOfFrame))
            {
                return;
            }
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = current;
                resumeFrame = Frames.frameCount + 1;
                if (current is WaitForSeconds wait)
                {
                    resumeTime = Time.time + wait.seconds;
                }
                return;
            }
            Stop();
        }

        internal bool WaitsForEndOfFrame
        {
            get { return waitingFor is WaitForEndOfFrame; }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public bool allowSceneActivation { get; set; } = true;
    }
}
