/*
 * Switches between ten triple-number bet panels and styles their ten tab headers. Switching hides
 * every panel, shows the chosen one and marks its tab selected. Other tabs are marked as bet when
 * any seat in their hundred-block holds a positive bet in seatBetDict. The index is stored in
 * GameController.tripleBetTabIndex, which Reset reads back. Both arrays need at least ten entries,
 * and each header needs Image, RectTransform and Tab components.
 */
using Aptitude;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class tripleNumberPanelSwitch : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    public GameObject[] tripleNumberPan;
    public Button[] tripleBetTabHeader;

    public Sprite enableSprite;
    public Sprite disableSprite;
    public Sprite betSprite;
    public Sprite highlightedSprite;

    /// <summary>
    /// Same as panSwitcher without the click sound; an index outside 0 to 9 hides all panels and
    /// selects no tab, but is still stored.
    /// </summary>
    public void Switch(int panNo)
    {
        bool isBetHistoryExists = false;
        for (int loop = 0; loop < 10; loop++)
        {
            tripleNumberPan[loop].SetActive(false);
            if (loop == panNo)
            {
                ChangeTabSprite(loop, TabState.SELECTED);
                tripleNumberPan[panNo].SetActive(true);
            }
            else
            {
                if (IsBetExists(loop))
                {
                    ChangeTabSprite(loop, TabState.BET);
                }
                else
                {
                    ChangeTabSprite(loop, TabState.UNSELECTED);
                }
            }
        }
        GameController gc = GameController.Instance;

        gc.tripleBetTabIndex = panNo;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("click");
    }

    /// <summary>
    /// Button handler form of Switch that first plays the click sound.
    /// </summary>
    public void panSwitcher(int panNo)
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON_TC);
        bool isBetHistoryExists = false;
        for (int loop = 0; loop < 10; loop++)
        {
            tripleNumberPan[loop].SetActive(false);
            if (loop == panNo)
            {
                ChangeTabSprite(loop, TabState.SELECTED);
                tripleNumberPan[panNo].SetActive(true);
            }
            else
            {
                if (IsBetExists(loop))
                {
                    ChangeTabSprite(loop, TabState.BET);
                }
                else
                {
                    ChangeTabSprite(loop, TabState.UNSELECTED);
                }
            }
        }

        GameController gc = GameController.Instance;

        gc.tripleBetTabIndex = panNo;
    }

    /// <summary>
    /// Returns the panel at index 0 to 9 and null for anything else; GroupBtnScript calls it with
    /// the first digit of a three-digit seat.
    /// </summary>
    public GameObject GetTabById(int panelIndex)
    {
        for (int loop = 0; loop < 10; loop++)
        {
            if (loop == panelIndex)
            {
                return tripleNumberPan[loop];
            }
        }

        return null;
    }

    /// <summary>
    /// Checks the hundred seats of the tab, so panel 2 checks 200 to 299 and panel 0 checks 000 to
    /// 099. It stops at the first bet above 0, and zero bets or missing seats do not count.
    /// </summary>
    public bool IsBetExists(int panelIndex)
    {
        int rangeStart = (panelIndex * 100);
        int rangeEnd = rangeStart + 100;

        bool exists = false;
        GameController gc = GameController.Instance;
        for (int loop = rangeStart; loop < rangeEnd; loop++)
        {
            string seatNo = (loop).ToString("D3");

            if (gc.seatBetDict.ContainsKey(seatNo))
            {
                int seatBet = gc.seatBetDict[seatNo];

                if (seatBet > 0)
                {
                    exists = true;
                    break;
                }
            }
        }

        return exists;
    }

    /// <summary>
    /// Sets the sprite, the Tab flags and the header height: SELECTED and BET sit at local y 1,
    /// UNSELECTED at y 2, and HIGHLIGHTED falls through and changes nothing.
    /// </summary>
    public void ChangeTabSprite(int tabIndex, TabState tabState)
    {
        RectTransform rT = tripleBetTabHeader[tabIndex].GetComponent<RectTransform>();
        Image btnIm = tripleBetTabHeader[tabIndex].GetComponent<Image>();
        Tab tab = tripleBetTabHeader[tabIndex].GetComponent<Tab>();

        switch (tabState)
        {
            case TabState.BET:
                btnIm.sprite = betSprite;
                rT.localPosition = new Vector2(rT.localPosition.x, 1);

                tab.isSelected = false;
                tab.isBet = true;
                break;

            case TabState.SELECTED:
                btnIm.sprite = enableSprite;

                tab.isSelected = true;
                tab.isBet = false;

                rT.localPosition = new Vector2(rT.localPosition.x, 1);
                break;

            case TabState.UNSELECTED:
                btnIm.sprite = disableSprite;
                rT.localPosition = new Vector2(rT.localPosition.x, 2);

                tab.isSelected = false;
                tab.isBet = false;
                break;
        }
    }

    /// <summary>
    /// Restyles tabs from the stored tripleBetTabIndex using only selected and unselected, so bet
    /// markers stay cleared until the next switch.
    /// </summary>
    public void Reset()
    {
        for (int loop = 0; loop < 10; loop++)
        {
            if (GameController.Instance.tripleBetTabIndex == loop)
            {
                ChangeTabSprite(loop, TabState.SELECTED);
            }
            else
            {
                ChangeTabSprite(loop, TabState.UNSELECTED);
            }
        }
    }

    /// <summary>
    /// Writes tab 0 as SELECTED and the rest as UNSELECTED into each Tab's tabState only; sprites,
    /// positions and tripleBetTabIndex are not touched.
    /// </summary>
    public void ResetTabs()
    {
        for (int loop = 0; loop < 10; loop++)
        {
            TabState prevState = tripleBetTabHeader[loop].GetComponent<Tab>().tabState;

            if (loop == 0)
            {
                tripleBetTabHeader[loop].GetComponent<Tab>().tabState = TabState.SELECTED;
            }
            else
            {
                tripleBetTabHeader[loop].GetComponent<Tab>().tabState = TabState.UNSELECTED;
            }
        }
    }

    /// <summary>
    /// HIGHLIGHTED has no case in ChangeTabSprite.
    /// </summary>
    public enum TabState
    {
        HIGHLIGHTED = 0, SELECTED = 1, UNSELECTED = 2, BET = 3

    }
}
