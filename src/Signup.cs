using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Aptitude;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sign-up panel (UIManager.signupPanel): checks the form, then creates the account and logs in
/// with one login request that carries the sign-up fields.
/// </summary>
public class Signup : MonoBehaviour
{
    public InputField nameInput;
    public InputField passInput;
    public InputField emailInput;
    /// <summary>
    /// Filled by the calendar as day/month/year.
    /// </summary>
    public Text dobTxt;
    public CalendarController calendar;
    public Text statusTxt;

    public void Init()
    {
        nameInput.text = string.Empty;
        passInput.text = string.Empty;
        emailInput.text = string.Empty;
        dobTxt.text = string.Empty;
        statusTxt.text = string.Empty;
    }

    /// <summary>
    /// The date of birth field's onClick: opens (or closes) the calendar for it.
    /// </summary>
    public void OnDobClick()
    {
        calendar.ShowCalendar(dobTxt);
    }

    /// <summary>
    /// The submit button's onClick.
    /// </summary>
    public void Submit()
    {
        DateTime dob;

        if (nameInput.text == string.Empty)
        {
            statusTxt.text = Constants.SIGNUP_EMPTY_USERNAME;
            return;
        }
        if (passInput.text == string.Empty)
        {
            statusTxt.text = Constants.PASSWORD_CHANGED_EMPTY;
            return;
        }
        if (!DateTime.TryParseExact(dobTxt.text, "d/M/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dob) || dob >= DateTime.Today)
        {
            statusTxt.text = Constants.SIGNUP_INVALID_DOB;
            return;
        }
        if (emailInput.text == string.Empty)
        {
            statusTxt.text = Constants.SIGNUP_EMPTY_EMAIL;
            return;
        }
        if (!Regex.IsMatch(emailInput.text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
        {
            statusTxt.text = Constants.SIGNUP_INVALID_EMAIL;
            return;
        }

        statusTxt.text = Constants.SIGNUP_LOGGING_IN;
        SFSObject data = new SFSObject();
        data.PutBool("signup", true);
        data.PutUtfString("email", emailInput.text);
        data.PutUtfString("dob", dobTxt.text);
        // A refused sign-up shows the server's message in the alert dialog.
        SFSConnect.Instance.Login(nameInput.text, passInput.text, (success) => {
            statusTxt.text = string.Empty;
            if (success)
            {
                gameObject.SetActive(false);
            }
        }, data);
    }
}
