// Stand-in for UnityEngine's coroutines and yield instructions (Coroutine, WaitForSeconds, CustomYieldInstruction) (Unity can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    // Waits while keepWaiting is true (checked once a frame).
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

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> sRunning = new List<Coroutine>();

        readonly MonoBehaviour mOwner;
        readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        object mWait;
        double mResumeAt;
        int mYieldFrame;
        bool mDone;

        Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mStack.Push(routine);
        }

        // Runs to the first yield at once.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            sRunning.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal void Stop()
        {
            mDone = true;
            sRunning.Remove(this);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var coroutine in sRunning.ToArray())
            {
                if (ReferenceEquals(coroutine.mOwner, owner))
                {
                    coroutine.Stop();
                }
            }
        }

        internal static void Clear()
        {
            foreach (var coroutine in sRunning.ToArray())
            {
                coroutine.Stop();
            }
        }

        // Once a frame after Update: resumes every coroutine whose wait is over.
        internal static void ResumeAll()
        {
            foreach (var coroutine in sRunning.ToArray())
            {
                if (!coroutine.mDone && coroutine.Ready())
                {
                    coroutine.Step();
                }
            }
        }

        bool Ready()
        {
            if (Time.frameCount <= mYieldFrame)
            {
                return false;
            }
            switch (mWait)
            {
                case WaitForSeconds _:
                    return PlayerLoop.Now >= mResumeAt - 1e-6;
                case Coroutine other:
                    return other.mDone;
                default:
                    return true;
            }
        }

        void Step()
        {
            while (!mDone)
            {
                var top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (mDone)
                {
                    return;
                }
                if (!more)
                {
                    mStack.Pop();
                    if (mStack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    mStack.Push(nested);
                    continue;
                }
                mWait = top.Current;
                mYieldFrame = Time.frameCount;
                if (mWait is WaitForSeconds wait)
                {
                    mResumeAt = PlayerLoop.Now + wait.mSeconds;
                }
                return;
            }
        }
    }
}
