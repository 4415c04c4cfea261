/*
 * Stand-in for the engine's scene loading (UnityEngine.SceneManagement). There are no scene files:
 * loading a scene destroys the root objects not kept with DontDestroyOnLoad and calls BuildScene,
 * which the player sets, to make the scene's root objects. Loads run at the start of a frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Stand-in only: builds the root objects of the scene at that path.</summary>
        public static Action<string> BuildScene;

        private static readonly List<string> s_Known = new List<string>();
        private static Scene s_Active;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName)
        {
            EngineLoop.s_Operations.Add(new SceneLoad(sceneName));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new SceneLoad(sceneName) { m_Async = true };
            EngineLoop.s_Operations.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            EngineLoop.s_Operations.Add(op);
            return op;
        }

        internal static void Activate(string path)
        {
            foreach (GameObject root in EngineLoop.s_Roots.ToList())
            {
                if (!root.m_DontDestroyOnLoad)
                    Object.DestroyImmediate(root);
            }
            if (!s_Known.Contains(path))
                s_Known.Add(path);
            s_Active = new Scene { name = path.Substring(path.LastIndexOf('/') + 1), buildIndex = s_Known.IndexOf(path) };
            BuildScene?.Invoke(path);
        }

        /// <summary>An async load goes to 0.9 over a few frames and waits there for allowSceneActivation.</summary>
        private sealed class SceneLoad : AsyncOperation
        {
            private readonly string m_Path;
            internal bool m_Async;

            internal SceneLoad(string path) { m_Path = path; }

            internal override void Tick()
            {
                if (m_Async && progress < 0.9f)
                {
                    progress = Mathf.Min(0.9f, progress + 0.3f);
                    return;
                }
                if (!allowSceneActivation)
                    return;
                progress = 1f;
                isDone = true;
                Activate(m_Path);
            }
        }
    }
}
