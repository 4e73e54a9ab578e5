/*
 * Runs the in-game information panel, which has rules, pay-slip, bet-history, daily-result and
 * report tabs. It shows one tab at a time and marks that tab's button with the pressed sprite. The
 * history and result tabs build a query URL for the current game type and fetch it with a WWW
 * request inside a coroutine. The LitJson reply is parsed into GameHistory or ResultHistory
 * records, and rows are rebuilt from prefabs under each container's first grandchild. Bet history
 * lives in GameController.Instance.gameHistory, which the bet-details view indexes by row. Paging
 * state is shared by the pager buttons, the request builders and the reply parser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aptitude;
using SFSLitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InfoPanel : MonoBehaviour
{
	/// <summary>
	/// Every request path and query string is appended directly to this root.
	/// </summary>
	private const string BASE_URL = "http://games.example/api/";

	/// <summary>
	/// Tab roots switched on and off by TabsActivate; any left unassigned is skipped there.
	/// </summary>
	public GameObject rulesTab;
	public GameObject payCheckTab;
	public GameObject historyTab;
	public GameObject resultTab;

	/// <summary>
	/// Opened by DetailsPressed and closed by OnInfoPressed before each history reload.
	/// </summary>
	public GameObject betDetailsTab;

	/// <summary>
	/// Carries the Report component; OnReportPressed drives it, and TabsActivate treats it as the
	/// fifth tab.
	/// </summary>
	public GameObject reportPanel;
	/// <summary>
	/// Its date string is sent unchanged as both fromDate and toDate when one day of results is
	/// viewed.
	/// </summary>
	[Header("Calenders")] public CalendarController resultCalendar;
	/// <summary>
	/// Disabled while a result request runs and enabled again when loadResult ends, whether it
	/// succeeds or fails.
	/// </summary>
	[Space] public Button resultViewBtn;

	/// <summary>
	/// Row prefabs. Each is instantiated per record and found by child names or child positions, so
	/// those hierarchies must match the lookups below.
	/// </summary>
	[Header("Prefabs")]
	public GameObject paySlipSlotPrefab;

	public GameObject gameHistoryPrefab;
	public GameObject resultPrefab;
	public GameObject BetDetailsItem;

	/// <summary>
	/// Each pay-slip, history, result and details container keeps its rows under child 0 of child
	/// 0. Every clear and populate step walks that same path.
	/// </summary>
	[Space] public GameObject singlePaySlipCont;
	public GameObject doublePaySlipCont;
	public GameObject triplePaySlipCont;
	public GameObject gameHistoryCont;

	public GameObject resultCont;
	public GameObject betDetailsConstant;

	/// <summary>
	/// Loading overlays. Each is shown when its request starts and hidden when its rows are built
	/// or the request fails.
	/// </summary>
	public GameObject resultLoadingPanel;
	public GameObject gameHistoryloadingPanel;
	
	/// <summary>
	/// Tab buttons. The one for the open tab gets pressedSprite, and the others get normalSprite.
	/// </summary>
	public Button rulesBtn;
	public Button historyBtn;
	public Button resultBtn;
	public Button detailsBtn;
	public Button reportBtn;

	public Sprite pressedSprite;
	public Sprite normalSprite;
	/// <summary>
	/// Read by DetailsPressed, which drops the last character and parses the rest as an index into
	/// the shared history list. History rows are named index plus "H", so a row name fits this
	/// format.
	/// </summary>
	public string selectedTicket;

	/// <summary>
	/// Optional background; OnRulesPressed swaps it to helpBG only when it is assigned.
	/// </summary>
	[Header("Roulette")]
	public Image infoBG;

	public Sprite historyBG;
	public Sprite helpBG;
	
	/// <summary>
	/// Paging state shared by ChangeReportPage, the history requests and loadData. totalPages is
	/// derived from the reply's totalCount at 200 entries a page. currentOffset moves by 200 per
	/// page step and is sent as the offset query value.
	/// </summary>
	public int totalPages;
	public int currentpageNumber;
	public int totalCurrentEntry;
	public int currentOffset;
	public Button increaseBtn;
	public Button decreaseBtn;

	public Text pageNumberTxt;
	/// <summary>
	/// Covers the panel from a page change until loadData finishes or fails.
	/// </summary>
	public GameObject blocker;
	
	/// <summary>
	/// Raw text of the last reply; both loaders overwrite it before parsing.
	/// </summary>
	private string data;
	/// <summary>
	/// Set by loadData from totalCount alone: a notice when it is zero, empty otherwise.
	/// </summary>
	public Text infoMsg;
	public Text playTotalT;
	public Text wonTotalT;
	public Text endPTotalT;
	/// <summary>
	/// Running sums, rebuilt from zero on each PopulateGameHistory call and written to the totals
	/// texts.
	/// </summary>
	private int playTotal;
	private int wonTotal;
	private int endPTotal;
	
	/// <summary>
	/// Card sprites looked up by exact name in ResultProcess52C. A name is rank plus suit letter,
	/// such as "KC".
	/// </summary>
	public Sprite[] resultImages;
	/// <summary>
	/// Filled by loadResult and drawn by PopulateResultHistory; cleared at the start of every
	/// successful result reply.
	/// </summary>
	private List<ResultHistory> resulthistory = new List<ResultHistory>();
	// Use this for initialization
	void Start ()
	{

		// The result overlay and page blocker start hidden, so neither covers the panel until a
		// request shows it.
		resultLoadingPanel.SetActive(false);
		blocker.SetActive(false);
		// RemoveAllListeners drops only listeners added from script, not ones set in the
		// Inspector. The two lambdas then send next and previous clicks to ChangeReportPage.
		increaseBtn.onClick.RemoveAllListeners();
		decreaseBtn.onClick.RemoveAllListeners();
		increaseBtn.onClick.AddListener(()=>
		{
			ChangeReportPage(true);
		});
		decreaseBtn.onClick.AddListener(()=>
		{
			ChangeReportPage(false);
		});
	}
	
	/// <summary>
	/// Moves one page forward or back, then reloads history through OnInfoPressed, which sends
	/// currentOffset with the request. For example, on page 2 of 3, forward gives page 3 with the
	/// offset raised by 200, and back gives page 1 with it lowered by 200. When neither guard
	/// passes, the same page is requested again at the unchanged offset.
	/// </summary>
	public void ChangeReportPage(bool increase)
	{
		var phpUrl = BASE_URL;
		DateTime origin = new DateTime(1970, 1, 1);
		DateTime DateRef = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
		TimeSpan diff = DateRef - origin;
		if (increase)
		{
			// Forward needs the page to be above zero and below totalPages, so the last page never
			// advances.
			if (currentpageNumber < totalPages && currentpageNumber > 0)
			{
				currentOffset += 200;
				currentpageNumber++;
			}
		}
		else
		{
			// The back guard accepts page 1, which would step to page 0. loadData disables the
			// back button on page 1 whenever more than one entry is listed.
			if (currentpageNumber > 0 && currentpageNumber <= totalPages)
			{
				Debug.Log(currentpageNumber+" page no "+totalCurrentEntry);
				currentOffset -= 200;
				currentpageNumber--;
			}
		}

		// The page is requested as the history's first page is, with the game and today's dates.
		OnInfoPressed();
		
		// The blocker goes up after the request starts; loadData takes it down when the reply is
		// parsed or the request fails.
		blocker.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Hides the panel. The rules, pay-slip, history and info handlers activate it again.
	/// </summary>
	public void Init()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Enables the report button again, marks only the rules button as pressed, and shows only the
	/// rules tab.
	/// </summary>
	public void OnRulesPressed()
	{
		AudioManager.Instance.PlayEffects(AudioManager.Effects.INFO_BTN_TC);
		reportBtn.interactable = true;
		rulesBtn.GetComponent<Image>().sprite = pressedSprite;
		reportBtn.GetComponent<Image>().sprite = normalSprite;
		historyBtn.GetComponent<Image>().sprite = normalSprite;
		resultBtn.GetComponent<Image>().sprite = normalSprite;

		gameObject.SetActive(true);
		if (infoBG)
		{
			infoBG.sprite = helpBG;
		}
		TabsActivate(true, false, false, false, false);
	}

	/// <summary>
	/// Resets the rules, history and result sprites but leaves the report button's sprite as it
	/// was, plays no sound, and shows only the pay-slip tab.
	/// </summary>
	public void OnPayCheckPressed()
	{
		rulesBtn.GetComponent<Image>().sprite = normalSprite;
		historyBtn.GetComponent<Image>().sprite = normalSprite;
		resultBtn.GetComponent<Image>().sprite = normalSprite;
		
		gameObject.SetActive(true);
		TabsActivate(false, true, false, false, false);
		// The slip files seats as single, double and triple by their length, and ClearPayslip
		// clears it, for TC1 alone.
		if (UIManager.Instance.gameType == UIManager.GameType.TC1)
			PreparePayslip();
	}
	
	/// <summary>
	/// Hides the Report component's reportObject and then calls its OnReportPressed. The panel
	/// itself is not activated here, so it must already be open. TabsActivate then hides every
	/// other tab and enables reportPanel.
	/// </summary>
	public void OnReportPressed()
	{
		reportPanel.GetComponent<Report>().reportObject.SetActive(false);
		AudioManager.Instance.PlayEffects(AudioManager.Effects.INFO_BTN_TC);
		reportPanel.GetComponent<Report>().OnReportPressed();
		
		
		rulesBtn.GetComponent<Image>().sprite = normalSprite;
		historyBtn.GetComponent<Image>().sprite = normalSprite;
		resultBtn.GetComponent<Image>().sprite = normalSprite;
		reportBtn.GetComponent<Image>().sprite = pressedSprite;
		TabsActivate(false, false, false, false, true);
	}

	
	/// <summary>
	/// Returns the reply text once the request is done, and the fixed string "not loaded"
	/// otherwise. Both loaders call it only after their wait loop has seen isDone.
	/// </summary>
	private string jsonData(WWW url)
	{
		if (url.isDone)
		{
			return url.text;
		}
		return "not loaded";
	}
	
	/// <summary>
	/// Polls the request once a frame until it is done. On error it disposes the request, drops the
	/// blocker and loading overlay, and leaves the shared history list untouched. On success it
	/// rebuilds that list, sets the pager and page label, and renders the rows.
	/// </summary>
	private IEnumerator loadData(WWW url)
	{
		Debug.Log(url.url);
		while (!url.isDone)
		{
			yield return null;
		}
		if (!string.IsNullOrEmpty(url.error))
		{
			url.Dispose();
			blocker.SetActive(false);
			gameHistoryloadingPanel.SetActive(false);
			yield break;
		}
		data = jsonData(url);
		url.Dispose();
        // Each cast below needs the field to hold the JSON type it names. A missing key or a value
        // of another type raises an exception, which ends the coroutine.
        JsonData resData= JsonMapper.ToObject(data);
        string gameID = string.Empty;
        string gameName = string.Empty;

        // Cleared before parsing so the list holds only this page. Printer entries are added first
        // and normal ones after, and DetailsPressed relies on that order matching the row order.
        GameController.Instance.gameHistory.Clear();
        totalCurrentEntry = 0;

        // Expected reply: an object with totalCount and a data object holding printer and normal
        // arrays.
        JsonData dataNode = resData["data"];
        JsonData printerBets = dataNode["printer"];
        JsonData normalBets = dataNode["normal"];

        int totalEntrys = (int) resData["totalCount"];
        totalPages = 0;

        Debug.Log(totalEntrys+" total entrys");
        // The notice depends only on totalCount; rows still come from whatever the arrays contain.
        if (totalEntrys == 0)
        {
	        infoMsg.text = "No data found !!!!";
        }
        else
        {
	        infoMsg.text = string.Empty;
        }
        // Ceiling of totalCount over 200, found by repeated subtraction. 450 goes to 250 and then
        // 50, giving 2 pages plus 1 for the remainder, so 3. 400 gives 2, and 0 gives 0.
        while (totalEntrys > 200)
        {
	        totalPages++;
	        totalEntrys -= 200;
        }

        if (totalEntrys > 0)
        {
	        totalPages++;
        }
        // Printer entries carry a ticket id, claimed and cancelled flags, draw and ticket times
        // and a points value. Each is stored with the tag "P" and an empty game name.
        for (int i = 0; i < printerBets.Count; i++)
        {
            gameName = string.Empty;
            List<Bets> betsS = new List<Bets>();
            List<Bets> betsD = new List<Bets>();
            List<Bets> betsT = new List<Bets>();

            int tId = (int)printerBets[i]["ticketId"];
            int pCs = (int)printerBets[i]["playedChips"];
            int wCs = (int)printerBets[i]["winChips"];
            bool claimedd = (bool)printerBets[i]["claimed"];
            int gameIdd = (int)printerBets[i]["gameId"];
            double comm = (double)printerBets[i]["stokezPoints"];
            string LN = (string)printerBets[i]["luckyNo"];
            int PSV = (int)printerBets[i]["bonusSpinVal"];
            string drawTime = (string)printerBets[i]["spinTime"];
            string ticketTime = (string)printerBets[i]["ticketTime"];
            bool canceled = (bool)printerBets[i]["cancelled"];
            // The numeric game id is cut at half its length, rounded down, and a two-letter game
            // tag is inserted. For 12345 the halves are "12" and "345", so TC1 shows 12TC345. Game
            // types without a case keep the plain digits.
            gameID = gameIdd.ToString();
            int gameIDLength = gameID.Length;
            int midPoint = gameIDLength/2;

            string xx = gameID.Substring(0,midPoint); 
            string yy = gameID.Substring(midPoint,gameIDLength-midPoint);
            
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    gameID = xx + "TC" + yy;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    gameID = xx + "DC" + yy;
                    break;
                case UIManager.GameType.GameS2W:
                    gameID = xx + "SW" + yy;
                    break;
                case UIManager.GameType.GameJJ1:
                    gameID = xx + "JJ" + yy;
                    break;
                case UIManager.GameType.Game16C:
                    gameID = xx + "SC" + yy;
                    break;
                case UIManager.GameType.Game52C:
                    gameID = xx + "FC" + yy;
                    break;
                case UIManager.GameType.RT1:
                    gameID = xx + "RT" + yy;
                    break;
            }
            
            int winLoss = pCs - wCs;
            // Plain bets are filed by seat length: one character is single, two double, three
            // triple. A seat of any other length is dropped.
            for (int k = 0; k < printerBets[i]["bets"].Count; k++)
            {
                string seat = (string) printerBets[i]["bets"][k]["seatNo"];
                int chips = (int) printerBets[i]["bets"][k]["chips"];
                double prize = (int) printerBets[i]["bets"][k]["prize"];

                Bets betTypes = new Bets(seat, chips, prize);
                if (seat.Length == 1)
                {
                    betsS.Add(betTypes);
                }
                else if (seat.Length == 2)
                {
                    betsD.Add(betTypes);
                }
                else if (seat.Length == 3)
                {
                    betsT.Add(betTypes);
                }
            }
            
            // Each list is sorted in place by numeric seat value, so singles read 1, 2, 3 whatever
            // order the reply used.
            sort(betsS);
            sort(betsD);
            sort(betsT);
            List<GroupBets> groupBets = new List<GroupBets>();
            // Group bets keep reply order with their group name and seat string; DetailsPressed
            // formats the seat per game type later.
            for (int j = 0; j < printerBets[i]["groupBets"].Count; j++)
            {
                string group = (string) printerBets[i]["groupBets"][j]["group"];
                string seat = (string) printerBets[i]["groupBets"][j]["seatNo"];
                int chips = (int) printerBets[i]["groupBets"][j]["chips"];
                double prize = (int) printerBets[i]["groupBets"][j]["prize"];
                GroupBets groupBetItem = new GroupBets(group, seat, chips, prize);
                groupBets.Add(groupBetItem);
                
            }
            GameHistory myBet = new GameHistory(gameName, "P", gameID, pCs, wCs, claimedd, tId, betsS, betsD, betsT, LN, PSV, drawTime, ticketTime, canceled, comm, groupBets);
            GameController.Instance.gameHistory.Add(myBet);
        }
        
		// Normal entries carry no ticket id or times in the reply. They are stored with ticket id
		// 0 and empty draw and ticket times.
		for (int i = 0; i < normalBets.Count; i++)
        {
            int pCs = (int) normalBets[i]["playedChips"];
            int wCs = (int) normalBets[i]["winChips"];
            int gameIdd =  (int) normalBets[i]["gameId"];
            int PSV = (int) normalBets[i]["bonusSpinVal"];
            string LN = (string) normalBets[i]["luckyNo"];
            string ticketTime = string.Empty;
            string drawTime = string.Empty;
            int tId = 0;
            Debug.Log(tId);
            List<Bets> betsS = new List<Bets>();
            List<Bets> betsD = new List<Bets>();
            List<Bets> betsT = new List<Bets>();
            
            gameID = gameIdd.ToString();
            int gameIDLength = gameID.Length;
            int midPoint = gameIDLength/2;

            string xx = gameID.Substring(0,midPoint); 
            string yy = gameID.Substring(midPoint,gameIDLength-midPoint);
            
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TC1:
                    gameID = xx + "TC" + yy;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE:
                    gameID = xx + "DC" + yy;
                    break;
                case UIManager.GameType.GameS2W:
                    gameID = xx + "SW" + yy;
                    break;
                case UIManager.GameType.GameJJ1:
                    gameID = xx + "JJ" + yy;
                    break;
                case UIManager.GameType.Game16C:
                    gameID = xx + "SC" + yy;
                    break;
                case UIManager.GameType.Game52C:
                    gameID = xx + "FC" + yy;
                    break;
                case UIManager.GameType.RT1:
                    gameID = xx + "RT" + yy;
                    break;
            }
            
            
            
            
            int winLoss = pCs - wCs;
            
            for (int k = 0; k < normalBets[i]["bets"].Count; k++)
            {
                string seat = (string) normalBets[i]["bets"][k]["seatNo"];
                int chips = (int) normalBets[i]["bets"][k]["chips"];
                double prize = (int) normalBets[i]["bets"][k]["prize"];

                Bets betTypes = new Bets(seat, chips, prize);
                if (seat.Length == 1)
                {
                    betsS.Add(betTypes);
                }
                else if (seat.Length == 2)
                {
                    betsD.Add(betTypes);
                }
                else if (seat.Length == 3)
                {
                    betsT.Add(betTypes);
                }
            }
            
            sort(betsS);
            sort(betsD);
            sort(betsT);
            List<GroupBets> groupBets = new List<GroupBets>();
            for (int j = 0; j < normalBets[i]["groupBets"].Count; j++)
            {
                string group = (string) normalBets[i]["groupBets"][j]["group"];
                string seat = (string) normalBets[i]["groupBets"][j]["seatNo"];
                int chips = (int) normalBets[i]["groupBets"][j]["chips"];
                double prize = (int) normalBets[i]["groupBets"][j]["prize"];
                GroupBets groupBetItem = new GroupBets(group, seat, chips, prize);
                groupBets.Add(groupBetItem);
            }
            
            // This overload receives no game name, tag, claimed flag, cancelled flag or points
            // value.
            GameHistory myBet = new GameHistory(pCs, wCs, gameID,  PSV, LN, betsS, betsD, betsT, groupBets, tId, ticketTime, drawTime);
            GameController.Instance.gameHistory.Add(myBet);
	        
        }

        // Pager buttons when more than one entry is listed: page 1 of several enables only next;
        // page 1 of 1 disables both; the last of several pages enables only previous; any other
        // page enables both. With one entry or none, both are disabled.
        if (GameController.Instance.gameHistory.Count > 1)
        {
	        if (currentpageNumber == 1 && totalPages > 1)
	        {
		        decreaseBtn.interactable = false;
		        increaseBtn.interactable = true;
	        }
	        else if(currentpageNumber == 1 && currentpageNumber == totalPages)
	        {
		        decreaseBtn.interactable = false;
		        increaseBtn.interactable = false;
	        }
	        else if (currentpageNumber == totalPages && currentpageNumber >1)
	        {
		        decreaseBtn.interactable = true;
		        increaseBtn.interactable = false;
	        }
	        else
	        {
		        decreaseBtn.interactable = true;
		        increaseBtn.interactable = true;
	        }
        }
        else
        {
	        decreaseBtn.interactable = false;
	        increaseBtn.interactable = false;
	        pageNumberTxt.text = "0";
        }
        // The label always ends up showing currentpageNumber, and the blocker is dropped before
        // the rows are rendered.
        pageNumberTxt.text = currentpageNumber.ToString();
        blocker.SetActive(false);
        PrepareGameHistory();
	}


	/// <summary>
	/// Bubble sort on the integer value of seatNo, done in place; the list returned is the same
	/// instance. Example: 3, 1, 2 becomes 1, 3, 2 and then 1, 2, 3 in the first pass, and later
	/// passes make no swaps. A seat that is not a base-10 integer makes int.Parse throw.
	/// </summary>
	public List<Bets> sort(List<Bets> a)
	{
		for (int i = 1; i <= a.Count; i++)
		{
			for (int j = 0; j < a.Count - i; j++)
			{
				if (int.Parse(a[j].seatNo) > int.Parse(a[j + 1].seatNo))
				{
					Bets temp = a[j];
					a[j] = a[j + 1];
					a[j + 1] = temp;
				}
			}
		}
		return a;
	}

	/// <summary>
	/// Clears old history rows, shows the overlay and requests today's player games at the current
	/// offset. It does not reset currentOffset or currentpageNumber, so it reloads whichever page
	/// was last shown. Game types without a case send no request and open no tab.
	/// </summary>
	public void OnHistoryPressed()
	{
		ClearGameHistory(gameHistoryCont);
		AudioManager.Instance.PlayEffects(AudioManager.Effects.INFO_BTN_TC);
		reportBtn.interactable = true;
		gameHistoryloadingPanel.SetActive(true);
		// Today's local midnight as whole milliseconds since 1970-01-01, with no time-zone shift
		// in the subtraction; a date one day after that origin gives 86400000. The "####" format
		// prints the integer with no separators, and both bounds are the same instant.
		DateTime origin = new DateTime(1970, 1, 1);
		DateTime DateRef = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
		TimeSpan diff = DateRef - origin;
		string finalDate = diff.TotalMilliseconds.ToString("####");
		string finalDate1 = diff.TotalMilliseconds.ToString("####");
		Debug.Log(finalDate + " " + finalDate1);
		switch (UIManager.Instance.gameType)
		{
			case UIManager.GameType.TC1:
				gameHistoryloadingPanel.SetActive(true);
				gameObject.SetActive(true);
				// The game values sent are TC1, STW1, DC1, JJ1, SC1, FC1 and RT1 for the seven
				// cases. TC1 starts its request before setting sprites, and the others do the
				// reverse. The coroutine touches only history data, pager controls and rows, not
				// these sprites or tabs, so the order does not change the outcome.
				string message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=TC1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				Debug.Log(message);
				WWW phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;

				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
			
				break;
			case UIManager.GameType.GameS2W:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=STW1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				

				break;
			case UIManager.GameType.DOUBLE_CHANCE:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=DC1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				
				break;
			case UIManager.GameType.GameJJ1:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=JJ1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				break;
			case UIManager.GameType.Game16C:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=SC1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				
				break;
			case UIManager.GameType.Game52C:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=FC1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				break;
			case UIManager.GameType.RT1:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=RT1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				break;
		}
	}

	/// <summary>
	/// Requests one calendar day of results: the calendar's date string is used as both bounds. The
	/// current UTC time is sent as time, in yyyy-MM-dd HH:mm:ss.fff form with the invariant
	/// culture, so its digits and separators do not depend on the device locale. The view button
	/// stays disabled until loadResult ends.
	/// </summary>
	public void viewResultPressed(bool history)
	{
		resultViewBtn.interactable = false;
		resultLoadingPanel.SetActive(true);
		string resultString = resultCalendar.date;
		// The calendar's first child is hidden when the request is sent.
		resultCalendar.transform.GetChild(0).gameObject.SetActive(false);
		string phpUrl = string.Empty;
		string localTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

		switch (UIManager.Instance.gameType)
		{
			case UIManager.GameType.TC1:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=TC1&fromDate=" + resultString + "&toDate=" + resultString +"&time="+localTime;
				break;
			case UIManager.GameType.GameS2W:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=STW1&fromDate=" + resultString + "&toDate=" + resultString +"&time="+localTime;
				break;
			case UIManager.GameType.DOUBLE_CHANCE:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=DC1&fromDate=" + resultString + "&toDate=" + resultString +"&time="+localTime;
				break;
			case UIManager.GameType.GameJJ1:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=JJ1&fromDate=" + resultString + "&toDate=" + resultString +"&time="+localTime;
				break;
			case UIManager.GameType.Game16C:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=SC1&fromDate=" + resultString + "&toDate=" + resultString +"&time="+localTime;
				break;
			case UIManager.GameType.Game52C:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=FC1&fromDate=" + resultString + "&toDate=" + resultString +"&time="+localTime;
				break;
			case UIManager.GameType.RT1:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=RT1&fromDate=" + resultString + "&toDate=" + resultString +"&time="+localTime;
				break;
		}
		
		WWW web = new WWW(phpUrl);
		StartCoroutine(loadResult(web));
	}

	/// <summary>
	/// Waits for the request the same way loadData does. On error it disposes the request, hides
	/// the overlay and enables the view button again, keeping the previous list. On success each
	/// element gives spinTime, luckyNo and bonusSpinVal, all read as strings here.
	/// </summary>
	IEnumerator loadResult(WWW url)
	{
		while (!url.isDone)
		{
			yield return null;
		}
		Debug.Log(url.url);
		if (!string.IsNullOrEmpty(url.error))
		{
			url.Dispose();
			resultLoadingPanel.SetActive(false);
			resultViewBtn.interactable = true;
			yield break;
		}
		// The old list is cleared only once a reply has arrived without error.
		resulthistory.Clear();
		data = jsonData(url);
		url.Dispose();
		JsonData resData = JsonMapper.ToObject(data);
		totalCurrentEntry = 0;
		JsonData dataNode;
		int totalEntrys=0;

		// The reply may be an object with a data array or a bare array; both are handled as the
		// same element list.
		if (!resData.IsArray)
		{
			dataNode = resData["data"];
		}
		else
		{
			dataNode = resData;
		}

		totalPages = 0;
		Debug.Log(totalEntrys+" total entrys");
		while (totalEntrys > 200)
		{
			totalPages++;
			totalEntrys -= 200;
		}

		if (totalEntrys > 0)
		{
			totalPages++;
		}
		for (int i = 0; i < dataNode.Count; i++)
		{
			string drawTime = (string) dataNode[i]["spinTime"];
			string LN = (string)dataNode[i]["luckyNo"];
			// bonusSpinVal gets an X suffix for display: "1" becomes "1 X" with a space, and "3"
			// becomes "3X".
			string PSVs = (string)dataNode[i]["bonusSpinVal"];
			string PSV;
			if(PSVs!="1")
				PSV = PSVs+"X";
			else
				PSV = "1 X";
			
			ResultHistory rh= new ResultHistory(drawTime, LN, PSV);
			resulthistory.Add(rh);
		}
		
		// Rebuilding the rows also hides the overlay; the view button is enabled again after that.
		PrepareResultHistory();
		resultViewBtn.interactable = true;
	}

	/// <summary>
	/// Opens the results tab with the default query. It resets the calendar, shows the overlay and
	/// sends only username, game and UTC time, with no date bounds. Old result rows are cleared
	/// right away, and the reply fills resulthistory through loadResult. For a game type without a
	/// case the URL stays empty.
	/// </summary>
	public void OnResultPressed()
	{
		resultCalendar.Reset();
		AudioManager.Instance.PlayEffects(AudioManager.Effects.INFO_BTN_TC);
		reportBtn.interactable = true;
		resultLoadingPanel.SetActive(true);
		TabsActivate(false, false, false, true, false);
		var phpUrl = string.Empty;
		string localTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
		switch (UIManager.Instance.gameType)
		{
			case UIManager.GameType.TC1:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=TC1&time="+localTime;
				break;
			case UIManager.GameType.GameS2W:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=STW1&time="+localTime;
				break;
			case UIManager.GameType.DOUBLE_CHANCE:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=DC1&time="+localTime;
				break;
			case UIManager.GameType.GameJJ1:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=JJ1&time="+localTime;
				break;
			case UIManager.GameType.Game16C:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=SC1&time="+localTime;
				break;
			case UIManager.GameType.Game52C:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=FC1&time="+localTime;
				break;
			case UIManager.GameType.RT1:
				phpUrl = BASE_URL+"listTodayGames.php?username=" +GameController.Instance.userName+ "&game=RT1&time="+localTime;
				break;
		}
	
		ClearResultHistory(resultCont);
		reportBtn.GetComponent<Image>().sprite = normalSprite;
		rulesBtn.GetComponent<Image>().sprite = normalSprite;
		historyBtn.GetComponent<Image>().sprite = normalSprite;
		resultBtn.GetComponent<Image>().sprite = pressedSprite;
		StartCoroutine(loadResult(new WWW(phpUrl)));
	}

	/// <summary>
	/// Sends the same request as OnHistoryPressed but plays no sound. It also closes the
	/// bet-details tab and disables the details button before the history list they index is
	/// replaced. ChangeReportPage calls it after moving currentOffset.
	/// </summary>
	public void OnInfoPressed()
	{
		ClearGameHistory(gameHistoryCont);
		reportBtn.interactable = true;
		reportBtn.GetComponent<Image>().sprite = normalSprite;
		rulesBtn.GetComponent<Image>().sprite = normalSprite;
		historyBtn.GetComponent<Image>().sprite = pressedSprite;
		resultBtn.GetComponent<Image>().sprite = normalSprite;
		
		gameObject.SetActive(true);
		TabsActivate(false, false, true, false, false);
		
		
		betDetailsTab.SetActive(false);
		detailsBtn.interactable = false;
		reportBtn.interactable = true;

		gameHistoryloadingPanel.SetActive(true);
		DateTime origin = new DateTime(1970, 1, 1);
		DateTime DateRef = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
		TimeSpan diff = DateRef - origin;
		string finalDate = diff.TotalMilliseconds.ToString("####");
		string finalDate1 = diff.TotalMilliseconds.ToString("####");
		Debug.Log(finalDate + " " + finalDate1);

		switch (UIManager.Instance.gameType)
		{
			// Sprites and tabs are set again inside each case, repeating what the lines above did;
			// the end state is the same.
			case UIManager.GameType.TC1:
				gameHistoryloadingPanel.SetActive(true);
				string message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=TC1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				Debug.Log(message);
				WWW phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;

				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
			
				break;
			case UIManager.GameType.GameS2W:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=STW1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				

				break;
			case UIManager.GameType.DOUBLE_CHANCE:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=DC1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				
				break;
			case UIManager.GameType.GameJJ1:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=JJ1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				break;
			case UIManager.GameType.Game16C:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=SC1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				
				break;
			case UIManager.GameType.Game52C:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=FC1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				break;
			case UIManager.GameType.RT1:
				historyBtn.GetComponent<Image>().sprite = pressedSprite;
				rulesBtn.GetComponent<Image>().sprite = normalSprite;
				resultBtn.GetComponent<Image>().sprite = normalSprite;
				reportBtn.GetComponent<Image>().sprite = normalSprite;
				
				gameObject.SetActive(true);
				TabsActivate(false, false, true, false, false);
				message = BASE_URL+"playerGamesNew.php?username=" +GameController.Instance.userName+ "&game=RT1&fromDate=" + finalDate + "&toDate=" + finalDate1+ "&offset="+currentOffset;
				phpUrl = new WWW(message);
				StartCoroutine(loadData(phpUrl));
				
				break;
		}
	}
	
	/// <summary>
	/// Plays the button sound and hides the whole panel. Tabs and rows stay as they are until the
	/// next open.
	/// </summary>
	public void OnCloseInfoDialog()
	{
		AudioManager.Instance.PlayEffects(AudioManager.Effects.INFO_BTN_TC);

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds the detail list for one history entry. With selectedTicket "4H", the last character
	/// is dropped and 4 selects gameHistory[4]. If the rest does not parse, TryParse leaves 0 and
	/// the first entry is shown, and an index past the end of the list throws. Nothing happens
	/// while selectedTicket is null or empty.
	/// </summary>
	public void DetailsPressed()
	{
		if (!string.IsNullOrEmpty(selectedTicket))
		{
			betDetailsTab.SetActive(true);
			ClearGameHistory(betDetailsConstant);
			int p = 0;
			// Only the content width is kept from here; the final height is set after every row
			// exists.
			Vector2 t = new Vector2(betDetailsConstant.transform.GetChild(0).GetChild(0).GetComponent<RectTransform> ().sizeDelta.x, 50);
			List<GameObject> itemlist =new List<GameObject>();
			int pageno = 0;
			Debug.Log(selectedTicket);
			int.TryParse(selectedTicket.Substring (0, selectedTicket.Length - 1), out pageno);
			
			Debug.Log(pageno+"selected bet");
			// The scroll content goes back to the top before rows are added.
			betDetailsConstant.transform.GetChild(0).GetChild(0).GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			foreach (var item in GameController.Instance.gameHistory[pageno].BetS)
			{
				GameObject _max = Instantiate (BetDetailsItem);
				_max.transform.SetParent (betDetailsConstant.transform.GetChild(0).GetChild(0), false);
				string s = string.Empty;
				
				// Label prefix by seat length. Triples get "Triple :" with no space after the
				// colon, and other lengths get no prefix.
				if (item.seatNo.Length == 1)
				{
					s = "Single : ";
				}
				else if (item.seatNo.Length == 2)
				{
					s = "Double : ";
				}
				else if (item.seatNo.Length == 3)
				{
					s = "Triple :";
				}
				
				_max.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = s+item.seatNo;
				_max.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = item.chips.ToString();
				_max.transform.GetChild(2).GetComponent<Text>().text = item.prize.ToString();
				_max.name = item.seatNo+"D";
				itemlist.Add(_max);
				_max.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				// Rows stack downward with a 20-unit top margin and 10 units between them. With a
				// row height of 50, p = 0, 1, 2 sit at y = -20, -80, -140, all at x = 322. p
				// carries on across all four lists, so one column holds singles, doubles, triples
				// and then group bets.
				_max.transform.localPosition = new Vector3 (322, -(p * _max.GetComponent<RectTransform> ().sizeDelta.y + (p * 10 + 20)),0);
				p++;
			}
		
			foreach (var item in GameController.Instance.gameHistory[pageno].BetD)
			{
				GameObject _max = Instantiate (BetDetailsItem);
				_max.transform.SetParent (betDetailsConstant.transform.GetChild(0).GetChild(0), false);
				
				string s = string.Empty;
				
				if (item.seatNo.Length == 1)
				{
					s = "Single : ";
				}
				else if (item.seatNo.Length == 2)
				{
					s = "Double : ";
				}
				else if (item.seatNo.Length == 3)
				{
					s = "Triple :";
				}
				
				_max.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = s+item.seatNo; 
				_max.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = item.chips.ToString();
				_max.transform.GetChild(2).GetComponent<Text>().text = item.prize.ToString();
				_max.name = item.seatNo+"D";
				itemlist.Add(_max);
				_max.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				_max.transform.localPosition = new Vector3 (322, -(p * _max.GetComponent<RectTransform> ().sizeDelta.y + (p * 10+20)),0);
				p++;
			}
			foreach (var item in GameController.Instance.gameHistory[pageno].BetT)
			{
				GameObject _max = Instantiate (BetDetailsItem);
				_max.transform.SetParent (betDetailsConstant.transform.GetChild(0).GetChild(0), false);
				
				string s = string.Empty;
				if (item.seatNo.Length == 1)
				{
					s = "Single : ";
				}
				else if (item.seatNo.Length == 2)
				{
					s = "Double : ";
				}
				else if (item.seatNo.Length == 3)
				{
					s = "Triple :";
				}
				
				_max.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = s+item.seatNo;
				_max.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = item.chips.ToString();
				_max.transform.GetChild(2).GetComponent<Text>().text = item.prize.ToString();
				_max.name = item.seatNo+"D";
				itemlist.Add(_max);
				_max.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				_max.transform.localPosition = new Vector3 (322, -(p * _max.GetComponent<RectTransform> ().sizeDelta.y + (p * 10+20)),0);
				p++;
			}
			
			// Group labels depend on the game type. RT1 turns the seat list into a group name, JJ1
			// and Game16C into a card code, and Game52C shows a card sprite instead of text.
			// Game16C and Game52C write to child 0 itself rather than its child. Other types keep
			// the prefab's label, and group rows get no prize text.
			foreach (var item in GameController.Instance.gameHistory[pageno].groupBets)
			{
				GameObject _max = Instantiate (BetDetailsItem);
				_max.transform.SetParent (betDetailsConstant.transform.GetChild(0).GetChild(0), false);
				switch (UIManager.Instance.gameType)
				{
					case UIManager.GameType.RT1:
						_max.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = RTProcessTxt(item.seatNo);
						break;
					case UIManager.GameType.GameJJ1:
						_max.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = JJResultProcessTxt(item.seatNo);
						break;
					case UIManager.GameType.Game16C:
						_max.transform.GetChild(0).GetComponent<Text>().text = JJResultProcessTxt(item.seatNo);
						break;
					case UIManager.GameType.Game52C:
						Sprite resY = ResultProcess52C(item.seatNo);
						_max.transform.GetChild(0).GetComponent<Image>().sprite = resY;
						break;
				}
				
				_max.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = item.chips.ToString();
				_max.name = item.seatNo+"D";
				itemlist.Add(_max);
				_max.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
				_max.transform.localPosition = new Vector3 (322, -(p * _max.GetComponent<RectTransform> ().sizeDelta.y + (p * 10+20)),0);
				p++;
			}
			// The content height is 40 per row, while the rows themselves are spaced by their own
			// height plus 10.
			betDetailsConstant.transform.GetChild(0).GetChild(0).GetComponent<RectTransform> ().sizeDelta = new Vector2 (t.x, itemlist.Count*40);
		}
	}


	/// <summary>
	/// Builds the pay slip from GameController.Instance.seatBetDict. Each seat's chips times
	/// betPriceMap at the seat's length gives its prize; seat "12" with 5 chips and a price of 90
	/// gives 450. Seats are split by length, sorted by integer value, and laid out in their own
	/// containers. Seats of other lengths are left out.
	/// </summary>
	private void PreparePayslip()
	{
		// Old slots go first. ClearPayslip acts only for TC1, and this method is reached only for
		// TC1.
		ClearPayslip(singlePaySlipCont);
		ClearPayslip(doublePaySlipCont);
		ClearPayslip(triplePaySlipCont);
		LinkedList<PayslipSlot> singleSlotItems = new LinkedList<PayslipSlot>();
		LinkedList<PayslipSlot> doubleSlotItems = new LinkedList<PayslipSlot>();
		LinkedList<PayslipSlot> tripleSlotItems = new LinkedList<PayslipSlot>();
		
		var gameController = GameController.Instance;

		Dictionary<string, int> seatBetDic = gameController.seatBetDict;
		
		foreach (var seat in seatBetDic.Keys)
		{
			int amountBet = seatBetDic[seat];
			// betPriceMap is indexed by seat length, so it needs an entry for every length present
			// in seatBetDict.
			int betPrice = gameController.betPriceMap[seat.Length];
			PayslipSlot slot = new PayslipSlot(seat, amountBet, amountBet * betPrice);
			switch (seat.Length)
			{
				case 1: singleSlotItems.AddLast(slot);
					break;
				case 2: doubleSlotItems.AddLast(slot);
					break;
				case 3: tripleSlotItems.AddLast(slot);
					break;
			}
		}
		
		// Convert.ToInt32 ranks "07" and "7" as equal and throws on a non-numeric seat.
		List<PayslipSlot> sortedSinglePaySlotItemTypes = singleSlotItems.OrderBy(t => Convert.ToInt32(t.seat)).ToList();
		List<PayslipSlot> sortedDoublePaySlotItemTypes = doubleSlotItems.OrderBy(t => Convert.ToInt32(t.seat)).ToList();
		List<PayslipSlot> sortedTriplePaySlotItemTypes = tripleSlotItems.OrderBy(t => Convert.ToInt32(t.seat)).ToList();

		PopulatePaySlip(sortedSinglePaySlotItemTypes, 1);
		PopulatePaySlip(sortedDoublePaySlotItemTypes, 2);
		PopulatePaySlip(sortedTriplePaySlotItemTypes, 3);
	}


	/// <summary>
	/// Sets each tab's active state from its flag; every caller here passes exactly one true.
	/// Unassigned tabs are skipped, so a game scene may leave any of them out.
	/// </summary>
	private void TabsActivate(bool rules, bool payCheck, bool history, bool result, bool report)
	{
		if (rulesTab)
		{
			rulesTab.SetActive(rules);
		}

		if (payCheckTab)
		{
			payCheckTab.SetActive(payCheck);
		}

		if (historyTab)
		{
			historyTab.SetActive(history);
		}

		if (resultTab)
		{
			resultTab.SetActive(result);
		}

		if (reportPanel)
		{
			reportPanel.SetActive(report);
		}
	}

	/// <summary>
	/// Destroys every slot under the container's content, but only when the game type is TC1 and
	/// the container is assigned. Destroy takes effect at the end of the frame, so old slots still
	/// exist beside new ones until then.
	/// </summary>
	private void ClearPayslip(GameObject payslipContainer)
	{
		switch (UIManager.Instance.gameType)
		{
			case UIManager.GameType.TC1:
				if (payslipContainer)
				{
					foreach (Transform payslipChild in payslipContainer.transform.GetChild(0).GetChild(0))
					{
						Destroy(payslipChild.gameObject);
					}
				}

				break;
		}
	}
	
	
	/// <summary>
	/// Clears and redraws the result rows from resulthistory; loadResult calls it after parsing.
	/// </summary>
	void PrepareResultHistory()
	{
		ClearResultHistory(resultCont);
		PopulateResultHistory(resulthistory);
	}
	/// <summary>
	/// Unlike ClearPayslip, this runs for every game type and does not check the container for
	/// null.
	/// </summary>
	void ClearResultHistory(GameObject resultConstant)
	{
		foreach (Transform resultChild in resultConstant.transform.GetChild(0).GetChild(0))
		{
			Destroy(resultChild.gameObject);
		}
	}
	/// <summary>
	/// Draws the shared list that loadData just rebuilt, after clearing the rows already shown.
	/// </summary>
	void PrepareGameHistory()
	{
		ClearGameHistory(gameHistoryCont);
		GameController gameController = GameController.Instance;
		List<GameHistory> gameHistoryList = gameController.gameHistory;
		PopulateGameHistory(gameHistoryList);
	}
	
	/// <summary>
	/// Also used on betDetailsConstant, which has the same child 0 of child 0 content path.
	/// </summary>
	void ClearGameHistory(GameObject gameHistoryContainer)
	{
		
		foreach (Transform gameHist in gameHistoryContainer.transform.GetChild(0).GetChild(0))
		{
			Destroy(gameHist.gameObject);
		}
	}
	
	/// <summary>
	/// Sizes the section's content to 89 units per slot by 69 high and places slots in a row at x =
	/// 20 + i * (slot width + 10), y = -50. With a slot width of 79, slots 0, 1, 2 sit at x = 20,
	/// 109, 198. section must be 1, 2 or 3; otherwise no slot is created and the Find call fails on
	/// null.
	/// </summary>
	public void PopulatePaySlip(List<PayslipSlot> payslipSlots, int section)
	{
		var i = 0;
		Vector2 s = new Vector2(89, 69);
		switch (section)
		{
			case 1:
				singlePaySlipCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
					new Vector2(s.x * payslipSlots.Count, s.y);
				break;
			case 2:
				doublePaySlipCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
					new Vector2(s.x * payslipSlots.Count, s.y);
				break;
			case 3:
				triplePaySlipCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
					new Vector2(s.x * payslipSlots.Count, s.y);
				break;
		}

		foreach (var payslipSlot in payslipSlots)
		{
			GameObject _max;
			_max = null;
			switch (section)
			{
				case 1:
					_max = Instantiate(paySlipSlotPrefab);
					_max.transform.SetParent(singlePaySlipCont.transform.GetChild(0).GetChild(0), false);
					break;
				case 2:
					_max = Instantiate(paySlipSlotPrefab);
					_max.transform.SetParent(doublePaySlipCont.transform.GetChild(0).GetChild(0), false);
					break;
				case 3:
					_max = Instantiate(paySlipSlotPrefab);
					_max.transform.SetParent(triplePaySlipCont.transform.GetChild(0).GetChild(0), false);
					break;
			}

			// The slot prefab must have direct children named NumberTxt, BetTxt and PrizeTxt.
			_max.transform.Find("NumberTxt").GetComponent<Text>().text = payslipSlot.seat;
			_max.transform.Find("BetTxt").GetComponent<Text>().text = payslipSlot.chip.ToString();
			_max.transform.Find("PrizeTxt").GetComponent<Text>().text = payslipSlot.winPrize.ToString();
			_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
			_max.transform.localPosition =
				new Vector3(20 + i * _max.GetComponent<RectTransform>().sizeDelta.x + i * (10), -50, 0);
			i++;
		}
	}
	
	/// <summary>
	/// Lays out one row per history entry and sums played, won and balance, where balance is played
	/// minus won; played 100 and won 30 give 70. The content height is 50 times eleven times the
	/// count, so 4 entries give 2200. endPTotalT is written only for TC1, GameS2W and
	/// DOUBLE_CHANCE. The overlay is hidden at the end whatever the game type.
	/// </summary>
	void PopulateGameHistory(List<GameHistory> gameHistoryList)
	{
		var i = 0;
		playTotal = 0;
		wonTotal = 0;
		endPTotal = 0;
		// The content width is kept at its current size; only the height changes.
		Vector2 ss = new Vector2 (gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform> ().sizeDelta.x, 50);
		Debug.Log("count: "+gameHistoryList.Count);
		gameHistoryCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().sizeDelta =
			new Vector2(ss.x, (ss.y * (gameHistoryList.Count + (gameHistoryList.Count*10))));
		switch (UIManager.Instance.gameType)
		{
			case UIManager.GameType.TC1:

				foreach (var payslipSlot in gameHistoryList)
				{
					// TC1 parents each row with worldPositionStays false and places rows at x =
					// 50, y = -(i * height + i * 10).
					var _max = Instantiate(gameHistoryPrefab);
					_max.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), false);
					Debug.Log(payslipSlot.playedChips.ToString());
					// Serial numbers restart at 1 on every page, because i starts at zero on each
					// call.
					_max.transform.Find("SNOTxt").GetComponent<Text>().text = (i + 1).ToString();
					_max.transform.Find("TicketIDTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.tickID.ToString();
					_max.transform.Find("GameIdTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.gameId.ToString();
					_max.transform.Find("BetTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.playedChips.ToString();
					_max.transform.Find("WonTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.winChips.ToString();
					int balance = payslipSlot.playedChips - payslipSlot.winChips;
					_max.transform.Find("BalTxt").GetComponent<Text>().text = balance.ToString();
					_max.transform.Find("ResultTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.luckyNo.ToString();
					_max.transform.Find("DrawTimeTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.drawT.ToString();
					_max.transform.Find("TicketTimeTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.tickTime.ToString();
					playTotal += payslipSlot.playedChips;
					wonTotal += payslipSlot.winChips;
					endPTotal += balance;
					// Rows are named index plus "H", the form DetailsPressed parses from
					// selectedTicket.
					_max.name = i + "H";
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(50,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)), 0);
					i++;
				}

				playTotalT.text = playTotal.ToString();
				wonTotalT.text = wonTotal.ToString();
				endPTotalT.text = endPTotal.ToString();
				break;
			// This branch and later ones parent with worldPositionStays true and then set local
			// scale and position explicitly. Rows start 45 units lower, at x = 550 here and x =
			// 600 in the card and roulette branches.
			case UIManager.GameType.GameS2W:
				foreach (var hist in gameHistoryList)
				{
					var _max = Instantiate(gameHistoryPrefab);
					_max.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);
					_max.transform.Find("SNOTxt").GetComponent<Text>().text = (i + 1).ToString();
					_max.transform.Find("TicketIDTxt").GetChild(0).GetComponent<Text>().text =
						hist.tickID.ToString();
					_max.transform.Find("GameIdTxt").GetChild(0).GetComponent<Text>().text =
						hist.gameId.ToString();
					_max.transform.Find("BetTxt").GetChild(0).GetComponent<Text>().text =
						hist.playedChips.ToString();
					_max.transform.Find("WonTxt").GetChild(0).GetComponent<Text>().text =
						hist.winChips.ToString();
					_max.transform.Find("ResultTxt").GetChild(0).GetComponent<Text>().text =
						hist.luckyNo.ToString();
					_max.transform.Find("DrawTimeTxt").GetChild(0).GetComponent<Text>().text =
						hist.drawT.ToString();
					_max.transform.Find("TicketTimeTxt").GetChild(0).GetComponent<Text>().text =
						hist.tickTime.ToString();
					int balance = hist.playedChips - hist.winChips;
					_max.transform.Find("BalTxt").GetComponent<Text>().text = balance.ToString();
					playTotal += hist.playedChips;
					wonTotal += hist.winChips;
					endPTotal += balance;
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(550,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)) - 45, 0);
					_max.name = i + "H";
					i++;
				}

				playTotalT.text = playTotal.ToString();
				wonTotalT.text = wonTotal.ToString();
				endPTotalT.text = endPTotal.ToString();
				break;
			case UIManager.GameType.DOUBLE_CHANCE:
				foreach (var payslipSlot in gameHistoryList)
				{
					var _max = Instantiate(gameHistoryPrefab);
					_max.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), false);
					// DOUBLE_CHANCE rows tint their first child's Image black and sit at x = -10
					// with no extra vertical offset.
					_max.transform.GetChild(0).GetComponent<Image>().color = Color.black;
					Debug.Log(payslipSlot.playedChips.ToString());
					_max.transform.Find("SNOTxt").GetComponent<Text>().text = (i + 1).ToString();
					_max.transform.Find("TicketIDTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.tickID.ToString();
					_max.transform.Find("GameIdTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.gameId.ToString();
					_max.transform.Find("BetTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.playedChips.ToString();
					_max.transform.Find("WonTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.winChips.ToString();
					_max.transform.Find("ResultTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.luckyNo.ToString();
					_max.transform.Find("DrawTimeTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.drawT.ToString();
					_max.transform.Find("TicketTimeTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.tickTime.ToString();
					int balance = payslipSlot.playedChips - payslipSlot.winChips;
					playTotal += payslipSlot.playedChips;
					wonTotal += payslipSlot.winChips;
					endPTotal += balance;
					_max.transform.Find("BalTxt").GetComponent<Text>().text = balance.ToString();
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(-10,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)), 0);
					_max.name = i + "H";
					i++;
				}

				playTotalT.text = playTotal.ToString();
				wonTotalT.text = wonTotal.ToString();
				endPTotalT.text = endPTotal.ToString();
				break;
			case UIManager.GameType.GameJJ1:
				foreach (var payslipSlot in gameHistoryList)
				{
					var _max = Instantiate(gameHistoryPrefab);
					_max.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);
					_max.transform.Find("SNOTxt").GetComponent<Text>().text = (i + 1).ToString();
					_max.transform.Find("TicketIDTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.tickID.ToString();
					_max.transform.Find("GameIdTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.gameId.ToString();
					// JJ1 and Game16C show the lucky number as a card code through
					// JJResultProcessTxt, which needs at least two characters.
					_max.transform.Find("ResultTxt").GetChild(0).GetComponent<Text>().text = JJResultProcessTxt(payslipSlot.luckyNo); 
						
					_max.transform.Find("BetTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.playedChips.ToString();
					_max.transform.Find("WonTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.winChips.ToString();
					int balance = payslipSlot.playedChips - payslipSlot.winChips;
					_max.transform.Find("BalTxt").GetComponent<Text>().text = balance.ToString();
					_max.transform.Find("DrawTimeTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.drawT.ToString();
					_max.transform.Find("TicketTimeTxt").GetChild(0).GetComponent<Text>().text =
						payslipSlot.tickTime.ToString();
					playTotal += payslipSlot.playedChips;
					wonTotal += payslipSlot.winChips;
					endPTotal += balance;
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(600,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)) - 45, 0);
					_max.name = i + "H";
					i++;
				}

				playTotalT.text = playTotal.ToString();
				wonTotalT.text = wonTotal.ToString();
				break;
			
			case UIManager.GameType.Game16C:
				foreach (var hist in gameHistoryList)
				{
					var _max = Instantiate(gameHistoryPrefab);
					_max.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);
					_max.transform.Find("SNOTxt").GetComponent<Text>().text = (i + 1).ToString();
					_max.transform.Find("TicketIDTxt").GetChild(0).GetComponent<Text>().text =
						hist.tickID.ToString();
					_max.transform.Find("GameIdTxt").GetChild(0).GetComponent<Text>().text =
						hist.gameId.ToString();
					_max.transform.Find("ResultTxt").GetChild(0).GetComponent<Text>().text = JJResultProcessTxt(hist.luckyNo); 
						
					_max.transform.Find("BetTxt").GetChild(0).GetComponent<Text>().text =
						hist.playedChips.ToString();
					_max.transform.Find("WonTxt").GetChild(0).GetComponent<Text>().text =
						hist.winChips.ToString();
					int balance = hist.playedChips - hist.winChips;
					_max.transform.Find("BalTxt").GetComponent<Text>().text = balance.ToString();
					_max.transform.Find("DrawTimeTxt").GetChild(0).GetComponent<Text>().text =
						hist.drawT.ToString();
					_max.transform.Find("TicketTimeTxt").GetChild(0).GetComponent<Text>().text =
						hist.tickTime.ToString();
					playTotal += hist.playedChips;
					wonTotal += hist.winChips;
					endPTotal += balance;
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(600,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)) - 45, 0);
					_max.name = i + "H";
					i++;
				}

				playTotalT.text = playTotal.ToString();
				wonTotalT.text = wonTotal.ToString();
				break;
			
			case UIManager.GameType.Game52C:
				foreach (var hist in gameHistoryList)
				{
					var _max = Instantiate(gameHistoryPrefab);
					_max.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);
					_max.transform.Find("SNOTxt").GetComponent<Text>().text = (i + 1).ToString();
					_max.transform.Find("TicketIDTxt").GetChild(0).GetComponent<Text>().text =
						hist.tickID.ToString();
					_max.transform.Find("GameIdTxt").GetChild(0).GetComponent<Text>().text =
						hist.gameId.ToString();
					// Game52C shows the lucky number as rank plus suit through
					// ResultProcess52CTxt.
					_max.transform.Find("ResultTxt").GetChild(0).GetComponent<Text>().text = ResultProcess52CTxt(hist.luckyNo); 
						
					_max.transform.Find("BetTxt").GetChild(0).GetComponent<Text>().text =
						hist.playedChips.ToString();
					_max.transform.Find("WonTxt").GetChild(0).GetComponent<Text>().text =
						hist.winChips.ToString();
					int balance = hist.playedChips - hist.winChips;
					_max.transform.Find("BalTxt").GetComponent<Text>().text = balance.ToString();
					_max.transform.Find("DrawTimeTxt").GetChild(0).GetComponent<Text>().text =
						hist.drawT.ToString();
					_max.transform.Find("TicketTimeTxt").GetChild(0).GetComponent<Text>().text =
						hist.tickTime.ToString();
					playTotal += hist.playedChips;
					wonTotal += hist.winChips;
					endPTotal += balance;
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(600,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)) - 45, 0);
					_max.name = i + "H";
					i++;
				}

				playTotalT.text = playTotal.ToString();
				wonTotalT.text = wonTotal.ToString();
				break;
			
			case UIManager.GameType.RT1:
				foreach (var hist in gameHistoryList)
				{
					var _max = Instantiate(gameHistoryPrefab);
					_max.transform.SetParent(gameHistoryCont.transform.GetChild(0).GetChild(0), true);
					_max.transform.Find("SNOTxt").GetComponent<Text>().text = (i + 1).ToString();
					_max.transform.Find("TicketIDTxt").GetChild(0).GetComponent<Text>().text =
						hist.tickID.ToString();
					_max.transform.Find("GameIdTxt").GetChild(0).GetComponent<Text>().text =
						hist.gameId.ToString();
					// RT1 shows a lucky number of "37" as "00"; every other value is shown
					// unchanged.
					_max.transform.Find("ResultTxt").GetChild(0).GetComponent<Text>().text = hist.luckyNo == "37" ? "00" : hist.luckyNo;
						
					_max.transform.Find("BetTxt").GetChild(0).GetComponent<Text>().text =
						hist.playedChips.ToString();
					_max.transform.Find("WonTxt").GetChild(0).GetComponent<Text>().text =
						hist.winChips.ToString();
					int balance = hist.playedChips - hist.winChips;
					playTotal += hist.playedChips;
					wonTotal += hist.winChips;
					endPTotal += balance;
					_max.transform.Find("DrawTimeTxt").GetChild(0).GetComponent<Text>().text =
						hist.drawT.ToString();
					_max.transform.Find("TicketTimeTxt").GetChild(0).GetComponent<Text>().text =
						hist.tickTime.ToString();
					_max.transform.Find("BalTxt").GetComponent<Text>().text = balance.ToString();
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(600,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)) - 45, 0);
					_max.name = i + "H";
					i++;
				}

				// Only RT1 checks that the totals texts are assigned before writing them.
				if (playTotalT)
				{
					playTotalT.text = playTotal.ToString();
				}

				if (wonTotalT)
				{
					wonTotalT.text = wonTotal.ToString();
				}
				
				break;
			
		}

		gameHistoryloadingPanel.SetActive(false);

	}
	
	/// <summary>
	/// Sizes the content to 70 units per result, scrolls it back to the top, and places rows at x =
	/// 0, y = -(i * height + i * 10). The TC1 branch also serves every type without its own case,
	/// such as GameS2W and DOUBLE_CHANCE, and shows result and lucky joined by " - ". Game16C and
	/// Game52C show only the converted result.
	/// </summary>
	private void PopulateResultHistory(List<ResultHistory> resultHis)
	{
		int i = 0;
		Vector2 ss = new Vector2 (resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform> ().sizeDelta.x, 70);
		resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform> ().sizeDelta = new Vector2 (ss.x, ss.y * (resultHis.Count));
		resultCont.transform.GetChild(0).GetChild(0).GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		switch (UIManager.Instance.gameType)
		{
			case UIManager.GameType.TC1:
			default:
				foreach (var resultHist in resultHis)
				{
					var _max = Instantiate(resultPrefab);
				
					_max.transform.SetParent(resultCont.transform.GetChild(0).GetChild(0), false);
					_max.transform.Find("time").GetChild(0).GetComponent<Text>().text = resultHist.date.ToString();
					_max.transform.Find("result").GetChild(0).GetComponent<Text>().text = resultHist.result + " - "+resultHist.lucky;

					// Result rows are named index plus "R".
					_max.name = i + "R";
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(0,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)), 0);
					i++;
				}

				break;
			case UIManager.GameType.RT1:
				foreach (var resultHist in resultHis)
				{
					GameObject _max = Instantiate(resultPrefab);
				
					_max.transform.SetParent(resultCont.transform.GetChild(0).GetChild(0), false);
					_max.transform.Find("time").GetChild(0).GetComponent<Text>().text = resultHist.date.ToString();
					// RT1 shows a result of "37" as "00" before the lucky part.
					_max.transform.Find("result").GetChild(0).GetComponent<Text>().text = (resultHist.result =="37"?"00":resultHist.result) + " - "+resultHist.lucky;

					_max.name = i + "R";
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(0,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)), 0);
					i++;
				}

				break;
			
			case UIManager.GameType.GameJJ1:
				foreach (var resultHist in resultHis)
				{
					GameObject _max = Instantiate(resultPrefab);
				
					_max.transform.SetParent(resultCont.transform.GetChild(0).GetChild(0), false);
					_max.transform.Find("time").GetChild(0).GetComponent<Text>().text = resultHist.date.ToString();
					_max.transform.Find("result").GetChild(0).GetComponent<Text>().text = JJResultProcessTxt(resultHist.result) + " - "+resultHist.lucky;

					_max.name = i + "R";
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(0,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)), 0);
					i++;
				}

				break;
			
			
			case UIManager.GameType.Game16C:
				foreach (var resultHist in resultHis)
				{
					GameObject _max = Instantiate(resultPrefab);
				
					_max.transform.SetParent(resultCont.transform.GetChild(0).GetChild(0), false);
					_max.transform.Find("time").GetChild(0).GetComponent<Text>().text = resultHist.date.ToString();
					_max.transform.Find("result").GetChild(0).GetComponent<Text>().text = JJResultProcessTxt(resultHist.result);

					_max.name = i + "R";
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(0,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)), 0);
					i++;
				}

				break;
			
			case UIManager.GameType.Game52C:
				foreach (var resultHist in resultHis)
				{
					GameObject _max = Instantiate(resultPrefab);
				
					_max.transform.SetParent(resultCont.transform.GetChild(0).GetChild(0), false);
					_max.transform.Find("time").GetChild(0).GetComponent<Text>().text = resultHist.date.ToString();
					_max.transform.Find("result").GetChild(0).GetComponent<Text>().text = ResultProcess52CTxt(resultHist.result);

					_max.name = i + "R";
					_max.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
					_max.transform.localPosition = new Vector3(0,
						-(i * _max.GetComponent<RectTransform>().sizeDelta.y + (i * 10)), 0);
					i++;
				}

				break;
		}

		// The result overlay is hidden after rows are built for any game type.
		resultLoadingPanel.SetActive(false);
	}
	
	
	/// <summary>
	/// Turns a comma-separated seat list into a group label by matching it against every active
	/// ButtonConnecter in the scene. A connecter matches when it has as many buttons as the list
	/// has items and each of its buttons appears in the list; the last match wins. A match with 12
	/// buttons maps to C1 through R3, one with 18 to a range, colour or parity label, and any other
	/// size to its button count, so a 4-seat match gives "4". With no match, the input comes back
	/// unchanged.
	/// </summary>
	string RTProcessTxt(string data)
	{
		string finalResult = string.Empty;
		ButtonConnecter[] getAllButtonConnecters = FindObjectsOfType<ButtonConnecter>();
		Debug.Log(data);
		string finalButtons = string.Empty;
		string[] getResult = data.Split(',');
		foreach (ButtonConnecter buttonConnecter in getAllButtonConnecters)
		{
			if (buttonConnecter.ConnectButtons.Length == getResult.Length)
			{
				int matchedLength = 0;
				// The split items are copied into a list for each connecter, so Contains can test
				// each connected button against them.
				List<string> results = new List<string>();
				foreach (string s in getResult)
				{
					results.Add(s);
				}
				foreach (string connectButton in buttonConnecter.ConnectButtons)
				{
					if (results.Contains(connectButton))
					{
						matchedLength += 1;
					}
				}

				if (matchedLength == getResult.Length)
				{
					finalButtons = buttonConnecter.name;
				}
			}
		}
		Debug.Log(finalButtons);
		if (finalButtons != string.Empty)
		{
			// The winning connecter is looked up again by its GameObject name, so that name must
			// identify the same object found in the scan.
			ButtonConnecter finalButtonConnecter = GameObject.Find(finalButtons).GetComponent<ButtonConnecter>();
			// Only the 12- and 18-button sizes have named labels; a group type outside the listed
			// cases leaves the label empty.
			if (finalButtonConnecter.ConnectButtons.Length == 12)
			{
				switch (finalButtonConnecter._groupBetTypes)
				{
					case ButtonConnecter.GroupBetType.C1:
						finalResult = "C1";
						break;
					case ButtonConnecter.GroupBetType.C2:
						finalResult = "C2";
						break;
					case ButtonConnecter.GroupBetType.C3:
						finalResult = "C3";
						break;
					case ButtonConnecter.GroupBetType.R1:
						finalResult = "R1";
						break;
					case ButtonConnecter.GroupBetType.R2:
						finalResult = "R2";
						break;
					case ButtonConnecter.GroupBetType.R3:
						finalResult = "R3";
						break;
				}
			}else if (finalButtonConnecter.ConnectButtons.Length == 18)
			{
					if (finalButtonConnecter._groupBetTypes == ButtonConnecter.GroupBetType.FH)
					{
						finalResult = "1-18";
					}
					else if (finalButtonConnecter._groupBetTypes == ButtonConnecter.GroupBetType.SH)
					{
						finalResult = "19-36";
					}else if (finalButtonConnecter._groupBetTypes == ButtonConnecter.GroupBetType.RED)
					{
						finalResult = "RED";
					}else if (finalButtonConnecter._groupBetTypes == ButtonConnecter.GroupBetType.BLACK)
					{
						finalResult = "BLACK";
					}
					else if (finalButtonConnecter._groupBetTypes == ButtonConnecter.GroupBetType.ODD)
					{
						finalResult = "ODD";
					}
					else if (finalButtonConnecter._groupBetTypes == ButtonConnecter.GroupBetType.EVEN)
					{
						finalResult = "EVEN";
					}
			}
			else
			{
				finalResult = finalButtonConnecter.ConnectButtons.Length.ToString();
			}
		}
		else
		{
			finalResult = data;
		}
		return finalResult;
	}
	
	/// <summary>
	/// Reads a two-digit card code: the first digit is the rank and the second the suit, with 0 to
	/// 3 giving H, S, D, C. JJ1 ranks run J, Q, K and Game16C ranks A, J, Q, K, so "12" is "QD" in
	/// JJ1 and "JD" in Game16C. For other game types the rank is empty, and a digit outside a table
	/// leaves that part empty. Input shorter than two characters makes Substring throw.
	/// </summary>
	string JJResultProcessTxt(string data)
	{
		string cardName = string.Empty;
		string suitName = string.Empty;
		switch (UIManager.Instance.gameType)
		{
			case UIManager.GameType.GameJJ1:
				switch (data.Substring(0, 1))
				{
					case "0":
						cardName = "J";
						break;
					case "1":
						cardName = "Q";
						break;
					case "2":
						cardName = "K";
						break;
				}

				break;
			
			case UIManager.GameType.Game16C:
				switch (data.Substring(0, 1))
				{
					case "0":
						cardName = "A";
						break;
					case "1":
						cardName = "J";
						break;
					case "2":
						cardName = "Q";
						break;
					case "3":
						cardName = "K";
						break;
				}

				break;
		}
		switch (data.Substring(1, 1))
		{
			case "0":
				suitName = "H";
				break;
			case "1":
				suitName = "S";
				break;
			case "2":
				suitName = "D";
				break;
			case "3":
				suitName = "C";
				break;
		}
		return cardName + suitName;
	}
	
	/// <summary>
	/// The order is the reverse of JJResultProcessTxt: the first digit is the suit and the rest the
	/// rank, with 0 to 12 giving A, 2 to 10, J, Q, K. A two-character code has a one-digit rank and
	/// a three-character code a two-digit rank, so "05" gives "6H" and "312" gives "KC". Longer
	/// codes still read only the second character, and an unknown part leaves its letter empty.
	/// </summary>
	string ResultProcess52CTxt(string data)
	{
		string cardName = string.Empty;
		string suitName = string.Empty;
		string s1 = data.Substring(0,1);
		string s2 = data.Substring(1,1);
		if (data.Length == 3)
		{
			s2 = data.Substring(1, 2);
		}
		switch (s1)
		{
			case "0":
				suitName = "H";
				break;
			case "1":
				suitName = "S";
				break;
			case "2":
				suitName = "D";
				break;
			case "3":
				suitName = "C";
				break;
		}

		switch (s2)
		{
			case "0":
				cardName = "A";
				break;
			case "1":
				cardName = "2";
				break;
			case "2":
				cardName = "3";
				break;
			case "3":
				cardName = "4";
				break;
			case "4":
				cardName = "5";
				break;
			case "5":
				cardName = "6";
				break;
			case "6":
				cardName = "7";
				break;
			case "7":
				cardName = "8";
				break;
			case "8":
				cardName = "9";
				break;
			case "9":
				cardName = "10";
				break;
			case "10":
				cardName = "J";
				break;
			case "11":
				cardName = "Q";
				break;
			case "12":
				cardName = "K";
				break;
		}
		return cardName + suitName;
	}
	
	/// <summary>
	/// Builds the same rank-plus-suit name as ResultProcess52CTxt and returns the sprite in
	/// resultImages with exactly that name. If several share it, the last one wins; if none does,
	/// it returns null.
	/// </summary>
	Sprite ResultProcess52C(string data)
	{
		string cardName = string.Empty;
		string suitName = string.Empty;
		string s1 = data.Substring(0,1);
		string s2 = data.Substring(1,1);
		if (data.Length == 3)
		{
			s2 = data.Substring(1, 2);
		}
		switch (s1)
		{
			case "0":
				suitName = "H";
				break;
			case "1":
				suitName = "S";
				break;
			case "2":
				suitName = "D";
				break;
			case "3":
				suitName = "C";
				break;
		}

		switch (s2)
		{
			case "0":
				cardName = "A";
				break;
			case "1":
				cardName = "2";
				break;
			case "2":
				cardName = "3";
				break;
			case "3":
				cardName = "4";
				break;
			case "4":
				cardName = "5";
				break;
			case "5":
				cardName = "6";
				break;
			case "6":
				cardName = "7";
				break;
			case "7":
				cardName = "8";
				break;
			case "8":
				cardName = "9";
				break;
			case "9":
				cardName = "10";
				break;
			case "10":
				cardName = "J";
				break;
			case "11":
				cardName = "Q";
				break;
			case "12":
				cardName = "K";
				break;
		}

		Sprite resultSprite = null;
		foreach (Sprite resImg in resultImages)
		{
			if (resImg.name == cardName + suitName)
			{
				resultSprite = resImg;
			}
		}
		return resultSprite;
	}
	
	/// <summary>
	/// When the panel is destroyed, it removes pay-slip slots for TC1 and history rows for every
	/// game type.
	/// </summary>
	void OnDestroy()
	{
		switch (UIManager.Instance.gameType)
		{
			case UIManager.GameType.TC1:
				ClearPayslip(singlePaySlipCont);
				ClearPayslip(doublePaySlipCont);
				ClearPayslip(triplePaySlipCont);
				break;
		}

		ClearGameHistory(gameHistoryCont);
	}
}
