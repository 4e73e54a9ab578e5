/*
 * Fetches a player's totals for a date range over HTTP and writes them into the report panel's
 * text fields. OnReportPressed asks for today only and OnViewReultPresed uses the two calendars'
 * dates. Both hand the request to loadData, which parses the JSON reply, passes the totals to
 * PopulateGameHistory and re-enables the view button. GameSummaryC is a serializable record of one
 * ticket, and Sort orders bets by numeric seat.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Aptitude;
using SFSLitJson;

/// <summary>
/// The constructor sets every field, and the three bet lists become the caller's own list objects
/// in place of the empty ones created here.
/// </summary>
[Serializable]
public class GameSummaryC {
	public string gameName;
	public string deviceType;
	public int playedChips;
	public int winChips;
	public bool claimed;
	public int ticketId;
	public string gameId;
	public string luckyNo;
	public int bonusSpinVal;
	public string DrawTime;
	public string ticketTime;
	public bool cancelled;
	public List<Bets> BetS = new List<Bets>();
	public List<Bets> BetD = new List<Bets>();
	public List<Bets> BetT = new List<Bets>();
	public double stockzPoint;

	public GameSummaryC(string game, string device, string gId, int playerChip, int winChips, bool claim, int ticketID, List<Bets> betS,
		List<Bets> betD, List<Bets> betT, string LNum, int powerS, string drawTime, string tickTime, bool cancelledd,double stockez) {
		this.stockzPoint = stockez;
		this.gameName = game;
		this.deviceType = device;
		this.cancelled = cancelledd;
		this.ticketTime = tickTime;
		this.gameId = gId;
		this.playedChips = playerChip;
		this.winChips = winChips;
		this.claimed = claim;
		this.ticketId = ticketID;
		this.BetS = betS;
		this.BetD = betD;
		this.BetT = betT;
		this.luckyNo = LNum;
		this.bonusSpinVal = powerS;
		this.DrawTime = drawTime;
	}
}

public class Report : MonoBehaviour {
	[Header("Calenders")]
	public CalendarController gameHistory0;
	public CalendarController gameHistory1;

	[Space]
	public Button reportViewBtn;
	private string data;

	public GameObject reportObject;

	//Data to Display
	private double playTotal;
	private double wonTotal;
	private double endPTotal;
	private double totalClaim;
	private double totalUnclaim;

	public Text date;
	public Text userName;
	public Text bet;
	public Text win;
	public Text endPoint;
	public Text commi;
	public Text claim;
	public Text unclaim;
	public Text ntp;
	public Text ntpPer;
	public Text fromDate;
	public Text toDate;
	public string dateF;
	public string dateT;
	private double commiTotal;
	private double totalNtp;
	private double totalNtpPer;

	private string reportData;

	public List<GameSummaryC> gameSummary = new List<GameSummaryC>();
	
	public void CLicked(bool selected) {
		if (selected)
			reportObject.GetComponent<Image>().color = new Color32(154, 216, 255, 255);
		else
			reportObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
	}

	/// <summary>
	/// Both calendars are reset and gameSummary cleared first; the view button stays disabled until
	/// loadData finishes.
	/// </summary>
	public void OnReportPressed() {
		gameHistory0.Reset();
		gameHistory1.Reset();
		reportViewBtn.interactable = false;
		gameObject.SetActive(true);
		gameSummary.Clear();

		UIManager.Instance.infoPanel.GetComponent<InfoPanel>().reportBtn.interactable = false;


		string url = "http://game-server.example/api/";
		System.DateTime epochStart = new System.DateTime(1970, 1, 1);
		// Both ends of the range are today's local midnight as milliseconds since the Unix epoch,
		// so from and to are the same value.
		System.DateTime cur_time = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
		TimeSpan t1 = cur_time - epochStart;
		// "####" prints the rounded value with no separators or decimals.
		string from = t1.TotalMilliseconds.ToString("####");
		string to = t1.TotalMilliseconds.ToString("####");
		string full = url + ("playerGames.php?username=" + GameController.Instance.userName + "&fromDate=" + from + "&toDate=" + to);

		WWW www = new WWW(full);
		StartCoroutine(loadData(www));
	}

	/// <summary>
	/// loadData only calls this after isDone, so it gets the reply text there; "not loaded" would
	/// fail to parse and reach the catch.
	/// </summary>
	string jsonDataParse(WWW url) {
		if (url.isDone)
			return url.text;
		else
			return "not loaded";
	}
	
	IEnumerator loadData(WWW url) {
		while (!url.isDone)
			yield return null;

		data = jsonDataParse(url);
		Debug.Log(url.url);

		// A failed request or a body without the totals shows no new totals, and both report
		// buttons are enabled again.
		try {
			var data1 = JsonMapper.ToObject(data);

			string gameID = string.Empty;

			// Each field is read as an int and widened to double; a missing key or non-integer
			// value throws and lands in the catch below.
			double pCs = (int)data1["playedChips"];
			double wCs = (int)data1["winChips"];
			double claimedC = (int)data1["claimedChips"];
			double unclaimedC = (int)data1["unClaimedChips"];
			double comm = (int)data1["stokezPoints"];
			double ntpC = (int)data1["ntp"];
			 
			PopulateGameHistory(pCs, wCs, claimedC, unclaimedC, comm, ntpC);
		} catch (Exception e) {
			Debug.Log("Report not loaded: " + e.Message);
			UIManager.Instance.infoPanel.GetComponent<InfoPanel>().reportBtn.interactable = true;
		}

		reportViewBtn.interactable = true;
	}

	/// <summary>
	/// Maps 0 to 3 to fixed room codes; any other index gives an empty string.
	/// </summary>
	string GameRoomName(int index) {
		string roomName = string.Empty;
		switch (index) {
			case 0:
				roomName = "TC1";
				break;
			case 1:
				roomName = "DC1";
				break;
			case 2:
				roomName = "STW1";
				break;
			case 3:
				roomName = "JJ1";
				break;
		}
		return roomName;
	}



	/// <summary>
	/// Yields once and ends.
	/// </summary>
	IEnumerator loadDataGH() {
		yield return null;
	}

	void PopulateGameHistory(double playC, double winC, double claimedC, double unclaimedC, double commC, double ntpC) {
		playTotal = playC;
		wonTotal = winC;
		endPTotal = 0;
		commiTotal = commC;
		totalClaim = claimedC;
		totalUnclaim = unclaimedC;
		totalNtp = ntpC;
		totalNtpPer = 0;

		//For ReportOnly
		endPTotal = playTotal - totalClaim;
		totalNtpPer = playTotal != 0 ? (totalNtp * 100) / playTotal : 0;

		userName.text = GameController.Instance.userName;
		fromDate.text = gameHistory0.dateM;
		toDate.text = gameHistory1.dateM;
		// "F" is fixed-point with the current culture's default number of decimals.
		bet.text = playTotal.ToString("F");
		win.text = wonTotal.ToString("F");
		endPoint.text = endPTotal.ToString("F");
		commi.text = commiTotal.ToString("F");
		claim.text = totalClaim.ToString("F");
		unclaim.text = totalUnclaim.ToString("F");
		ntp.text = totalNtp.ToString("F");
		ntpPer.text = totalNtpPer.ToString("F");

		reportObject.SetActive(true);
		UIManager.Instance.infoPanel.GetComponent<InfoPanel>().reportBtn.interactable = true;
	}

	/// <summary>
	/// Sends the calendars' date strings as they are, after hiding the first child of each
	/// calendar.
	/// </summary>
	public void OnViewReultPresed() {
		reportViewBtn.interactable = false;
		string url = "http://game-server.example/api/";
		gameHistory0.transform.GetChild(0).gameObject.SetActive(false);
		gameHistory1.transform.GetChild(0).gameObject.SetActive(false);
		string from = gameHistory0.date;
		string to = gameHistory1.date;
		string full = string.Empty;
	
		full = url + ("playerGames.php?username=" + GameController.Instance.userName + "&fromDate=" + from + "&toDate=" + to);
		WWW www = new WWW(full);
		StartCoroutine(loadData(www));
	}

	/// <summary>
	/// Only builds the text into reportData, from the last loaded totals and both calendars'
	/// display dates.
	/// </summary>
	public void PrintReport() {
		dateF = gameHistory0.dateM;
		dateT = gameHistory1.dateM;


		reportData = "      RETAILER SALE REPORT" + "\n" + "Retailer Name : " + GameController.Instance.userName + "\n" +
			"From Date : " + dateF + "\n" + "To Date : " + dateT + "\n" + "Sale Point : " + playTotal + "\n" + "Win Point : " + wonTotal + "\n" +
			"Claim Point : " + totalClaim + "\n" + "Commi Point : " + commiTotal + "\n" + "NTP Point : " + totalNtp + "\n";
	}

	/// <summary>
	/// Bubble sort, in place, of the same list it returns, by seat number parsed as an int; "2"
	/// comes before "10", and seats that do not parse count as 0 and sort first.
	/// </summary>
	public List<Bets> Sort(List<Bets> a) {
		Bets temp;
		int i, j;
		int n = a.Count;
		//Sort according to the Seat Numbe
		for (i = 1; i <= n; i++) {
			for (j = 0; j < (n - i); j++) {
				if (ParseStrin(a[j].seatNo) > ParseStrin(a[j + 1].seatNo))
				{
					temp = a[j];
					a[j] = a[j + 1];
					a[j + 1] = temp;
				}
			}
		}
		return a;
	}

	/// <summary>
	/// TryParse leaves 0 on failure, so null or non-numeric seats read as 0.
	/// </summary>
	int ParseStrin(string data) {
		int value;
		int.TryParse(data, out value);
		return value;
	}

}
