/*
 * Serializable basket shadow settings: an offset and a scale multiplier.
 */
using System;
using UnityEngine;

namespace PaperToss.Data
{
    [Serializable]
    public struct BasketShadowProperties
    {
        public Vector3 offset;
        public float scaleMultiplier;
    }
}
