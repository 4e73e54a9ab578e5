using Aptitude;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static UnityEngine.EventSystems.PointerEventData;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Card seat of the 52 Cards game, named by its seat id (suit then value, e.g. "312"). Left click
/// bets the current chip, right click takes back the last one. Child 1 is the card image (with
/// SpriteChangeJJ); child 3 is the stake image, whose child 0 is the stake text.
/// </summary>
public class Button52C : MonoBehaviour, IPointerClickHandler
{

	/// <summary>
	/// Chip increments in the order placed; the last node is what a right click takes back.
	/// </summary>
	public LinkedList<int> betHistory { get; set; }
	[HideInInspector]
	public string seat;
	private int lastBet;
	private GameController gameController;

	void Start()
	{
		gameController = GameController.Instance;
		GameManager.clearbtn52c.Add(this);
		seat = name;
		betHistory = new LinkedList<int>();
		GetComponent<Button>().onClick.AddListener(numberSelection);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == InputButton.Right)
		{
			// The request carries the latest increment; betHistory only shrinks in OnUndo.
			if (betHistory.Count > 0)
			{
				gameController.SendClearSingleBetRequest(betHistory.LastOrDefault(), seat, false);
			}
			AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO_JJ);
		}
	}

	/// <summary>
	/// Seat button callback
	/// </summary>
	public void numberSelection()
	{
		AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_JJ);
		UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
		GameController.Instance.SendBetRequest(gameObject.name, OnError);
	}

	/// <summary>
	/// Callback to handle error
	/// </summary>
	public void OnError(System.Exception e)
	{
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
	/// Shows the seat without a stake
	/// </summary>
	public void Clear()
	{
		transform.GetChild(3).GetComponent<Image>().enabled = false;
		transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
		transform.GetChild(1).GetComponent<Image>().sprite = UIManager.Instance.normalSprite;
		transform.GetChild(1).GetComponent<SpriteChangeJJ>().currentSprite = UIManager.Instance.normalSprite;
		betHistory.Clear();
		lastBet = 0;

		// With no bets left, Clear and Double are turned off and Repeat is on only if a previous
		// round exists.
		if (gameController.seatBetDict.Count <= 0)
		{
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, gameController.previousBet.Count > 0 || gameController.previousGroupBet.Count > 0);
		}
	}

	/// <summary>
	/// Undo acknowledged: chip is the stake that remains
	/// </summary>
	public void OnUndo(int chip)
	{
		// RemoveLast throws on an empty list, so this expects at least one recorded bet.
		lastBet -= betHistory.Last.Value;
		betHistory.RemoveLast();
		ValueUpdates(chip, true);
		if (betHistory.Count <= 0)
		{
			gameController.seatBetDict.Remove(this.seat);
			Clear();
		}
	}

	/// <summary>
	/// Shows the seat's stake; chip is the new total
	/// </summary>
	public void ValueUpdates(int chip, bool undo)
	{
		if (chip > 0)
		{
			transform.GetChild(3).GetComponent<Image>().enabled = true;
			transform.GetChild(3).GetChild(0).GetComponent<Text>().text = chip.ToString();
			transform.GetChild(1).GetComponent<Image>().sprite = UIManager.Instance.betSprite;
			transform.GetChild(1).GetComponent<SpriteChangeJJ>().currentSprite = UIManager.Instance.betSprite;
			if (!undo)
			{
				// The increment is the new total minus the previous one: 30 to 50 records 20.
				betHistory.AddLast(chip - lastBet);
				lastBet = chip;
			}
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
			UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
		}
		else
		{
			// A zero or negative total resets the seat.
			Clear();
		}
	}

	private void OnDestroy()
	{
		GameManager.clearbtn52c.Remove(this);
	}
}
