// Stand-in for Unity's UnityEngine.SceneManagement, so that the game's scripts run without Unity.
// The host fills the build settings (scenes) with a builder per scene; a load takes effect at the
// end of the frame and replaces every object of the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        static Scene active;
        static int pending = -1;

        public static void LoadScene(string sceneName) { pending = scenes.FindIndex(s => s.name == sceneName); }
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }
        public static Scene GetActiveScene() => active;

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            foreach (GameObject o in objects.Where(o => o.activeSelf).ToList()) PlayerLoop.Disable(o);
            objects.Clear();
            active = new Scene { name = scenes[index].name, buildIndex = index };
            scenes[index].build();
            PlayerLoop.Awaken();
        }
    }
}
