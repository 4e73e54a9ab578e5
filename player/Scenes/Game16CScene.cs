// Scene "Game16C": the 16 Cards table (GameJoker16C), 16 cards "00".."33" (rank A,J,Q,K then suit H,S,D,C).
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class Game16CScene
    {
        public static void Build()
        {
            // Seats are named rank then suit, so seat "23" is rank 2 (Q) of suit 3 (C). With
            // Groups set there are four row and four column group buttons. RandomBets yields the
            // buttons Random4, Random6, Random8 and Random10 in that order.
            var b = CardBoards.Build(new CardSpec
            {
                Canvas = "Game16CCanvas", Root = "Game16C",
                Ranks = new[] { "A", "J", "Q", "K" }, Suits = new[] { "H", "S", "D", "C" },
                SeatType = typeof(ButtonJJ), Groups = true, RandomBets = new[] { 4, 6, 8, 10 },
                FlatHistory = true, WheelType = typeof(WheelJJ), InnerJJ = true,
            });
            // GameJoker16C is added before Fill, because Fill can only fill the null inspector
            // fields of components that already exist under the canvas.
            Wire(b.Root.AddComponent<GameJoker16C>(), b);
            // Fill runs on the canvas, which is the root's parent. It therefore also covers the
            // info panel and the prefab holder, and it leaves every field set by Wire untouched.
            Fill(b.Canvas);
        }

        /// <summary>The GameJoker16C fields, shared with Game52C (which derives from it).</summary>
        public static void Wire(GameJoker16C g, CardBoard b)
        {
            // Wire only copies references from the built board into the component. Any field it
            // leaves unset stays null until Fill supplies a blank.
            g.betSlotInfoLayer = b.BetSlotInfoLayer;
            g.clearBtn = b.Clear;
            g.rebetBtn = b.Repeat;
            g.infoBtn = b.Info;
            g.doubleUpBtn = b.Double;
            g.wheel = b.Wheel;
            g.highlight = b.Highlight;
            g.txtInPlay = b.InPlay;
            g.winTxt = b.Win;
            g.winNameTxt = b.WinName;
            g.txtTimer = b.Timer;
            g.txtMsg = b.Msg;
            g.txtRoomID = b.RoomID;
            g.ButtonBlocker = b.Blocker;
            g.ButtonBlocker2 = b.Blocker2;
            g.Result = b.Result;
            g.scoreCadAnim = b.ScoreCardAnim;
            g.gamePlayHis = b.History;
            g.CardSuiteI = b.Suits;
            g.CardValueI = b.Values;       // value sprites (none for 52C, whose own CardValueI holds the labels)
            g.playWinWI = b.PlayWin;
            g.Balance = b.Balance;
            g.instructionPanel = b.Instruction;
            g.chipHighlight = b.ChipHighlight;
            // The chips follow ChipValues in ascending order, so each index maps to a value: index
            // 0 is chip 1 and index 7 is chip 500.
            g.selectedChip = b.Chips;
            g.secLeftRandom = b.Random;
            g.chipVPrefab = b.ChipVPrefab;
            g.rowButtonPanel = b.RowPanel;
            g.columnButtonPanel = b.ColumnPanel;
            g.betButtonContainer = b.SeatPanel;
            g.winDialogPrefab = b.WinDialogPrefab;
            g.windialog2X = b.Windialog2X;
            g.infoPanel = b.InfoPanel;
            g.currentDateT = b.Date;
            g.gameVersion = b.Version;
        }
    }
}
