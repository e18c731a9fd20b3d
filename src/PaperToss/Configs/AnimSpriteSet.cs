using System;
using UnityEngine;

namespace PaperToss.Configs
{
    /// <summary>
    /// Frames shown one after another, frameDuration seconds each; a scale of -0.1 or below leaves
    /// the object's scale alone.
    /// </summary>
    [Serializable]
    public struct AnimSpriteSet
    {
        public Sprite[] animSprites;
        public float frameDuration;
        public float scale;
    }
}
