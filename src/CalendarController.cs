/*
 * Drives a date picker: Start clones one template cell into a 42-cell month grid. The year and
 * month buttons step the displayed month in _dateTime, and each step rebuilds the grid.
 * ShowCalendar opens the panel and records the Text to fill. A cell click then builds the date
 * from the header labels plus the cell label. It writes d/m/yyyy to that target and to dateM, and
 * milliseconds since the Unix epoch to date. Because the click reads the headers back,
 * CreateCalendar must keep them in step with _dateTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CalendarController : MonoBehaviour
{

    public GameObject _calendarPanel;
    public List<GameObject> _dateItems = new List<GameObject>();

    // User Interface Text indicating year and month
    public Text _yearNumText;
    public Text _monthNumText;
    public Text _currentDate;

    public GameObject _item;

    // The total number of date item is set to 42.
    const int _totalDateNum = 42;

    DateTime _dateTime;

    /// <summary>
    /// This holds whichever instance ran Start last.
    /// </summary>
    public static CalendarController _calendarInstance;

    Text _target;
    public string date;
    public string dateM;

    // Use this for initialization
    void Start()
    {
        _calendarInstance = this;

        Vector3 itemPos = _item.transform.localPosition;

        // Generate whole calendar's UI.First, Generate Date Item.
        _dateItems.Clear();
        _dateItems.Add(_item);

        // Whole milliseconds from the epoch to midnight of today's local date; "####" prints the
        // value without decimals, so one day after the epoch gives 86400000.
        DateTime date1 = new DateTime(1970, 1, 1);
        DateTime date2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        var x = (date2 - date1);
        date = x.TotalMilliseconds.ToString("####");
        dateM = DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;
        _item.GetComponent<CalendarDateItem>()._calendarInstance = this;

        for (int i = 1; i < _totalDateNum; i++)
        {
            GameObject temp = Instantiate(_item) as GameObject;
            temp.name = "Item" + (i + 1).ToString();
            temp.transform.SetParent(_item.transform.parent);
            temp.transform.localScale = Vector3.one;
            temp.transform.localRotation = Quaternion.identity;
            // Cell i goes to column i % 7 and row i / 7, spaced 29 units apart, which gives 6 rows
            // of 7. For example, i = 9 lands 58 right of the template and 29 below it.
            temp.transform.localPosition = new Vector3(i % 7 * 29 + (itemPos.x), (itemPos.y) - i / 7 * 29, itemPos.z);
            temp.GetComponent<CalendarDateItem>()._calendarInstance = this;

            _dateItems.Add(temp);
        }

        _dateTime = DateTime.Now;

        _currentDate.text = _dateTime.Day + "/" + _dateTime.Month + "/" + _dateTime.Year;

        // Create calendar according to the current date.
        CreateCalendar();

        _calendarPanel.SetActive(false);
    }

    void OnEnable()
    {
        DateTime date1 = new DateTime(1970, 1, 1);
        DateTime date2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        var x = (date2 - date1).TotalMilliseconds;
        date = x.ToString("####");
    }

    // Create calendar according to specified DateTime.
    void CreateCalendar()
    {
        // The date of the first day in this month.
        DateTime firstDay = _dateTime.AddDays(-(_dateTime.Day - 1));
        // Columns start on Sunday. A month beginning on a Wednesday leaves cells 0 to 2 hidden and
        // puts day 1 in cell 3, and a 31-day month then ends in cell 33.
        int index = GetDays(firstDay.DayOfWeek);

        // This local counts the days placed so far; it shadows the date field only within this
        // method, and the field is not changed here.
        int date = 0;

        for (int i = 0; i < _totalDateNum; i++)
        {
            Text label = _dateItems[i].GetComponentInChildren<Text>(true);

            _dateItems[i].SetActive(false);

            if (i >= index)
            {
                // Cells after the month's last day stay hidden, because each cell is deactivated
                // before this test.
                if (firstDay.AddDays(date).Month == firstDay.Month)
                {
                    _dateItems[i].SetActive(true);
                    label.text = (date + 1).ToString();
                    date++;
                }
            }
        }

        _yearNumText.text = _dateTime.Year.ToString();
        _monthNumText.text = _dateTime.Month.ToString();
    }

    int GetDays(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Monday:
                return 1;

            case DayOfWeek.Tuesday:
                return 2;

            case DayOfWeek.Wednesday:
                return 3;

            case DayOfWeek.Thursday:
                return 4;

            case DayOfWeek.Friday:
                return 5;

            case DayOfWeek.Saturday:
                return 6;

            case DayOfWeek.Sunday:
                return 0;

            default:
                return 0;
        }
    }

    public void YearPrev()
    {
        _dateTime = _dateTime.AddYears(-1);
        CreateCalendar();
    }

    public void YearNext()
    {
        _dateTime = _dateTime.AddYears(1);
        CreateCalendar();
    }

    public void MonthPrev()
    {
        // AddMonths clamps the day to the target month's length; this does no harm here, because
        // CreateCalendar works from the month's first day.
        _dateTime = _dateTime.AddMonths(-1);
        CreateCalendar();
    }

    public void MonthNext()
    {
        _dateTime = _dateTime.AddMonths(1);
        CreateCalendar();
    }

    /// <summary>
    /// Toggles the panel, and only the opening call records target. OnDateItemClick therefore needs
    /// an earlier opening call, or _target is still null.
    /// </summary>
    public void ShowCalendar(Text target)
    {
        if (_calendarPanel.activeSelf)
        {
            Debug.Log("not active");
            _calendarPanel.SetActive(false);
        }

        else
        {
            Debug.Log("active");

            _calendarPanel.SetActive(true);
            _target = target;
        }
    }

    /// <summary>
    /// Returns 0 for text that fails to parse, and the DateTime constructor in OnDateItemClick
    /// rejects a 0 with ArgumentOutOfRangeException.
    /// </summary>
    int parseStrin(string data)
    {
        int value;

        int.TryParse(data, out value);

        return value;
    }

    /// <summary>
    /// Unity also calls a method with this name in the editor when the component is reset, so it
    /// has to cope with a grid that hasn't been built yet.
    /// </summary>
    public void Reset()
    {


        if (_calendarPanel.activeSelf)
        {
            _calendarPanel.SetActive(false);
        }


        DateTime now = DateTime.Now;
        _currentDate.text = now.Day + "/" + now.Month + "/" + now.Year;
        dateM = _currentDate.text;

        DateTime date1 = new DateTime(1970, 1, 1);
        var x = (now - date1);
        date = x.TotalMilliseconds.ToString("####");

        // The month shown goes back to the current one: the grid is rebuilt once Start has made it
        // (before that, Start builds it on the current month), and the header labels follow.
        _dateTime = now;
        if (_dateItems.Count == _totalDateNum)
        {
            CreateCalendar();
        }
        _yearNumText.text = now.Year.ToString();
        _monthNumText.text = now.Month.ToString();
    }

    public void OnDateItemClick(string day)
    {
        DateTime date1 = new DateTime(1970, 1, 1);
        // The day comes from the clicked label, and the year and month come from the header
        // labels. For example, label 5 with month header 3 writes 5/3/ followed by the year, with
        // no zero padding.
        DateTime date2 = new DateTime(parseStrin(_yearNumText.text), parseStrin(_monthNumText.text), parseStrin(day));
        var x = (date2 - date1);

        Debug.Log(x.TotalMilliseconds.ToString("####"));
        date = x.TotalMilliseconds.ToString("####");

        dateM = day + "/" + _monthNumText.text + "/" + _yearNumText.text;

        _target.text = day + "/" + _monthNumText.text + "/" + _yearNumText.text;
        _calendarPanel.SetActive(false);
    }
}
