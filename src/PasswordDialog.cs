using Aptitude;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Password change dialog (UIManager.passwordDialog). The server's answer is handled by LobbyCS.
/// </summary>
public class PasswordDialog : MonoBehaviour
{
    public InputField currentInput;
    public InputField newInput;
    public InputField confirmInput;

    /// <summary>
    /// The submit button's onClick.
    /// </summary>
    public void Submit()
    {
        if (currentInput.text == string.Empty || newInput.text == string.Empty)
        {
            UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_EMPTY);
            return;
        }
        if (newInput.text != confirmInput.text)
        {
            UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_CONF_INVALID);
            return;
        }

        SFSObject obj = new SFSObject();
        obj.PutUtfString("old", currentInput.text);
        obj.PutUtfString("new", newInput.text);
        // Goes to the joined room, which is the lobby: the key button is off inside games.
        SFSConnect.Instance.SendExtensionRequest("password_change", obj);
    }
}
