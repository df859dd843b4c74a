namespace CaltaDex
{
    /// <summary>
    /// Engine-wide state flags.
    /// </summary>
    public static class StatusManager
    {
        /// <summary>True until the engine has finished its first start.</summary>
        public static bool isFirstStart = true;
        /// <summary>True while the map or the battle is shown.</summary>
        public static bool isGameDisplay;
        /// <summary>True when the story was entered from the game screens.</summary>
        public static bool isSceneFromGame;
        /// <summary>True while a dialog or a notice holds the input.</summary>
        public static bool isNotUserAction;
        /// <summary>True while a save is being restored.</summary>
        public static bool isSceneFromLoad;
        /// <summary>True while the engine waits for something to finish before the game goes on.</summary>
        public static bool isWaiting;
    }
}
