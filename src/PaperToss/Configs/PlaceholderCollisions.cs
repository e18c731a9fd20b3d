/*
 * Serializable named path with its 2D collision points.
 */
using System;
using UnityEngine;

namespace PaperToss.Configs
{
    [Serializable]
    public struct PlaceholderCollisions
    {
        public string path;
        public Vector2[] points;
    }
}
