using System;
using UnityEngine;

namespace PaperToss.Configs
{
    /// <summary>
    /// Everything one stage needs: its rules, the ball, the background, floor and obstacles, and
    /// where the bin stands.
    /// </summary>
    [Serializable]
    public class StageConfig
    {
        public LogicProperties logicProperties;
        public BallProperties ballProperties;

        public string backgroundPath;
        public float backgroundScale;
        public Vector3 backgroundPos;
        public bool hasMask;
        public string maskPath;
        public string[] backgroundObjectsPaths;

        public float floorY;
        public KillerCollision[] killersCollisions;
        public PlaceholderCollisions[] placeholderCollisions;

        /// <summary>
        /// Resources path of the bin prefab; the bin is swapped for a new one on each stage that
        /// names it.
        /// </summary>
        public string basketPrefabPath;
        public Vector2 basketBasePos;
        public bool randomizeBasketPos;
        public Vector2 basketRandomStartPos;
        public Vector2 basketRandomEndPos;

        public LogicProperties GetLogicProperties()
        {
            return logicProperties;
        }
    }
}
