// Stand-in for the Unity engine's scene loading (not the real engine): the host registers each
// scene in build order with the code that builds it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active = new Scene { buildIndex = -1 };

        /// <summary>The host's call: adds a scene at the next build index.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadScene(SceneUtility.GetBuildIndexByScenePath(sceneName), mode);

        /// <summary>Takes effect at the end of the frame. Single removes every object not kept by DontDestroyOnLoad.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError("Scene " + sceneBuildIndex + " is not in the build");
                return;
            }
            Engine.loadQueue.Add(() =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in Engine.objects.Where(go => go && !go.transform.root.gameObject.keep).ToList())
                        Engine.DestroyNow(go);
                    active = new Scene { name = scenes[sceneBuildIndex].name, buildIndex = sceneBuildIndex };
                }
                Engine.Build(scenes[sceneBuildIndex].build);
            });
        }

        internal static void Clear()
        {
            scenes.Clear();
            active = new Scene { buildIndex = -1 };
        }
    }

    public static class SceneUtility
    {
        /// <summary>The stand-in's scenes have no folder: a scene's path is its name. -1 when not in the build.</summary>
        public static int GetBuildIndexByScenePath(string scenePath) => SceneManager.scenes.FindIndex(s => s.name == scenePath);
    }
}
