/*
 * Fills one row of the last-game history from raw values and destroys the row when closed.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class LastGameHistory : MonoBehaviour
{
    public Text timeTxt;
    public Text betAmtTxt;
    public Text winAmtTxt;
    public Text spinTxt;

    public void SetData(string time, int betAmt, int winAmt, string spin)
    {
        var format = "ddd MMM dd HH:mm:ss CEST yyyy";
        // The time string must match the pattern exactly, including the literal CEST text, or
        // ParseExact throws; it is rewritten as month/day/year with a 24-hour clock.
        timeTxt.text = DateTime.ParseExact(time, format, CultureInfo.InvariantCulture).ToString("MM/dd/yyyy HH:mm:ss");
        betAmtTxt.text = betAmt.ToString();
        winAmtTxt.text = winAmt.ToString();
        spinTxt.text = spin;
    }

    public void OnClose()
    {
        Destroy(this.gameObject);
    }
}
