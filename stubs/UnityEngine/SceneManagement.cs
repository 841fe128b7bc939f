// Stand-in for UnityEngine.SceneManagement: loads switch at the end of the frame, by name or build
// index from the scene list the host registered.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => buildIndex < 0 ? "" : Engine.scenes[buildIndex].name;
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName));
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
