/*
 * Geometry and easing helpers: the x where the line through two points reaches a given y, a
 * stage's top ball y, and a cubic ease-in-out between points.
 */
using UnityEngine;
using PaperToss.Configs; 

namespace PaperToss.Utils
{
    public static class Math
    {
        /// <summary>
        /// With (0,0) and (2,4), the slope is 2 and the intercept 0, so y3 = 6 gives x3 = 3.
        /// </summary>
        public static Vector2 CalculateRay(Vector2 v1, Vector2 v2, float y3)
        {
            //find m
            var m = (v1.y - v2.y) / (v1.x - v2.x);

            //find b 
            var b = v1.y - m * v1.x;

            //find x3 
            var x3 = (y3 - b) / m;

            return new Vector2(x3, y3);
        }

        public static float CalculateMaxYBallPos(StageConfig stageConfig)
        {
            return stageConfig.ballProperties.startPos.y + stageConfig.ballProperties.maxYPos;
        }

        public static Vector2 EaseInOutCubic(Vector2 start, Vector2 end, float value)
        {
            value /= .5f;
            end -= start;
            if (value < 1) return end * 0.5f * value * value * value + start;
            value -= 2;
            return end * 0.5f * (value * value * value + 2) + start;
        }
    }
}
