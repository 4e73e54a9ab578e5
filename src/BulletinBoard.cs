/*
 * Shows a scrolling bulletin line whose text and visibility come from a JSON file downloaded from
 * url. Each enable restarts an endless right-to-left LeanTween scroll and starts a download.
 * Processjson stores the message text and active flag, and Enable turns that flag into CanvasGroup
 * alpha.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BulletinBoard : MonoBehaviour
{
    [HideInInspector]
    public Text text;
    [HideInInspector]
    public bool active;
    public string url; //URL of the bulletin message file on the webserver

    // Use this for initialization
    void Start()
    {

    }

    IEnumerator Download()
    {
        var www = new WWW( URLAntiCacheRandomizer (url));
        yield return www;
        if (www.error == null)
        {
            Processjson(www.text);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
        www.Dispose();
    }

    void OnEnable()
    {
        // Cancelling first means that re-enabling never stacks a second tween on the same object.
        LeanTween.cancel(text.gameObject);
        Vector2 parentDimension = new Vector2(Screen.width, Screen.height);
        // Worked example with a screen 1920 wide and text 800 wide: the text starts at x = 960 +
        // 400 = 1360, and the tween below ends at -960 - 800 = -1760. It crosses in 35 seconds,
        // then the loop jumps back to the start.
        float val = (parentDimension.x / 2) + (text.GetComponent<RectTransform>().sizeDelta.x / 2);//offset the new position by half the width
        text.gameObject.transform.localPosition = new Vector3(val, text.gameObject.transform.localPosition.y, text.gameObject.transform.localPosition.z);

        LeanTween.moveLocalX(text.gameObject,- (parentDimension.x / 2) - (text.GetComponent<RectTransform>().sizeDelta.x), 35).setOnComplete(() =>
        {

        }).setLoopClamp(-1).setLoopCount(-1);

        StartCoroutine(Download());
    }

    private void OnDisable()
    {
        LeanTween.cancel(text.gameObject);
    }

    void Processjson(string jsonString)
    {
        Message message = JsonUtility.FromJson<Message>(jsonString);

        string versioncheck = message.message;
        active = message.active;

        text.text = versioncheck;
        if (!active)
        {
            Enable(false);
        }
        else
        {
            Enable(true);
        }
    }

    /// <summary>
    /// Enable(true) restores full alpha only when the last download reported active, while
    /// Enable(false) always hides the board.
    /// </summary>
    public void Enable(bool enable)
    {
        if (enable)
        {
            if (active)
            {
                GetComponent<CanvasGroup>().alpha = 1;
            }
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 0;
        }
    }

    /// <summary>
    /// Appends p with two random 7-digit numbers, each from 1000000 up to but excluding 8000000, so
    /// each request URL differs and cached copies are skipped.
    /// </summary>
    public string URLAntiCacheRandomizer(string url)
    {
        string random = string.Empty;
        random += UnityEngine.Random.Range(1000000, 8000000).ToString();
        random += UnityEngine.Random.Range(1000000, 8000000).ToString();
        string URL = url + "?p=" + random;
        return URL;
    }
}

/// <summary>
/// JsonUtility fills these public fields from keys with the same names; a missing key leaves
/// message null and active false.
/// </summary>
[Serializable]
public class Message
{
    public string message;
    public bool active;
}
