// The info panel (rules, history, results, report) with its row prefabs and calendars, as a game's
// prefab holds it. The wheel scene keeps one under its Canvas; a game scene may build its own.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class InfoPanelPart
    {
        /// <summary>An inactive "InfoPanel" under parent, fully wired.</summary>
        public static InfoPanel Build(GameObject parent)
        {
            // The panel is created inactive and gets an InfoPanel. Each tab button is tied to its
            // handler, and each tab is built inactive. Row templates go under an inactive Prefabs
            // node, and resultImages is filled with card blanks.
            var go = Panel("InfoPanel", parent, false);
            var info = go.AddComponent<InfoPanel>();

            // tab buttons
            info.rulesBtn = Button("RulesButton", go, info.OnRulesPressed, "RULES");
            info.historyBtn = Button("HistoryButton", go, info.OnHistoryPressed, "HISTORY");
            info.resultBtn = Button("ResultButton", go, info.OnResultPressed, "RESULT");
            info.reportBtn = Button("ReportButton", go, info.OnReportPressed, "REPORT");
            // The pay-check and close buttons are not stored; only their listeners tie them to
            // info.
            Button("PayCheckButton", go, info.OnPayCheckPressed, "PAY CHECK");
            info.detailsBtn = Button("DetailsButton", go, info.DetailsPressed, "DETAILS");
            // The details button starts non-interactable.
            info.detailsBtn.interactable = false;
            Button("CloseButton", go, info.OnCloseInfoDialog, "X");
            // infoBG reads back the Image already on the panel root instead of adding one.
            info.infoBG = go.GetComponent<Image>();

            info.rulesTab = Panel("RulesTab", go, false);
            Label("Text", info.rulesTab, "RULES");

            info.payCheckTab = Panel("PayCheckTab", go, false);
            // Each of the three pay-check scrolls is returned as its outer node; rows belong under
            // its Viewport/Content.
            info.singlePaySlipCont = Scroll("Single", info.payCheckTab);
            info.doublePaySlipCont = Scroll("Double", info.payCheckTab);
            info.triplePaySlipCont = Scroll("Triple", info.payCheckTab);

            info.historyTab = Panel("HistoryTab", go, false);
            info.gameHistoryCont = Scroll("Rows", info.historyTab);
            info.infoMsg = Label("InfoMsg", info.historyTab);
            info.playTotalT = Label("PlayTotal", info.historyTab);
            info.wonTotalT = Label("WonTotal", info.historyTab);
            info.endPTotalT = Label("EndPointTotal", info.historyTab);
            // Both page buttons get a null listener here.
            info.decreaseBtn = Button("PrevPageButton", info.historyTab, null, "<");
            info.pageNumberTxt = Label("PageNumber", info.historyTab);
            info.currentpageNumber = 1;     // pages count from 1
            info.increaseBtn = Button("NextPageButton", info.historyTab, null, ">");
            info.gameHistoryloadingPanel = Panel("LoadingPanel", info.historyTab, false);
            Label("Text", info.gameHistoryloadingPanel, "Loading...");
            info.blocker = Panel("Blocker", info.historyTab, false);

            info.betDetailsTab = Panel("BetDetailsTab", go, false);
            info.betDetailsConstant = Scroll("Rows", info.betDetailsTab);
            // This close button only deactivates the bet-details tab, through a lambda that
            // captures info.
            Button("CloseButton", info.betDetailsTab, () => info.betDetailsTab.SetActive(false), "X");

            info.resultTab = Panel("ResultTab", go, false);
            info.resultCalendar = Calendar("Calendar", info.resultTab);
            // The view button calls viewResultPressed with false.
            info.resultViewBtn = Button("ViewButton", info.resultTab, () => info.viewResultPressed(false), "VIEW");
            info.resultCont = Scroll("Rows", info.resultTab);
            info.resultLoadingPanel = Panel("LoadingPanel", info.resultTab, false);
            Label("Text", info.resultLoadingPanel, "Loading...");

            info.reportPanel = ReportPanel(go).gameObject;

            // The templates are built under an inactive node, so none of them shows in the panel.
            var prefabs = Node("Prefabs", go, false);
            info.gameHistoryPrefab = HistoryRow(prefabs);
            info.resultPrefab = ResultRow(prefabs);
            info.BetDetailsItem = BetDetailsRow(prefabs);
            info.paySlipSlotPrefab = PaySlipRow(prefabs);

            var suits = new[] { "H", "S", "D", "C" };
            var cards = new[] { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
            // 52 blanks in suit-major order: index = suit × 13 + card, so AH is 0, KH is 12 and AS
            // is 13.
            info.resultImages = suits.SelectMany(s => cards.Select(c => Blank(c + s))).ToArray();
            return info;
        }

        /// <summary>The sales report with its two date pickers.</summary>
        static Report ReportPanel(GameObject parent)
        {
            var go = Panel("Report", parent, false);
            var report = go.AddComponent<Report>();
            report.gameHistory0 = Calendar("FromCalendar", go);
            // Both report calendars use the default dateButton true, so each gets its own Date
            // label and DateButton.
            report.gameHistory1 = Calendar("ToCalendar", go);
            report.reportViewBtn = Button("ViewButton", go, report.OnViewReultPresed, "VIEW");
            // The print button is not stored; only its listener ties it to report.
            Button("PrintButton", go, report.PrintReport, "PRINT");
            // The report sheet starts inactive and holds the labels below.
            report.reportObject = Panel("ReportObject", go, false);
            var r = report.reportObject;
            report.date = Label("Date", r);
            report.userName = Label("UserName", r);
            report.fromDate = Label("FromDate", r);
            report.toDate = Label("ToDate", r);
            report.bet = Label("Bet", r);
            report.win = Label("Win", r);
            report.endPoint = Label("EndPoint", r);
            report.commi = Label("Commission", r);
            report.claim = Label("Claim", r);
            report.unclaim = Label("Unclaim", r);
            report.ntp = Label("Ntp", r);
            report.ntpPer = Label("NtpPercent", r);
            return report;
        }

        /// <summary>
        /// A date picker: child 0 is the popup (year/month arrows and the day grid, whose first cell the
        /// controller copies into 42), then, with dateButton, the shown date and the button that opens the popup for it.
        /// </summary>
        public static CalendarController Calendar(string name, GameObject parent, bool dateButton = true)
        {
            // The calendar root is a plain Node, and its popup is a Panel created first, so the
            // popup is child 0.
            var go = Node(name, parent);
            var cal = go.AddComponent<CalendarController>();
            var popup = Panel("CalendarPanel", go);
            cal._calendarPanel = popup;
            Button("YearPrev", popup, cal.YearPrev, "<<");
            cal._yearNumText = Label("Year", popup);
            Button("YearNext", popup, cal.YearNext, ">>");
            Button("MonthPrev", popup, cal.MonthPrev, "<");
            cal._monthNumText = Label("Month", popup);
            Button("MonthNext", popup, cal.MonthNext, ">");
            var days = Node("Days", popup);
            // Item1 under Days is the single day cell built here.
            var item = Button("Item1", days);
            var cell = item.gameObject.AddComponent<CalendarDateItem>();
            cell._calendarInstance = cal;
            // The handler is named by a string, so it has to match the method name on
            // CalendarDateItem.
            Persistent(item, cell, "OnDateItemClick");
            cal._item = item.gameObject;
            // With dateButton false, _currentDate is left unset and no DateButton is added.
            if (!dateButton) return cal;
            cal._currentDate = Label("Date", go);
            // The lambda reads cal._currentDate when clicked, not when built.
            Button("DateButton", go, () => cal.ShowCalendar(cal._currentDate), "DATE");
            return cal;
        }

        /// <summary>A scroll view: container / Viewport / Content (rows go under Content).</summary>
        static GameObject Scroll(string name, GameObject parent)
        {
            var go = Node(name, parent);
            var viewport = Node("Viewport", go);
            // Content is sized 1000 × 50; no ScrollRect is added here.
            Node("Content", viewport).GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 50);
            return go;
        }

        static GameObject HistoryRow(GameObject parent)
        {
            var row = Panel("GameHistoryRow", parent);
            row.AddComponent<Button>();
            var item = row.AddComponent<GameHistoryItem>();
            // The Button is added first so GetComponent finds it for the persistent selectButton
            // link.
            Persistent(row.GetComponent<Button>(), item, "selectButton");
            row.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 50);
            Picture("Bg", row);
            Label("SNOTxt", row);
            // Four named nodes each hold a label called Text, while SNOTxt and BalTxt are direct
            // labels. The children are created in the order SNOTxt, four nodes, BalTxt, three
            // nodes.
            foreach (var n in new[] { "TicketIDTxt", "GameIdTxt", "BetTxt", "WonTxt" })
                Label("Text", Node(n, row));
            Label("BalTxt", row);
            foreach (var n in new[] { "ResultTxt", "DrawTimeTxt", "TicketTimeTxt" })
                Label("Text", Node(n, row));
            return row;
        }

        static GameObject ResultRow(GameObject parent)
        {
            var row = Panel("ResultRow", parent);
            row.AddComponent<Assets.Scripts.ResultItem>();
            // Result rows are 70 high, against 50 for history rows.
            row.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 70);
            Label("Text", Node("time", row));
            Label("Text", Node("result", row));
            return row;
        }

        static GameObject BetDetailsRow(GameObject parent)
        {
            var row = Node("BetDetailsItem", parent);
            // Bet-detail rows are 600 × 40, with a child label called Text under both Seat and
            // Chips.
            row.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 40);
            var seat = Node("Seat", row);
            seat.AddComponent<Image>();
            seat.AddComponent<Text>();
            Label("Text", seat);
            Label("Text", Node("Chips", row));
            Label("Prize", row);
            return row;
        }

        static GameObject PaySlipRow(GameObject parent)
        {
            var row = Node("PaySlipSlot", parent);
            // Pay-slip rows are 100 × 40, with number, bet and prize labels in that order.
            row.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 40);
            Label("NumberTxt", row);
            Label("BetTxt", row);
            Label("PrizeTxt", row);
            return row;
        }
    }
}
