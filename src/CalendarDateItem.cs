/*
 * Forwards a cell click to the controller set during grid building, passing the cell's Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarDateItem : MonoBehaviour
{

    public CalendarController _calendarInstance;

    public void OnDateItemClick()
    {
        _calendarInstance.OnDateItemClick(gameObject.GetComponentInChildren<Text>().text);
    }
}
