using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The 52 Cards game screen. It works as the 16 Cards screen (GameJoker16C) except for what is
/// declared here: 52 Button52C seats named suit then value ("00".."012" up to "30".."312"), result
/// codes in that same order, card values shown as text, and a Wheel52C on the wheel. GameCentre is
/// listed again so that calls through the interface reach the members below.
/// </summary>
public class Game52C : GameJoker16C, GameCentre
{
	/// <summary>
	/// Card value labels by value 0-12.
	/// </summary>
	new public string[] CardValueI = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

	/// <summary>
	/// Seats show their own stake (Button52C), so there are no value chips to place.
	/// </summary>
	protected override void PlaceValueChips() {
	}

	/// <summary>
	/// Splits a result code into the suit (first digit) and the value (the rest): "312" gives 3 and 12.
	/// </summary>
	static void SplitCard(string number, out int suit, out int value) {
		suit = int.Parse(number.Substring(0, 1));
		value = int.Parse(number.Substring(1));
	}

	public new void UpdateResult(string number) {
		Text value = this.Result.GetChild(0).GetComponent<Text>();
		Image suit = this.Result.GetChild(1).GetComponent<Image>();
		value.enabled = number != string.Empty;
		suit.enabled = number != string.Empty;
		if (number != string.Empty) {
			int i, j;
			SplitCard(number, out i, out j);
			value.text = CardValueI[j];
			suit.sprite = CardSuiteI[i];
		}
	}

	public new void UpdateGamePlayHistory(int index, String data, int bonus, string dTime){
		// Entries are two or three characters, suit first; others are ignored.
		if ((data.Length == 2 || data.Length == 3) && gamePlayHis.Length > 0) {
			int i, j;
			SplitCard(data, out i, out j);
			gamePlayHis [index].GetChild (1).GetComponent<Text> ().text = CardValueI [j];
			gamePlayHis [index].GetChild (2).GetComponent<Image> ().sprite = CardSuiteI [i];
			gamePlayHis [index].GetChild (0).GetComponent<Text> ().text = dTime;
			// A bonus above 1 shows badge bonus - 1.
			gamePlayHis [index].GetChild (3).gameObject.SetActive (bonus > 1);
			if (bonus > 1) {
				gamePlayHis [index].GetChild (3).GetComponent<Image> ().sprite = wheel.GetComponent<Wheel52C> ().powerValSprite[bonus - 1];
			}
		}
	}

	public new void HighlightWonNumber(string number, int totalWin, int s, int d, int t){
		singleBetWinChips = 0;
		// The whole code names the winning seat, e.g. "312".
		GameObject.Find(number).transform.GetChild(1).GetComponent<SpriteChangeJJ>().PlayAnimation();
		totalBetWinChips = totalWin;
		AudioManager.Instance.wheelSpinSound.Stop();
		if (totalBetWinChips > 0) {
			SwitchSpritePlayWin(true);
			AudioManager.Instance.PlayEffects(AudioManager.Effects.WIN_JJ);
			Invoke("ShowWinDialog", 4.0f);
		}
		if(ButtonBlocker2)ButtonBlocker2.gameObject.SetActive(false);
		UIManager.Instance.header.GetComponent<Header>().EnableCloseGameBtn(true);
		EnablePlayButton (UIManager.ButtonType.INFO, true);
	}

	public new void UpdateRoomID(string roomid) {
		// "FC" goes at the midpoint: "1234" gives "12FC34", "7" gives "7FC".
		int mid = roomid.Length / 2;
		roomid = roomid.Length >= 2 ? roomid.Substring(0, mid) + "FC" + roomid.Substring(mid) : roomid + "FC";
		txtRoomID.text = roomid;
		UIManager.Instance.header.GetComponent<Header>().UpdateGameID (roomid);
	}

	public new void CancelTweens(){
		wheel.GetComponent<Wheel52C>().CancelTweens();
	}

	public new void ShowPowerModeAfterSpin(bool powerSpinMode, int powerSpinValue){
		wheel.GetComponent<Wheel52C>().ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
	}

	public new void ShowPowerModeOnReset(bool powerSpinMode, int powerSpinValue){
		wheel.GetComponent<Wheel52C>().ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
	}

	public new void ShowPowerModeBeforeSpin(bool powerSpinMode, int powerSpinValue){
		wheel.GetComponent<Wheel52C>().ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
	}

	public new void ScalePowerModeOnSpin(bool powerSpinMode, int powerSpinValue){
		wheel.GetComponent<Wheel52C>().ScalePowerModeOnSpin(powerSpinValue, powerSpinMode);
	}
}
