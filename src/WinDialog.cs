/*
 * Fills the win dialog's text fields according to UIManager's current game type. TC1 sets all four
 * fields, DOUBLE_CHANCE sets the first three, GameS2W sets only the single-win field, and GameJJ1,
 * Game16C and Game52C set only the total. Any other game type leaves every field unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Aptitude;


public class WinDialog : MonoBehaviour {

	public Text winTxt, winSingleTxt, winDoubleTxt, winTripleTxt;

    public void SetWinData(string winChips, string singleWinChips, string doubleWinChips, string tripleWinChips) {
        switch ((UIManager.Instance.gameType)) {
            case UIManager.GameType.TC1:
                winTxt.text = winChips;
                winSingleTxt.text = singleWinChips;
                winDoubleTxt.text = doubleWinChips;
                winTripleTxt.text = tripleWinChips;
                break;
            case UIManager.GameType.DOUBLE_CHANCE:
                winTxt.text = winChips;
                winSingleTxt.text = singleWinChips;
                winDoubleTxt.text = doubleWinChips;
                break;
            case UIManager.GameType.GameS2W:
                winSingleTxt.text = singleWinChips;
                break;
            case UIManager.GameType.GameJJ1:
                winTxt.text = winChips;
                break;
            case UIManager.GameType.Game16C:
            case UIManager.GameType.Game52C:
                winTxt.text = winChips;
                break;
        }
    }

	/// <summary>
	/// The dialog is hidden and its scale is reset to 1, so the next showing starts at normal size.
	/// </summary>
	public void DisableDia(){
        gameObject.SetActive(false);
        Resize();
    }

	public void EnableDialog(bool enable){
        gameObject.SetActive(enable);
	}

	public void Resize(){
		gameObject.transform.localScale = new Vector3(1,1,1);
	}
}
