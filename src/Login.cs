/*
 * Handles keyboard flow on the login screen and a small loading animation. Start takes the current
 * EventSystem and selects the login button; OnEnable focuses the username field. Each frame, Tab
 * moves the selection to the element below, going back to the username field when there is none.
 * Enter calls the LoginController found on "Main Camera".
 */
using Aptitude;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;

public class Login : MonoBehaviour
{
    public Image clsBtnHolderBg;
    Animator animator;
    public GameObject loader;
    public Button loginButton;
    public InputField usernameField;
    EventSystem system;
    public Toggle rememberMe;

    void Start()
    {
        system = EventSystem.current;
        // PlayLoaderAnim and StopLoaderAnim depend on this, so they must not run before Start.
        animator = loader.GetComponent<Animator>();
        system.SetSelectedGameObject(loginButton.gameObject, new BaseEventData(system));
    }

    void OnEnable()
    {
        usernameField.Select();
        usernameField.ActivateInputField();
    }

    

    public void OnSignUp()
    {
        UIManager.Instance.signupPanel.SetActive(true);
    }

    public void EnableBtnHolderBg(bool enable)
    {
        clsBtnHolderBg.gameObject.SetActive(enable);
    }

    public void PlayLoaderAnim()
    {
        animator.gameObject.SetActive(true);
        // A zero transition time switches to the state at once instead of blending.
        animator.CrossFade("loadersmall", 0f);
    }

    public void StopLoaderAnim()
    {
        animator.gameObject.SetActive(false);
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Tab))
        {

            // Nothing happens on Tab when no object is selected; the selected object is assumed to
            // carry a Selectable.
            if (system.currentSelectedGameObject)
            {

                Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();

                if (next != null)
                {

                    InputField inputfield = next.GetComponent<InputField>();
                    if (inputfield != null)
                    {
                        inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret
                    }

                    system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
                }
                else
                {
                    Debug.Log("next nagivation element not found");
                    // Reusing OnEnable wraps Tab navigation back to the username field.
                    OnEnable();
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown("enter"))
        {
            var controller = GameObject.Find("Main Camera").GetComponent<LoginController>();
            controller.OnLoginButtonClick();
        }
    }


}
