/*
 * Holds serializable records of play history. GameHistory describes one ticket: stake, winnings,
 * identifiers, times, three lists of seat bets and a list of group bets. ResultHistory records one
 * draw's date, result and lucky value. Bets and GroupBets are the per-seat entries, and
 * [System.Serializable] lets Unity serialize their public fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameHistory
{
    public int playedChips;
    public int winChips;
    public string gameId;
    public int tickID;
    public string luckyNo;
    public string tickTime;
    public string drawT;
    /// <summary>
    /// Both constructors replace these empty lists with their arguments, so a null argument leaves
    /// the field null rather than empty.
    /// </summary>
    public List<Bets> BetS = new List<Bets>();
    public List<Bets> BetD = new List<Bets>();
    public List<Bets> BetT = new List<Bets>();
    public List<GroupBets> groupBets = new List<GroupBets>();
    public int bonusSpinVal;
    public string gameName;
    public string deviceType;
    public double stockzPoint;
    public bool cancelled;
    public bool claimed;
    /// <summary>
    /// This constructor leaves gameName, deviceType, stockzPoint, cancelled and claimed at their
    /// defaults: null, 0 and false.
    /// </summary>
    public GameHistory(int played, int winChips, string gameID, int bonus, string lucky, List<Bets> betS, List<Bets> betD, List<Bets> betT, List<GroupBets> groupB, int tID, string tTime, string dTime)
    {
        this.playedChips = played;
        this.winChips = winChips;
        this.gameId = gameID;
        this.bonusSpinVal = bonus;
        this.luckyNo = lucky;
        this.BetS = betS;
        this.BetD = betD;
        this.BetT = betT;
        this.groupBets = groupB;
        this.tickID = tID;
        this.tickTime = tTime;
        this.drawT = dTime;
    }

    /// <summary>
    /// Sets every field. Its parameter order differs from the other constructor: the ticket id
    /// precedes the bet lists, and the bonus value arrives as powerS.
    /// </summary>
    public GameHistory(string game, string device, string gId, int playerChip, int winChips, bool claim, int ticketID, List<Bets> betS, List<Bets> betD, List<Bets> betT,
           string LNum, int powerS, string drawTime, string tickTime, bool cancelledd, double stockez, List<GroupBets> gB)
    {
        this.groupBets = gB;
        this.stockzPoint = stockez;
        this.gameName = game;
        this.deviceType = device;
        this.cancelled = cancelledd;
        this.tickTime = tickTime;
        this.gameId = gId;
        this.playedChips = playerChip;
        this.winChips = winChips;
        this.claimed = claim;
        this.tickID = ticketID;
        this.BetS = betS;
        this.BetD = betD;
        this.BetT = betT;
        this.luckyNo = LNum;
        this.bonusSpinVal = powerS;
        this.drawT = drawTime;
    }
}

[System.Serializable]
public class ResultHistory
{
    public string date;
    public string result;
    public string lucky;
    public ResultHistory(string datee, string resultt, string luck)
    {
        this.date = datee;
        this.result = resultt;
        this.lucky = luck;
    }
}

[System.Serializable]
public class Bets
{
    public string seatNo;
    public int chips;
    public double prize;

    public Bets(string seatN, int chips, double pri)
    {
        this.seatNo = seatN;
        this.chips = chips;
        this.prize = pri;

    }
}
[System.Serializable]
public class GroupBets
{
    /// <summary>
    /// Ties a seat bet to the group it was placed through; the other fields match Bets.
    /// </summary>
    public string groupID;
    public string seatNo;
    public int chips;
    public double prize;


    public GroupBets(string grpID, string seatN, int chips, double pri)
    {
        this.groupID = grpID;
        this.seatNo = seatN;
        this.chips = chips;
        this.prize = pri;
    }
}
