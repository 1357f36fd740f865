// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): scenes are the
// builders the host registers (Host.RegisterScene).
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // Destroys the roots not kept by DontDestroyOnLoad, then builds the scene the host registered.
    public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }
}
