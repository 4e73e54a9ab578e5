/*
 * Controls the top bar shared by the lobby and game screens. Awake wires up the mute button and
 * records balance and key positions for two layouts. SwitchGame and SwitchToLobby swap between the
 * game header and the lobby header and set the exit and minimise sprites for the game type. The
 * other methods send close or logout requests to the server, toggle all audio, and write balance,
 * username and game ID text into the labels.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Header : MonoBehaviour
{		
    public Button tcTab, lobbyTab;
    public Button closeGameBtn, keyBtn, exitBtn, minBtn;
	public Sprite game2BalSprite, game1BalSprite;
	public Image welcomeImg;
	public GameObject balance;
	public Transform game1BalTrans;
	Vector2 game1BalVector, game2BalVector ;
	public Transform game1KeyTrans;
	Vector2 game1KeyVector, game2KeyVector ;
	public Text[] usernameTxt;
    public Text balTxt, lobbyBalChipTxt, balChipTxt, amuseTxt, gameID;
    public GameObject lobbyHeader, headerObj;
	public GameObject logo; 
    //Header Close, Min Buttons sprites for TC1 and TC2
    public Sprite game1ExitNormalSprite, game1ExitPressedSprite, game1MinNormalSprite, game1MinPressedSprite;
    public Sprite game2ExitNormalSprite, game2ExitPressedSprite, game2MinNormalSprite, game2MinPressedSprite;
    public Button muteButton;
    public Sprite muteOn, muteOff;
    public GameObject coinAnim;
	public bool muteB;
    


    void Awake ()
	{
		muteButton.onClick.AddListener (() => {
			Mute ();
		});
		logo.SetActive (false);
        game1BalVector = game1BalTrans.localPosition;
		// The second layout keeps the current y and pins x; for example, a balance at y = 30 gives
		// (426, 30), and the key gets (577.3, its own y).
		game2BalVector = new Vector2(426f, balance.transform.localPosition.y);

		game1KeyVector = game1KeyTrans.localPosition;
		game2KeyVector = new Vector2(577.3f, keyBtn.transform.localPosition.y);
	}

	void Start()
	{
  
	}

	/// <summary>
	/// Sends the close_game extension request, carrying the same value in its cmd field, and hides
	/// the logo. The headers and game state are left as they are.
	/// </summary>
	public void CloseTripleChance()
	{
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject ();
		obj.PutUtfString ("cmd", "close_game");
		Aptitude.SFSConnect.Instance.SendExtensionRequest ("close_game", obj);
		logo.SetActive (false);


	}




	public void CloseLobby()
	{
		Aptitude.SFSConnect.Instance.SendLogoutRequest ();
	}


	public void Mute()
	{
        // FindObjectsOfType returns only active objects, so AudioSources on inactive objects keep
        // their current enabled state.
        var audioSources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource source in audioSources)
        {
            // muteB is read before it flips. Starting from false, every source is disabled, muteB
            // becomes true, the icon shows muteOn and AudioManager.Mute receives false. A second
            // call re-enables the sources and reverses each step.
            source.enabled = muteB;
        }
        muteB = !muteB;


        if (muteB)
        {
           muteButton.GetComponent<Image>().sprite= muteOn;
        }
        else
        {
            muteButton.GetComponent<Image>().sprite = muteOff;
        }

        AudioManager.Instance.Mute(!muteB);

    }

    public void OnSelectLobby()
	{
		Debug.Log ("OnSelectLobby");
        UIManager.Instance.frontPanel.SetActive(true);

        UIManager.Instance.RestLoginAndLobby(false,true);

        UIManager.Instance.SwitchTab (true);
    }

    public void OnSelectTC()
	{
        UIManager.Instance.RestLoginAndLobby(false,false);

        UIManager.Instance.SwitchTab (false);
    }

	public void OnPasswordChange()	{
		UIManager.Instance.passwordDialog.SetActive (true);
	}

    /// <summary>
    /// true greys the first child's label on the lobby tab; false restores it to white.
    /// </summary>
    public void ToggleLoobyFontOpacity(bool enable)
    {
        if(enable)
        {
            lobbyTab.transform.GetChild(0).GetComponent<Text>().color = new Color32(128,128,128,255);
        }
        else
        {
            lobbyTab.transform.GetChild(0).GetComponent<Text>().color = new Color32(255,255,255,255);
        }
    }

	public void EnableCloseGameBtn(bool enable)
	{
	}

	//Switch between games...
	public void SwitchGame(UIManager.GameType gameType)
	{
		// Every game type shows the game header, hides the lobby header and makes close
		// interactable. Types not listed below leave the key, exit and minimise buttons unchanged.
		headerObj.SetActive (true);
        lobbyHeader.SetActive(false);
		closeGameBtn.interactable = true;
		SpriteState btnSpriteState = new SpriteState ();
		SpriteState btnSpriteState2 = new SpriteState ();
		switch (gameType) {
		case UIManager.GameType.TC1:
			keyBtn.GetComponent<UnityEngine.UI.Button> ().interactable = false;
			btnSpriteState = new SpriteState ();
			btnSpriteState.highlightedSprite = game1ExitPressedSprite;
			btnSpriteState.pressedSprite = game1ExitPressedSprite;
			exitBtn.GetComponent<Image> ().sprite = game1ExitNormalSprite;
			exitBtn.spriteState = btnSpriteState;

			btnSpriteState2 = new SpriteState ();
			btnSpriteState2.highlightedSprite = game1MinPressedSprite;
			btnSpriteState2.pressedSprite = game1MinPressedSprite;
			minBtn.GetComponent<Image> ().sprite = game1MinNormalSprite;
			minBtn.spriteState = btnSpriteState2;
            break;

            // GameS2W swaps only the normal sprites and keeps whatever highlighted and pressed
            // sprites the buttons already have.
            case UIManager.GameType.GameS2W:
            keyBtn.GetComponent<UnityEngine.UI.Button>().interactable = false;
            exitBtn.GetComponent<Image>().sprite = game1ExitNormalSprite;
            minBtn.GetComponent<Image>().sprite = game1MinNormalSprite;
            break;

            //Double Chance
            case UIManager.GameType.DOUBLE_CHANCE:
			// Double Chance fills the empty SpriteStates created above with the second set of exit
			// and minimise sprites.
			keyBtn.GetComponent<UnityEngine.UI.Button> ().interactable = false;
			btnSpriteState.highlightedSprite = game2ExitPressedSprite;
			btnSpriteState.pressedSprite = game2ExitPressedSprite;
			exitBtn.GetComponent<Image> ().sprite = game2ExitNormalSprite;
			exitBtn.spriteState = btnSpriteState;

			btnSpriteState2.highlightedSprite = game2MinPressedSprite;
			btnSpriteState2.pressedSprite = game2MinPressedSprite;
			minBtn.GetComponent<Image> ().sprite = game2MinNormalSprite;
			minBtn.spriteState = btnSpriteState2;
                break;           

		}
	}

	internal void UpdateBalChip(int v)
	{
		// The game label uses F2 and the lobby label the plain integer, so 1500 shows as 1500.00
		// and as 1500.
		balChipTxt.text = v.ToString("F2");
		lobbyBalChipTxt.text = v.ToString ();
	}

	internal void UpdateUsername(string v)
	{
		foreach (Text username in usernameTxt)
		{
			username.text = v;
		}
	}

	internal void UpdateGameID (string data)
	{
		gameID.text = data;
	}

    public void SwitchToLobby()
    {
        headerObj.SetActive(false);
        lobbyHeader.SetActive(true);

		// Clearing gameActive and inPlay here means a later closeGameRequest goes to Exit instead
		// of sending close_game.
		Aptitude.GameController.Instance.gameActive = false;

        keyBtn.GetComponent<UnityEngine.UI.Button>().interactable = true;
        SpriteState btnSpriteState;
        btnSpriteState = new SpriteState();
        btnSpriteState.highlightedSprite = game1ExitPressedSprite;
        btnSpriteState.pressedSprite = game1ExitPressedSprite;
        exitBtn.GetComponent<Image>().sprite = game1ExitNormalSprite;
        exitBtn.spriteState = btnSpriteState;
		Aptitude.GameController.Instance.inPlay = 0;
        SpriteState btnSpriteState2;
        btnSpriteState2 = new SpriteState();
        btnSpriteState2.highlightedSprite = game1MinPressedSprite;
        btnSpriteState2.pressedSprite = game1MinPressedSprite;
        minBtn.GetComponent<Image>().sprite = game1MinNormalSprite;
        minBtn.spriteState = btnSpriteState2;
    }
}
