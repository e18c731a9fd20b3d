/*
 * Pairs a gesture's start position with its offset so far; EndPos adds them to give the current
 * position.
 */
using UnityEngine;

namespace PaperToss.Gameplay
{
    public struct MovementData
    {
        public Vector3 startPos;
        public Vector3 movement;
        public MovementData(Vector3 start, Vector3 move)
        {
            startPos = start;
            movement = move;
        }
        public Vector3 EndPos => startPos + movement;
    }
}
