/*
 * Serializable 2D segment, from start point to end point, for a killer collision.
 */
using System;
using UnityEngine;

namespace PaperToss.Configs
{
    [Serializable]
    public struct KillerCollision
    {
        public Vector2 startPos;
        public Vector2 endPos;
    }
}
