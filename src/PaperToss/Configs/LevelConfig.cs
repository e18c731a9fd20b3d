using UnityEngine;

namespace PaperToss.Configs
{
    /// <summary>
    /// One level: its stages in play order and its music. orderNumber runs from 1 to 10, and later
    /// levels reuse these configs.
    /// </summary>
    [CreateAssetMenu(fileName = "LevelConfig", menuName = "PaperToss/LevelConfig", order = 1)]
    public class LevelConfig : ScriptableObject
    {
        public int orderNumber;
        public string musicPath;
        public StageConfig[] stages;

        public int StagesAmount => stages.Length;
    }
}
