using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

/// <summary>
/// Lobby tile that grows to 1.1 under the pointer and returns to 1 when it leaves.
/// </summary>
public class ImageHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// onClick, gameName, index, the sprites and text are set from outside; the click handler here
    /// does not invoke onClick.
    /// </summary>
    public Action<string, int> onClick;
    public string gameName;
    public int index;
    public Sprite highlightSprite, normalSprite;
    public Text text;

    void Awake()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Scale is reset on every enable, because a tile disabled while hovered gets no exit event and
    /// would stay enlarged.
    /// </summary>
    public void OnEnable()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        if(text)
            text.gameObject.SetActive(false);
    }

    /// <summary>
    /// When our mouse pointer enters this chip, trigger animations
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        this.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
    }

    /// <summary>
    /// Debug game name for code readability
    /// </summary>
    /// <returns>The name c.</returns>
    string gameNameC()
    {
        // Maps short game codes to readable titles only; an unknown code returns an empty string.
        if(gameName == "TC1")
        {
            return "TRIPLE CHANCE TIMER";
        }
        else if(gameName == "DC1")
        {
            return "DOUBLE CHANCE TIMER";
        }
        else if(gameName == "RT1")
        {
            return "ROULETTE TIMER";
        }
        else if(gameName == "STW1")
        {
            return "SPIN 2 WIN TIMER";
        }
        else if(gameName == "JJ1")
        {
            return "JEETO JOKER TIMER";
        }
        else if(gameName == "SC1")
        {
            return "16 CARDS TIMER";
        }
        else if(gameName == "FC1")
        {
            return "52 CARDS TIMER";
        }

        return string.Empty;
    }

    /// <summary>
    /// When our mouse pointer exits this chip, reset animation
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerExit(PointerEventData eventData)
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// When our mouse points on this chip or tap the chip
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerClick(PointerEventData eventData)
    {
    }

}
