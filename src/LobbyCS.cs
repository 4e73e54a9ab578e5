/*
 * Drives the lobby screen. It shows only the game buttons assigned to the player, joins rooms when
 * games are picked, and reacts to server extension responses. OnEnable and OnDisable attach and
 * detach OnExtensionResponse on the shared SFSConnect instance, so responses are handled only
 * while this object is active. OnLobbyJoined sets the panels through the UIManager singleton and
 * then filters the buttons against GameController's assigned list.
 */
using Sfs2X.Entities.Data;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LobbyCS : MonoBehaviour
{
    public  GameObject bannerDialog;
    public bool showBanner { get; set; } 
    Button tab1Btn;
    Button tab2Btn;
    Button tab3Btn;
    Button tab4Btn;
    Button tab5Btn;

    public GameObject[] tabs;
    public Text[] tabTitle;

    public GameObject[] gameButtons;

    void Start()
    {
        // Assumes the first child has at least two children, otherwise GetChild throws; position
        // is in world space, not local.
        var t = transform.GetChild(0).GetChild(1).transform;

        t.position = new Vector3(1, 1, 1);


    }

   

    void EnableTabAt(int index, bool enable)
    {

    }

    /// <summary>
    /// Only index 18 joins a room; every other index is ignored.
    /// </summary>
    void OnClickGame(string gameName, int index)
    {

        if (index == 18)
        {
            Aptitude.SFSConnect.Instance.JoinRoom(gameName);
        }
    }

    public void OnLobbyJoined()
    {
        var ui_manager = UIManager.Instance;

        ui_manager.login.SetActive(false);
        ui_manager.EnableHeader(true);
        ui_manager.lobby.SetActive(true);
        ui_manager.lobbyTab.SetActive(true);
        ui_manager.tripleChanceTab.SetActive(false);
        ui_manager.SwapLobbyTabSprite(true);
        ui_manager.login.GetComponent<Login>().EnableBtnHolderBg(false);
        ui_manager.lobbyTab.GetComponent<Button>().interactable = true;
        ui_manager.header.GetComponent<Header>().ToggleLoobyFontOpacity(false);

        UIManager.Instance.header.GetComponent<Header>().SwitchToLobby();
        UIManager.Instance.bulletinBoard.GetComponent<BulletinBoard>().Enable(true);

        // With every button hidden first, a button stays visible only if its GameObject name
        // exactly matches an assigned game name; with no assigned games, all stay hidden.
        if (gameButtons.Length > 0)
        {
            foreach (var item in gameButtons)
            {
                item.gameObject.SetActive(false);
            }

            foreach (var assignedGameName in Aptitude.GameController.Instance.assginedGames)
            {
                for (int i = 0; i < gameButtons.Length; i++)
                {
                    if(gameButtons[i].name == assignedGameName)
                    {
                        gameButtons[i].SetActive(true);
                    }
                }
            }
            
        }



    }

    void OnEnable()
    {
        // Pairing this with the removal in OnDisable keeps one handler attached per activation, so
        // repeated enabling never stacks callbacks.
        Aptitude.SFSConnect.Instance.onExtensionResponse += OnExtensionResponse;
    }

    void OnDisable()
    {
        Aptitude.SFSConnect.Instance.onExtensionResponse -= OnExtensionResponse;
    }

    public void gamePlayBtnPressed(string roomName)
    {
        Aptitude.SFSConnect.Instance.JoinRoom(roomName);
    }

    void OnExtensionResponse(string cmd, ISFSObject dt)
    {
        try
        {
            // Commands not listed are ignored, and any exception thrown while handling one, such
            // as a missing error_code value, is caught and discarded.
            switch (cmd)
            {
                case "password_change_invalid":
                    UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_INVALID);
                    break;
                case "password_change_success":
                    UIManager.Instance.passwordDialog.SetActive(false);
                    UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_MSG);
                    break;
                case "join_room":
                    Debug.Log("room join failed " + dt.GetLong("error_code"));
                    break;
            }
        }
        catch (Exception)
        {
        
        }
    }
}
