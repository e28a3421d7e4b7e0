// Stand-in for UnityEngine.SceneManagement: a load is carried out by Engine at the end of the frame,
// through the scene builder the host registers.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int active;

        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        internal static void Loaded(int index)
        {
            sceneLoaded?.Invoke(new Scene { buildIndex = index }, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = 0;
            sceneLoaded = null;
        }
    }
}
