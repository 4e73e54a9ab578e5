// Scene "GameJJ_PS": the Jeeto Joker table (GameJoker), 12 cards "00".."23" (rank J,Q,K then suit H,S,D,C).
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class GameJJScene
    {
        /// <summary>
        /// Build hands the whole layout to CardBoards.Build, then copies the returned parts into a
        /// GameJoker added to b.Root, then calls Fill on b.Canvas.
        /// </summary>
        public static void Build()
        {
            // Three ranks times four suits give the 12 cards. ButtonJJ is the seat type, WheelJJ
            // is the wheel type, and the random-bet counts 4, 6, 8 and 10 come back as b.Random.
            var b = CardBoards.Build(new CardSpec
            {
                Canvas = "GameJJCanvas", Root = "GameJJ",
                Ranks = new[] { "J", "Q", "K" }, Suits = new[] { "H", "S", "D", "C" },
                SeatType = typeof(ButtonJJ), Groups = true, RandomBets = new[] { 4, 6, 8, 10 },
                WheelType = typeof(WheelJJ), InnerJJ = true,
            });
            // GameJoker is added only after the builder returns, so it gets each part through the
            // assignments below rather than by being present during construction.
            var g = b.Root.AddComponent<GameJoker>();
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
            // Each line maps one builder part to one GameJoker field, even where the names differ,
            // for example ScoreCardAnim to scoreCadAnim and Date to currentDateT.
            g.scoreCadAnim = b.ScoreCardAnim;
            g.gamePlayHis = b.History;
            g.CardSuiteI = b.Suits;
            g.CardValueI = b.Values;
            g.playWinWI = b.PlayWin;
            g.userNameTxt = b.UserName;
            g.balanceTxt = b.Balance;
            g.instructionPanel = b.Instruction;
            g.chipHighlight = b.ChipHighlight;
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
            g.starAnimPanel = b.StartAnimPanel;
            g.gameVersion = b.Version;
            g.powerValSprite = b.Power;
            // Fill runs after every field is assigned.
            Fill(b.Canvas);
        }
    }
}
