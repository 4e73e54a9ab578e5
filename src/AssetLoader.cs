using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Downloads each game's bundle once and keeps it for the session, and opens a game's scene on top
/// of the current one. Lives on the Loader scene's object and survives the scene change.
/// </summary>
public class AssetLoader : MonoBehaviour
{
    public static AssetLoader Instance;

    public string baseUrl = "http://games.example/bundles/";

    /// <summary>
    /// Raised with the game's root object: child 0 of the loaded scene's Canvas.
    /// </summary>
    public event Action<GameObject> onDownloadSuccess;

    /// <summary>
    /// The game scene load in progress; UIManager shows its progress.
    /// </summary>
    public AsyncOperation sceneLoad;

    Dictionary<string, byte[]> bundles = new Dictionary<string, byte[]>();

    string loadedScene;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// downloadOnly true (start-up) only fetches the bundle; false also loads sceneName.
    /// </summary>
    public IEnumerator DownloadAsset(string bundleName, string sceneName, bool downloadOnly)
    {
        if (!bundles.ContainsKey(bundleName))
        {
            WWW www = new WWW(baseUrl + bundleName);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Download failed: " + bundleName + " " + www.error);
                yield break;
            }
            bundles[bundleName] = www.bytes;
        }
        if (downloadOnly)
        {
            yield break;
        }

        // The previous game's scene only holds its empty Canvas by now; it goes first, so the
        // lookups by scene name, here and in UIManager, find the new one.
        if (loadedScene != null)
        {
            UIManager.Instance.UnloadGameScene(loadedScene);
        }
        loadedScene = sceneName;

        sceneLoad = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        yield return sceneLoad;

        foreach (GameObject root in SceneManager.GetSceneByName(sceneName).GetRootGameObjects())
        {
            if (root.GetComponent<Canvas>() != null && root.transform.childCount > 0)
            {
                onDownloadSuccess(root.transform.GetChild(0).gameObject);
                yield break;
            }
        }
    }
}
