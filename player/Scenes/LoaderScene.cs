// The "Loader" scene: version check, game downloads, then the main scene.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class LoaderScene
    {
        public static void Build()
        {
            // The EventSystem is a root of its own, made before the Canvas and everything under it
            // that can be selected or clicked.
            Node("EventSystem").AddComponent<EventSystem>();
            var canvas = Node("Canvas");
            canvas.AddComponent<Canvas>();
            // The Loader component sits on the Canvas node, and the assignments below hand it the
            // widgets it drives.
            var loader = canvas.AddComponent<Loader>();

            loader.initialLoaderBg = Panel("InitialLoaderBg", canvas);
            Label("Text", loader.initialLoaderBg, "Loading...");
            loader.slider = Slider("Slider", canvas);

            // UpdatePanel and Alert are shared with WheelScene, which builds the same two dialogs
            // on its own canvas.
            loader.updatePanel = UpdatePanel(canvas, "http://games.example/installer.exe");
            loader.alertDialog = Alert(canvas);

            var assets = Node("AssetLoader");
            // The AssetLoader lives on a separate root node rather than under the Canvas, and only
            // its base address is set here.
            assets.AddComponent<AssetLoader>().baseUrl = "http://games.example/bundles/";

            Fill(canvas);
        }

        /// <summary>The forced-update dialog (UpdateDialog): message, progress and a cancel button.</summary>
        public static UpdateDialog UpdatePanel(GameObject parent, string url)
        {
            var go = Panel("UpdateDialog", parent);
            var dialog = go.AddComponent<UpdateDialog>();
            dialog.url = url;
            dialog.text = Label("Text", go);
            dialog.slider = Slider("Slider", go);
            Button("CancelButton", go, dialog.Close, "CANCEL");
            return dialog;
        }

        /// <summary>The message box (AlertDialog) with its OK button.</summary>
        public static AlertDialog Alert(GameObject parent, bool active = true)
        {
            // active defaults to true, as in the Loader scene; WheelScene passes false so that its
            // copy starts hidden.
            var go = Panel("AlertDialog", parent, active);
            var dialog = go.AddComponent<AlertDialog>();
            dialog.msgTxt = Label("Text", go);
            dialog.okButton = Button("OkButton", go, dialog.OnOkClick, "OK");
            return dialog;
        }
    }
}
