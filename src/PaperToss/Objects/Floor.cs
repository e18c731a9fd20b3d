/*
 * Tags its object as the floor and gives it a 15-unit square box collider whose top edge sits at a
 * requested height, which Ball counts as floor contact.
 */
using PaperToss.Consts;
using UnityEngine;

namespace PaperToss.Objects {
    [DisallowMultipleComponent]
    public class Floor : MonoBehaviour {
        private const float SIZE_LENGTH = 15;

        private void Start() {
            gameObject.tag = Tags.FLOOR;
        }

        public void UpdateCollisions(float yPos) {
            var collision = gameObject.GetComponent<BoxCollider2D>();
            if (collision == null) collision = gameObject.AddComponent<BoxCollider2D>();
            collision.size = Vector2.one * SIZE_LENGTH;
            // The centre is half the size below yPos, so the top edge lies exactly at yPos; yPos 0
            // puts the box from −15 to 0 locally.
            collision.offset = Vector2.up * (-SIZE_LENGTH / 2 + yPos);
        }
    }
}
