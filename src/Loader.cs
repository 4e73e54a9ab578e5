/*
 * Checks the app version against a server, downloads a fixed series of game asset bundles, then
 * loads the "wheel" scene behind a progress slider. Start launches LoadAllGameAssets. That
 * coroutine stops with an alert on a network error or with the update panel on a version mismatch;
 * otherwise it awaits each AssetLoader download in turn. LoadALevel runs after the last download
 * and assigns async, which Update polls each frame to move the slider.
 */
using Aptitude;
using Sfs2X.Requests;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loader : MonoBehaviour
{
    private AsyncOperation async = null; // When assigned, load is in progress.

    public Slider slider;
    public GameObject initialLoaderBg;

    public Dictionary<string, string> gameList = new Dictionary<string, string>();

    public UpdateDialog updatePanel;

    public AlertDialog alertDialog;

    public int gameIndex = 0;

    void Awake()
    {

    }

    void Start()
    {
         initialLoaderBg.SetActive(true);

        StartCoroutine(LoadAllGameAssets());

        alertDialog.gameObject.SetActive(false);
        updatePanel.gameObject.SetActive(false);

    }

    /// <summary>
    /// Returns the body only once the request has finished; this class calls it after the isDone
    /// loop, so the fallback string is not reached there.
    /// </summary>
    string jsonData(WWW url)
    {
        if (url.isDone) return url.text;
        return "not loaded";
    }

    public IEnumerator LoadAllGameAssets()
    {


        string data = string.Empty;

        string versionUrl = "http://versionserver.example/api/getVersion.php";


        WWW www = new WWW(versionUrl);

        // Yielding null resumes the coroutine on the next frame, so this polls without blocking
        // the main thread.
        while (!www.isDone)
        {
            
            yield return null;
        }

        // isDone also holds after a failed request, so the error decides; a failure shows the alert
        // and stops here.
        if (string.IsNullOrEmpty(www.error))
        {
            data = jsonData(www);
        }
        else
        {
            Debug.Log("Error Connecting to server");
            alertDialog.gameObject.SetActive(true);
            alertDialog.SetText("Error Connecting to server");
            yield break;
        }

        // Only D is read, and any difference from Application.version, not just an older value,
        // leads to the update path.
        VersionObject version = SFSLitJson.JsonMapper.ToObject<VersionObject>(data);

        if (version.D != Application.version)
        {
            updatePanel.gameObject.SetActive(true);
            updatePanel.Upgrade();

            yield break;
        }

        // Dictionary.Add throws on a duplicate key, so clearing first lets this coroutine run
        // again on the same component.
        gameList.Clear();

        gameList.Add("stw1", "GameS2W");
        gameList.Add("tc1", "Game90");
        gameList.Add("dc1", "GameDC");
        gameList.Add("jj1", "GameJJ_PS");
        gameList.Add("jj2", "Game16C");
        gameList.Add("fc1", "Game52C");
        gameList.Add("rt1", "GameR");




        yield return new WaitForSeconds(1);

        Debug.Log("downloading asset 1");
        // Yielding on each nested coroutine waits for that download to end, so the seven bundles
        // download strictly one after another.
        yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("stw1", "GameS2W", true));

        Debug.Log("downloading asset 2");
        yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("tc1", "Game90", true));

        Debug.Log("downloading asset 3");
        yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("dc1", "GameDC", true));

        Debug.Log("downloading asset 4");
        yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("jj1", "GameJJ_PS", true));
        Debug.Log("downloading asset 5");
        yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("jj2", "Game16C", true));

        Debug.Log("downloading asset 6");
        yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("fc1", "Game52C", true));

        Debug.Log("downloading asset 7");
        yield return StartCoroutine(AssetLoader.Instance.DownloadAsset("rt1", "GameR", true));

        Debug.Log("downloading complete");

        // Start a load operation for the next level
        StartCoroutine(LoadALevel("wheel"));



    }

    IEnumerator LoadALevel(string levelName)
    {
        yield return new WaitForSeconds(1);

        initialLoaderBg.SetActive(false);
        // start an async operation
        async = SceneManager.LoadSceneAsync(levelName);

        yield return async; // wait until it's done. slider gets updated while waiting.


    }

    void Update()
    {
        // While you are waiting for the level to load, find out what progress is.
        if (async != null)
        {
            // Unity holds progress at 0.9 until the scene activates, so dividing by 0.9 fills the
            // slider: 0.45 becomes 0.5, and the clamp turns 1.0/0.9 ≈ 1.11 into 1.
            float progress = Mathf.Clamp(async.progress / 0.9f, 0f, 1f);
            slider.value = progress;
        }
    }

}


/// <summary>
/// Receives the parsed version response; Loader reads only D.
/// </summary>
public class VersionObject
{
    public string P { get; set; }
    public string D { get; set; }
    public string M { get; set; }
}
