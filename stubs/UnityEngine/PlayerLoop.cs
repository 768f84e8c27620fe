// Stand-in for Unity's frame loop (not Unity API: the host and tests drive simulated frames with it) (Unity can't be had here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // 50 frames per simulated second.
        public const float FrameTime = 0.02f;

        static readonly List<Object> sToDestroy = new List<Object>();
        static int sFrame;

        // Simulated seconds since Reset (frames * 0.02, kept exact in double).
        internal static double Now
        {
            get { return sFrame * 0.02; }
        }

        internal static int Frame
        {
            get { return sFrame; }
        }

        // One frame: Start (once), the host's input for this frame (as the event system handles a
        // click), then Update of every live behaviour, coroutines, then the frame's Destroys.
        public static void RunFrame(Action input = null)
        {
            sFrame++;
            Input.BeginFrame();
            var behaviours = Scene.Behaviours();
            foreach (var behaviour in behaviours)
            {
                if (behaviour.mLive && !behaviour.mStarted)
                {
                    behaviour.mStarted = true;
                    behaviour.Send("Start");
                }
            }
            if (input != null)
            {
                input();
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.mLive && behaviour.mStarted)
                {
                    behaviour.Send("Update");
                }
            }
            Coroutine.ResumeAll();
            while (sToDestroy.Count > 0)
            {
                var obj = sToDestroy[0];
                sToDestroy.RemoveAt(0);
                Object.DestroyNow(obj);
            }
            Input.EndFrame();
        }

        // RunFrame repeated ceil(seconds / FrameTime) times.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(Math.Round(seconds / (double)FrameTime, 4));
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        // Destroys every object at once, forgets registered prefabs, sets time, input, screen and application back.
        public static void Reset()
        {
            sToDestroy.Clear();
            foreach (var root in Scene.Roots.ToArray())
            {
                Object.DestroyNow(root);
            }
            // Objects that OnDestroy created meanwhile go without messages.
            foreach (var root in Scene.Roots.ToArray())
            {
                root.Discard();
                Scene.RemoveRoot(root);
            }
            sToDestroy.Clear();
            Coroutine.Clear();
            Resources.Clear();
            sFrame = 0;
            Input.Reset();
            Screen.Reset();
            Application.Reset();
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!sToDestroy.Exists(o => ReferenceEquals(o, obj)))
            {
                sToDestroy.Add(obj);
            }
        }
    }
}
