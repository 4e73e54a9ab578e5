/*
 * Tracks the bets placed on one seat button and undoes them one at a time on right click. A left
 * click plays a sound and asks GameController to place a bet under the object's name. If
 * betHistory grows during that call, a direct-bet marker "S" is pushed onto parentName.
 * valueUpdates takes the seat's running total, stores its difference from lastBet as a history
 * entry and redraws the labels. A right click pops parentName, adjusts any named GroupButtonJJ,
 * then sends the newest increment as a clear request.
 */
using Aptitude;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using static UnityEngine.EventSystems.PointerEventData;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Number button used to play game
/// </summary>
public class ButtonJJ : MonoBehaviour, IPointerClickHandler
{

	/// <summary>
	/// Each node is the amount one bet added, oldest first, so their sum is the seat's full stake.
	/// </summary>
	public LinkedList<int> betHistory { get; set; }
	[HideInInspector]
	public string seat;
	[HideInInspector]
	public int chipValue { get; set; }
	/// <summary>
	/// The total last passed to valueUpdates; for example, totals of 10 then 30 store increments of
	/// 10 then 20.
	/// </summary>
	private int lastBet;
	private GameController gameController;
	/// <summary>
	/// Count of parentName entries still open to undo; it is decremented before indexing, so it
	/// always points one past the newest entry.
	/// </summary>
	public int groupBetCount;
	public bool lastbetGroup;
	public GameObject valueChipG { get; set; }
	/// <summary>
	/// One entry per bet: "S" for a direct bet, or the name of a GameObject carrying a
	/// GroupButtonJJ, found by GameObject.Find on undo.
	/// </summary>
	public List<string> parentName = new List<string>();

	/// <summary>
	/// Initializer
	/// </summary>
	void Start()
	{
		gameController = GameController.Instance;
		// Registration is undone in OnDestroy.
		GameManager.clearbtnJJ.Add(this);
		// The object name becomes the seat key used for bet requests and for seatBetDict.
		seat = name;
		betHistory = new LinkedList<int>();
		GetComponent<Button>().onClick.AddListener(numberSelection);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Only right clicks undo here; left clicks reach numberSelection through the Button's
		// onClick.
		if (eventData.button == InputButton.Right)
		{
			int chip = 0;
			// With an empty history nothing is sent, but the undo sound still plays.
			if (betHistory.Count > 0)
			{
				if (parentName.Count > 0 && groupBetCount > 0)
				{
					groupBetCount--;
					if(parentName[groupBetCount]!="S")
                    {

						GroupButtonJJ groupBtn = GameObject.Find(parentName[groupBetCount]).GetComponent<GroupButtonJJ>();
						// A row group indexes childBetValue by the first character of this
						// button's name, other groups by the second; a name like "37" gives 3 or
						// 7. int.Parse throws if that character is not a digit.
						if (groupBtn.row)
						{
						
							if (groupBtn.childBetValue[int.Parse(this.name.Substring(0, 1))] > 0)
							{
								groupBtn.childBetValue[int.Parse(this.name.Substring(0, 1))]--;
								if(groupBtn.chipValueHistory.Count>0)
                                {
									groupBtn.chipValueHistory.RemoveAt(groupBtn.chipValueHistory.Count-1);
                                }
							}
							groupBtn.UpdateTotalAmount();
						}
						else
						{
							if (groupBtn.childBetValue[int.Parse(this.name.Substring(1, 1))] > 0)
							{
								groupBtn.childBetValue[int.Parse(this.name.Substring(1, 1))]--;
								if (groupBtn.chipValueHistory.Count > 0)
								{
									groupBtn.chipValueHistory.RemoveAt(groupBtn.chipValueHistory.Count - 1);
								}

							}
							groupBtn.UpdateTotalAmount();
						}
						UIManager.Instance.UpdateTotalBalanceGroupJJ();
					}
					// The entry is taken out with its bet, so the next undo reads the one before.
					parentName.RemoveAt(groupBetCount);


				}
				// This is the newest increment, not the seat total.
				chip = betHistory.LastOrDefault();
				gameController.SendClearSingleBetRequest(chip, seat, false);
			}
			AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_JJ);

		}
	}

	/// <summary>
	/// Number button callback
	/// </summary>
	public void numberSelection()
	{
		AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
		UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
		// The count comparison detects a bet only if history has grown by the time SendBetRequest
		// returns.
		int betCount = betHistory.Count;
		GameController.Instance.SendBetRequest(gameObject.name, OnError);
		// The group bookkeeping is pushed only when the bet was placed, as its history shows.
		if (betHistory.Count > betCount)
		{
			groupBetCount++;
			parentName.Add("S");
		}
	}

	/// <summary>
	/// Callback to handle error
	/// </summary>
	public void OnError(System.Exception e)
	{
		// Messages appear only while a game exists, and only for these two exception types.
		if (UIManager.Instance.game != null)
		{
			if (e is NotEnoughCoinsException)
			{
				UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
			}
			else if (e is MaxLimitReachedException)
			{
				UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
			}
		}
	}

	/// <summary>
	/// clear button 
	/// </summary>
	public void clear()
	{
		// Child 3 holds the bet label and child 1 the background sprite. When no seat or group
		// bets remain, clear and double are disabled, and repeat is enabled only if a previous bet
		// exists.
		chipValue = 0;
		groupBetCount = 0;
		this.parentName.Clear();
		lastbetGroup = false;
		transform.GetChild(3).GetComponent<Image>().enabled = false;
		transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
		transform.GetChild(1).GetComponent<Image>().sprite = UIManager.Instance.normalSprite;
		transform.GetChild(1).GetComponent<SpriteChangeJJ>().currentSprite = UIManager.Instance.normalSprite;
		betHistory.Clear();
		lastBet = 0;
		
		UIManager.Instance.UpdateTotalBalanceGroupJJ();
		if (gameController.seatBetDict.Count <= 0 && gameController.groupBetDict.Count<=0)
		{
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
			if (gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count>0)
			{
				UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
			}
			else
			{
				UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
			}
		}
	}

	/// <summary>
	/// Undo button
	/// </summary>
	public void Undo()
    {
		int chip = 0;

		// Summing every increment gives the full stake; for example, history 10, 20 yields 30,
		// which is then taken off inPlay.
		foreach (int eachBet in betHistory)
		{
			chip += eachBet;
		}

		lastBet -= chip;
		valueUpdates(chip, true);
		clear();
		gameController.inPlay -= chip;
		UIManager.Instance.UpdateInPlayChips(gameController.inPlay.ToString());
		
	}

	/// <summary>
	/// Callback to handle response from server to undo button
	/// </summary>
	/// <param name="chip">Chip value to undo</param>
	public void OnUndo(int chip)
	{
		// Precondition: history must be non-empty, since RemoveLast throws on an empty list.
		// Subtracting the removed increment keeps lastBet equal to the sum of the remaining
		// entries.
		int lastValue = betHistory.LastOrDefault();
		betHistory.RemoveLast();
		lastBet -= lastValue;
		valueUpdates(chip, true);
		if (betHistory.Count <= 0)
		{
			// The seat leaves seatBetDict before clear runs, so clear's emptiness check can see it
			// gone.
			gameController.seatBetDict.Remove(this.seat);
			clear();
		}
		
	}

	/// <summary>
	/// Update chip value on bet chip sprite
	/// </summary>
	public void valueUpdates(int chip, bool undo = false)
	{
		// chip is the seat total. A value of zero or less resets the button through clear, and
		// undo calls leave the history untouched.
		chipValue = chip;
		
		if (chip > 0)
		{
			valueChipG.transform.GetChild(0).GetComponent<Text>().text = chip.ToString();
			valueChipG.GetComponent<Image>().enabled = true;
			transform.GetChild(3).GetComponent<Image>().enabled = true;
			transform.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
			betButtonChipUpdate();
			
			transform.GetChild(1).GetComponent<Image>().sprite = UIManager.Instance.betSprite;
			transform.GetChild(1).GetComponent<SpriteChangeJJ>().currentSprite = UIManager.Instance.betSprite;
			if (!undo)
			{
				// For example, with lastBet at 10 and chip at 25, this stores 15 and lastBet
				// becomes 25.
				int currentBet = chip - lastBet;
				betHistory.AddLast(currentBet);
				lastBet = chip;
			}
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
		}
		else
		{
			clear();
		}
		UIManager.Instance.UpdateTotalBalanceGroupJJ();
	}

	public void clearPlay(bool enable)
    {
		// The label is emptied only when it reads "Play" and enable is true.
		if(gameObject.transform.GetChild(3).GetChild(0).GetComponent<Text>().text == "Play" && enable)
        {
			transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
        }
    }

	private void betButtonChipUpdate()
	{
		int chips = chipValue;
		// Every chip at or below the total overwrites the sprite, so the last qualifying entry
		// wins. For values 1, 5, 10 and a total of 7, the 5 sprite is used. If none qualifies, the
		// sprite stays as it was.
		for (int i = 0; i < UIManager.Instance.selectedChip.Length; i++)
		{
			if (chips >= UIManager.Instance.selectedChip[i].GetComponent<HoverButton>().chips)
			{
				valueChipG.GetComponent<Image>().sprite = UIManager.Instance.selectedChip[i].GetComponent<Image>().sprite;
			}
		}
	}

	private void OnDestroy()
	{
		// betHistory is still null if Start never ran.
		if (betHistory != null)
		{
			betHistory.Clear();
		}
		GameManager.clearbtnJJ.Remove(this);
	}
}
