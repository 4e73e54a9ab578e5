// The scenes of the build, by name, as the editor's build settings list them.
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        /// <summary>The settings of the running player (the scenes read the SFS host and port).</summary>
        public static PlayerSettings Current = new PlayerSettings();

        public static void Register()
        {
            Engine.RegisterScene("Loader", LoaderScene.Build);
            Engine.RegisterScene("wheel", WheelScene.Build);
            Engine.RegisterScene("Game90", Game90Scene.Build);
            Engine.RegisterScene("GameDC", GameDCScene.Build);
            Engine.RegisterScene("GameS2W", GameS2WScene.Build);
            Engine.RegisterScene("GameJJ_PS", GameJJScene.Build);
            Engine.RegisterScene("Game16C", Game16CScene.Build);
            Engine.RegisterScene("Game52C", Game52CScene.Build);
            Engine.RegisterScene("GameR", GameRScene.Build);
        }
    }
}
