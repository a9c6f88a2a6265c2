// Stand-in for Unity's scene manager: loading a scene destroys every object of the current one;
// the host then builds the new scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // The scenes in build order, as the build settings list them; the host sets it.
        public static string[] scenesInBuild = { };
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex) =>
            Load(new Scene { buildIndex = sceneBuildIndex, name = scenesInBuild.Length > sceneBuildIndex ? scenesInBuild[sceneBuildIndex] : "" });

        public static void LoadScene(string sceneName) =>
            Load(new Scene { buildIndex = Array.IndexOf(scenesInBuild, sceneName), name = sceneName });

        static void Load(Scene scene)
        {
            GameObject.scene.ForEach(Object.Destroy);
            GameObject.scene.Clear();
            active = scene;
        }
    }
}
