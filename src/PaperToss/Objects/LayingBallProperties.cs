/*
 * Plain value bundle holding a ball's scale, position, 2D velocity, rotation and animation frame.
 * Because it is a struct, each assignment copies all five fields together.
 */
using UnityEngine;

namespace PaperToss.Objects
{
    public struct LayingBallProperties
    {
        public float scale;
        public Vector3 position;
        public Vector2 velocity;
        public Quaternion rotation;
        public int animFrame;

        public LayingBallProperties(float scale, Vector3 position, Vector2 velocity, Quaternion rotation, int animFrame)
        {
            this.scale = scale;
            this.position = position;
            this.velocity = velocity;
            this.rotation = rotation;
            this.animFrame = animFrame;
        }
    }
}
