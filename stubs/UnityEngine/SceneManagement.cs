// Stand-in for Unity's scene manager: the Engine loads the scene in the next frame and the host builds it.
namespace UnityEngine.SceneManagement {
    /// <summary>
    /// Only Single exists here; Unity also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        public static void LoadScene(string sceneName) {
            Engine.Load(sceneName);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode) {
            Engine.Load(sceneName);
        }

        //The name is the last part of the path
        public static Scene GetActiveScene() {
            return new Scene { name = Engine.ActiveScene.Substring(Engine.ActiveScene.LastIndexOf('/') + 1) };
        }
    }
}
