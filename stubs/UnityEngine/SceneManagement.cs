// Stands in for Unity's UnityEngine.SceneManagement: scenes of the build list that Engine registers and loads.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => Engine.scenes[buildIndex].name;
        public GameObject[] GetRootGameObjects() => Engine.roots.ConvertAll(t => t.gameObject).ToArray();
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}
