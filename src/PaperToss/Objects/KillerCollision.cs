/*
 * Tags its object as a killer and sets edge-collider points as a trigger, which Ball treats as
 * ending the throw without scoring.
 */
using PaperToss.Consts;
using UnityEngine;

namespace PaperToss.Objects {
    [DisallowMultipleComponent]
    public class KillerCollision : MonoBehaviour {
        private void Start() {
            gameObject.tag = Tags.KILLER;
        }

        public void SetCollisions(Vector2[] collisionsPoints) {
            var collision = gameObject.GetComponent<EdgeCollider2D>();
            if (collision == null) collision = gameObject.AddComponent<EdgeCollider2D>();
            collision.points = collisionsPoints;
            // As a trigger it reports OnTriggerEnter2D to the ball instead of bouncing it.
            collision.isTrigger = true;
        }
    }
}
