// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). The host adds its scenes by
// name, each with the code that builds it. A load happens on the next frame: the current scene's
// objects are destroyed, the named scene is built, then sceneLoaded is raised.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static string _pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void Add(string name, Action build) => _scenes[name] = build;

        public static void LoadSceneAsync(string sceneName)
        {
            if (_scenes.ContainsKey(sceneName))
                _pending = sceneName;
            else
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }

        internal static void LoadPending()
        {
            if (_pending == null)
                return;
            var name = _pending;
            _pending = null;
            foreach (var go in Player.objects.Where(g => g.transform.parent is null).ToList())
                Player.Kill(go);
            Console.WriteLine("[scene] " + name);
            _scenes[name]();
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }
    }
}
