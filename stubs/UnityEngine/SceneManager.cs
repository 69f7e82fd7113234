// Stands in for the Unity engine's scene loading: the host registers a builder for each scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static string loadedScene { get; private set; }
        static string pending;

        // The load happens at the start of the next frame.
        public static void LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
        }

        // Destroys every object not kept by DontDestroyOnLoad, then builds the new scene.
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            foreach (var gameObject in GameObject.scene.Where(go => !go.kept).ToList())
            {
                gameObject.Remove();
            }
            loadedScene = pending;
            pending = null;
            builders[loadedScene]();
        }
    }
}
