// Stand-in for the Unity engine: scenes by name and build index, loaded at the end of the frame by Engine.Step.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public readonly record struct Scene(string name, int buildIndex);

    public static class SceneManager
    {
        private static Scene active = new Scene(null, -1);

        // Tells the host that a scene is loaded, so that it builds the scene's objects.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static Scene GetSceneByName(string name) => name == active.name ? active : new Scene(null, -1);

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.pendingScene = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(Engine.scenes[sceneBuildIndex], mode);
        }

        internal static void Activate(string name)
        {
            active = new Scene(name, Array.IndexOf(Engine.scenes, name));
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = new Scene(null, -1);
            sceneLoaded = null;
        }
    }
}
