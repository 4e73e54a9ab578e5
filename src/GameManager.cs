/*
 * Clears bets and closes the game. The static lists hold the bet buttons for each game type.
 * clrAction walks the list that matches the current game type, clears each button and sums the
 * seat bets that the game controller still holds for them. It then sets the Clear, Double, Repeat
 * and Info buttons from that total and from the previous-bet history. closeGameRequest asks the
 * server to close an active game; otherwise it falls through to Exit, which logs out and quits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public GameObject AlertBox;
	public Text AlertMsg;
	public Sprite newSprite;

	/// <summary>
	/// These lists are static, so every GameManager shares them and they stay alive as long as the
	/// type does; nothing in this class adds to them.
	/// </summary>
	public static List <UISetup> clearbtn= new List<UISetup>();
	public static List <ButtonJJ> clearbtnJJ= new List<ButtonJJ>();
	public static List <Button52C> clearbtn52c= new List<Button52C>();
	public static List <GroupButtonJJ> clearbtnCJJ= new List<GroupButtonJJ>();
	public static List <BetButton> clearBtnR= new List<BetButton>();
	public static List <ButtonConnecter> clearBtnCR= new List<ButtonConnecter>();

	void Start () {
		AlertBox.SetActive (false);

	}
	/// <summary>
	/// dontChangeBg only reaches UISetup.clear in the default branch; the other game types ignore
	/// it.
	/// </summary>
	public void clrAction(bool dontChangeBg=false)
	{
		int totalBet = 0;
		Aptitude.GameController gameController = Aptitude.GameController.Instance;
		switch (UIManager.Instance.gameType) {
		// Any game type not listed below takes this branch, which uses the UISetup buttons and
		// also resets the left and right random picks.
		default:
			foreach (UISetup clear in clearbtn) {
				clear.clear (dontChangeBg);
				// The total adds whatever is still in seatBetDict after each clear. For example,
				// if two seats still hold 5 and 10, totalBet is 15, and the Clear and Double
				// buttons keep their current state.
				if (gameController.seatBetDict.ContainsKey (clear.seat)) {
					totalBet += gameController.seatBetDict [clear.seat];
				}
			}

           UIManager.Instance.OnClearLeftRandom();
            UIManager.Instance.OnClearRightRandom();

            
			// Clear and Double are only ever disabled here, never enabled, so a positive total
			// leaves them as they were.
			if (totalBet <= 0) {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.CLEAR, false);
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.DOUBLE, false);
			}
			break;

		case UIManager.GameType.GameJJ1:
			foreach (ButtonJJ clear in clearbtnJJ) {
				clear.clear ();
				if (gameController.seatBetDict.ContainsKey (clear.seat)) {
					totalBet += gameController.seatBetDict [clear.seat];
				}
			}
			foreach (GroupButtonJJ clear in clearbtnCJJ) {
				clear.clear ();
				if (gameController.seatBetDict.ContainsKey (clear.seat)) {
					totalBet += gameController.seatBetDict [clear.seat];
				}
			}
			// Repeat is offered whenever a previous single or group bet exists, whatever the
			// current total is.
			if (gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0) {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
			} else {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, false);
			}
			if (totalBet <= 0) {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.CLEAR, false);
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.DOUBLE, false);
			}
			break;

		// Game16C clears the same JJ and group lists as GameJJ1, in the same way.
		case UIManager.GameType.Game16C:
			foreach (ButtonJJ clear in clearbtnJJ) {
				clear.clear ();
				if (gameController.seatBetDict.ContainsKey (clear.seat)) {
					totalBet += gameController.seatBetDict [clear.seat];
				}
			}
			foreach (GroupButtonJJ clear in clearbtnCJJ) {
				clear.clear ();
				if (gameController.seatBetDict.ContainsKey (clear.seat)) {
					totalBet += gameController.seatBetDict [clear.seat];
				}
			}
			if (gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0) {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
			} else {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, false);
			}
			if (totalBet <= 0) {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.CLEAR, false);
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.DOUBLE, false);
			}
			break;

		case UIManager.GameType.Game52C:
			foreach (Button52C clear in clearbtn52c) {
				clear.Clear ();
				if (gameController.seatBetDict.ContainsKey (clear.seat)) {
					totalBet += gameController.seatBetDict [clear.seat];
				}
			}
			if (gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0) {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, true);
			} else {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.REPEAT, false);
			}
			if (totalBet <= 0) {
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.CLEAR, false);
				UIManager.Instance.EnablePlayButton (UIManager.ButtonType.DOUBLE, false);
			}
			break;
		}
		// Info is re-enabled after every clear, whatever the game type.
		UIManager.Instance.EnablePlayButton (UIManager.ButtonType.INFO, true);
	}

	public void closeGameRequest()
	{
		// While a game is active, only the close request is sent and the sound stopped; the client
		// stays open.
		if (Aptitude.GameController.Instance.gameActive) {
			UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
			AudioManager.Instance.StopSound ();
		}
		else 
		{
			Exit ();
		}
	}

	public void closeGO(GameObject other)
	{
		other.SetActive (false);
	}

	/// <summary>
	/// Hides the alert and sends logout first. It then clears the controller's history and
	/// listeners and calls the connection's quit handler before quitting. Application.Quit has no
	/// effect inside the editor.
	/// </summary>
	public	void Exit() 
	{
		AlertBox.SetActive (false);
		Aptitude.SFSConnect.Instance.SendLogoutRequest ();
		// GameObject.Find looks the camera up by name on each call, so both lines depend on an
		// object named exactly "Main Camera".
		GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().ClearHistory ();
		GameObject.Find("Main Camera").GetComponent<Aptitude.GameController>().RemoveListener ();
		Aptitude.SFSConnect.Instance.OnApplicationQuit ();
		Application.Quit ();
	}
}
