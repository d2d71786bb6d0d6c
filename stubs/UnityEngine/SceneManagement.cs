// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes registered by the host through Engine.RegisterScene).
using UnityEngine;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    internal int m_Index;

    public int buildIndex => m_Index;
    public string name => Engine.SceneName(m_Index);
}

public static class SceneManager
{
    public static int sceneCountInBuildSettings => Engine.SceneCount;

    public static Scene GetActiveScene() => new Scene { m_Index = Engine.currentScene };

    public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex, sceneBuildIndex.ToString());

    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        int index = Engine.SceneIndex(sceneName);
        if (index < 0 || index >= Engine.SceneCount)
        {
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return null;
        }
        AsyncOperation op = new AsyncOperation { m_Scene = index, m_StartFrame = Engine.frameCount };
        Engine.asyncOps.Add(op);
        return op;
    }
}

public static class SceneUtility
{
    /// <summary>"Assets/Scenes/" + name + ".unity" for a registered scene, "" otherwise.</summary>
    public static string GetScenePathByBuildIndex(int buildIndex) => Engine.ScenePath(buildIndex);
}
