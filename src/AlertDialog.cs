using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Modal message box. Callers set the text and show the GameObject; the OK button hides it.
/// </summary>
public class AlertDialog : MonoBehaviour
{
    public Text msgTxt;
    public Button okButton;

    public void SetText(string msg)
    {
        msgTxt.text = msg;
    }

    public void ButtonEnable(bool enable)
    {
        okButton.gameObject.SetActive(enable);
        okButton.interactable = enable;
    }

    /// <summary>
    /// The OK button's onClick.
    /// </summary>
    public void OnOkClick()
    {
        gameObject.SetActive(false);
    }
}
