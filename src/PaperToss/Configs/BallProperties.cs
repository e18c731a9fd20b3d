/*
 * Serializable ball tuning: a throw x modifier, start position, mass, maximum y, and a scale
 * curve.
 */
using System;
using UnityEngine;

namespace PaperToss.Configs
{
    [Serializable]
    public struct BallProperties
    {
        public float xThrowModifier;
        public Vector3 startPos;
        public float mass;
        public float maxYPos;

        public AnimationCurve scale;
    }
}
