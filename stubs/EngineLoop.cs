// Stand-in for the Unity engine's player loop: the host (example/) calls Frame once a frame.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        class Timer
        {
            public MonoBehaviour owner;
            public float left;
            public Action run;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Tweener> tweens = new List<Tweener>();
        static List<Timer> timers = new List<Timer>();

        internal static void Schedule(MonoBehaviour owner, float seconds, Action run)
        {
            timers.Add(new Timer { owner = owner, left = seconds, run = run });
        }

        static bool Runs(MonoBehaviour b)
        {
            return b != null && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Start on each new behaviour, then Update in creation order, then due Invoke calls and
        /// coroutines, then tweens; a scene load asked for in the frame takes effect at its end.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.frameTime = seconds;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Runs(b) && !b.started)
                {
                    if (!b.awoken)
                        b.Awake();
                    b.started = true;
                    b.Send("Start");
                }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Runs(b) && b.started)
                    b.Send("Update");
            foreach (Timer t in timers.ToArray())
            {
                t.left -= Time.deltaTime;
                if (t.left <= 0 && timers.Remove(t) && t.owner != null)
                    t.run();
            }
            foreach (Tweener t in tweens.ToArray())
                if (t.Step(Time.deltaTime))
                    tweens.Remove(t);
            SceneManager.LoadPending();
            behaviours.RemoveAll(b => b == null);
        }

        /// <summary>A new engine: every object goes, time runs, Unity Ads is not set up; saved values stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                Object.Destroy(go);
            behaviours.Clear();
            tweens.Clear();
            timers.Clear();
            Time.timeScale = 1;
            Advertisement.isInitialized = false;
            SceneManager.pending = null;
        }
    }
}
