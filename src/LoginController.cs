using Aptitude;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Login form on the "Main Camera" object: checks the fields, then logs in through SFSConnect while
/// the login panel's loader spins.
/// </summary>
public class LoginController : MonoBehaviour
{
    public InputField nameInput;
    public InputField passInput;

    /// <summary>
    /// The login button's onClick; Login.Update also calls it on Enter.
    /// </summary>
    public void OnLoginButtonClick()
    {
        if (nameInput.text == string.Empty)
        {
            UIManager.Instance.ShowAlertDialog(Constants.SIGNUP_EMPTY_USERNAME);
            return;
        }
        if (passInput.text == string.Empty)
        {
            UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_EMPTY);
            return;
        }

        Login login = UIManager.Instance.login.GetComponent<Login>();
        login.PlayLoaderAnim();
        SFSConnect.Instance.Login(nameInput.text, passInput.text, (success) => {
            // SaveUser stores the name with the remember me flag, and the password only when that
            // flag is on; LoadUser fills the fields only when it is on.
            if (success)
            {
                UIManager.Instance.SaveUser();
            }
            login.StopLoaderAnim();
        });
    }
}
