using System;

namespace PaperToss.Data
{
    /// <summary>
    /// The game's custom save. Level 0 means no progress yet; the ball trail and the aiming arrow
    /// start switched on.
    /// </summary>
    [Serializable]
    public class GameData
    {
        public int currentLevel;
        public int currentStage;
        public bool trailEnabled = true;
        public bool arrowEnabled = true;
    }
}
