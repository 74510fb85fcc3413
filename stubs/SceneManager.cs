// Stand-in for UnityEngine.SceneManagement.SceneManager: the host registers a builder for each scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        internal static string pending;

        public static void Register(string sceneName, int buildIndex, Action build)
        {
            scenes[sceneName] = new KeyValuePair<int, Action>(buildIndex, build);
        }

        /// <summary>Takes effect at the end of the frame, as in the engine.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then sends
        /// OnLevelWasLoaded with its build index.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            KeyValuePair<int, Action> scene = scenes[pending];
            pending = null;
            foreach (GameObject go in EngineLoop.objects.ToArray())
                if (!go.kept && go.transform.parent == null)
                    Object.Destroy(go);
            scene.Value();
            foreach (MonoBehaviour b in EngineLoop.behaviours.ToArray())
                if (b != null)
                    b.Send("OnLevelWasLoaded", scene.Key);
        }
    }
}
