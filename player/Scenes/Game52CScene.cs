// Scene "Game52C": the 52 Cards table (Game52C), 52 cards named suit (H,S,D,C) then value 0-12 ("00".."312").
using UnityEngine;
using static Player.SceneKit;

namespace Player
{
    public static class Game52CScene
    {
        public static void Build()
        {
            var b = CardBoards.Build(new CardSpec
            {
                Canvas = "Game52CCanvas", Root = "Game52C",
                Ranks = new[] { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" },
                Suits = new[] { "H", "S", "D", "C" }, SuitFirst = true,
                SeatType = typeof(Button52C), FlatHistory = true, ValueAsText = true, WheelType = typeof(Wheel52C),
            });
            // CardValueI keeps its in-code labels A,2..10,J,Q,K; there are no group or random buttons.
            Game16CScene.Wire(b.Root.AddComponent<Game52C>(), b);
            Fill(b.Canvas);
        }
    }
}
