/*
 * Drives a loading bar: callers set progress, and each frame Update copies it into the slider.
 * SetLoadingTxt writes the label on the second child.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericLoader : MonoBehaviour
{
    public Slider slider;
    public float progress;

    void Update()
    {
        slider.value = progress;
    }

    public void SetLoadingTxt(string text){
        transform.GetChild(1).GetComponent<Text>().text = text;
    }

    public void SetProgress(float progress){
        this.progress = progress;
    }
}
