/*
 * Loads scenes behind a loading screen and checks scene names against the build settings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Shows Back, logs the selection to Unity Analytics and starts cr_LoadLevel, which loads the
/// scene and fills Progress.
/// </summary>
public class Loading : MonoBehaviour {

    public GameObject Back;
    public Slider Progress;

    static Loading instance = null;
    /// <summary>
    /// Uses the first Loading found in the scene; if there is none, it adds one to a new empty
    /// GameObject and then caches it.
    /// </summary>
    public static Loading Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Loading>();
            }
            if (instance == null)
            {
                instance = new GameObject().AddComponent<Loading>();
            }
            return instance;
        }
    }

    public static void LoadLevel(string LevelName)
    {
        Instance.Back.SetActive(true);

        var data = Animals.MainController.instance.GetController<Animals.DataController>();

        // The event records the animal, location, mode and mission held by DataController at the
        // moment loading starts.
        Analytics.CustomEvent("selectModeLocationAnimal", new Dictionary<string, object>
          {
            { "animal", data.currentAnimal.ToString() },
            { "location", data.currentLocation.ToString() },
            { "mode", data.currentPlayMode.ToString() },
            { "mission", data.currentMission.ToString() }
          });

        Instance.StartCoroutine(Instance.cr_LoadLevel(LevelName));
    }

    IEnumerator cr_LoadLevel(string LevelName)
    {
        // Waiting until the end of the frame lets the frame that activated Back finish before the
        // load starts.
        yield return new WaitForEndOfFrame();
        AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(LevelName);

        while (!ao.isDone)
        {
            // The async operation's progress is copied into the slider each frame until loading
            // reports done.
            Progress.value = ao.progress;
            yield return null;
        }
        
        yield return null;
        ao.allowSceneActivation = true;
    }

  

    /// <summary>
    /// Each build scene path is reduced to its bare file name, so "Assets/Scenes/Level1.unity"
    /// becomes "Level1". The result is an exact, case-sensitive match against that list.
    /// </summary>
    public static bool IsContain(string sceneName)
    {
        List<string> scenes = new List<string>();
        for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings; i++)
        {
            string scenePath = UnityEngine.SceneManagement.SceneUtility.GetScenePathByBuildIndex(i);
            int slash = scenePath.LastIndexOf("/");
            scenes.Add(scenePath.Substring(slash+1, scenePath.LastIndexOf(".") - slash - 1));
        }

        return scenes.Contains(sceneName);
    }
}
