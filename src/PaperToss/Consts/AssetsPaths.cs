/*
 * Asset paths for the editor level config and the gameplay sound effects. They are const strings,
 * so their values are compiled into every caller, and changing one means rebuilding the code that
 * uses it.
 */
namespace PaperToss.Consts
{
    public static class AssetsPaths
    {
        // Editor
        public const string EDITOR_LEVEL_CONFIG = "Configs/EditorOnly/EditorLevelConfig";
        
        // Gameplay
        public const string STAGE_ENDED_SOUND = "Sfx/Vibrant_Game__Postive_Achievement_2";
        public const string SCORED_SOUND = "Sfx/papertoss-score";
        public const string MISS_SOUND = "Sfx/papertoss-miss";
        public const string THROW_SOUND = "Sfx/VibrantGameBallTouch1";
        public const string LOSED_SOUND = "Sfx/Quest_Game_Alert_Achievement_Weapon_Upgrade_Bell_Reward_2_No_Metal";
        
    }
}
