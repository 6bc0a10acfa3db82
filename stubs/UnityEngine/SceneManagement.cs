// Stand-in for the Unity engine: scenes. No scene files exist; the host builds a scene's objects
// when sceneLoaded is raised.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static readonly List<string> names = new List<string>();
        private static Scene active;
        private static string pending;

        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        public static void LoadScene(int sceneBuildIndex) => pending = names[sceneBuildIndex];

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            // An unknown name becomes a new scene with the next build index, unlike Unity, which
            // won't load a scene missing from the build settings.
            int index = names.FindIndex(n => string.Equals(n, pending, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                index = names.Count;
                names.Add(pending);
            }
            pending = null;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Engine.DestroyNow(go);
            }
            active = new Scene { name = names[index], buildIndex = index };
            sceneLoaded?.Invoke(active);
        }

        internal static void Reset()
        {
            names.Clear();
            active = new Scene();
            pending = null;
            sceneLoaded = null;
        }
    }
}
