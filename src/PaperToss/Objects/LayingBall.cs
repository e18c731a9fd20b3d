/*
 * Represents a ball left lying after a miss. Prepare copies rotation, position, uniform scale,
 * animation frame and velocity from a properties value, and GetCurrentProperties reads the same
 * fields back into that form.
 */
using PaperToss.Utils;
using UnityEngine;

namespace PaperToss.Objects {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Rigidbody2D))]
    [RequireComponent(typeof(CircleCollider2D))]
    [RequireComponent(typeof(SpriteAnim))]
    public class LayingBall : MonoBehaviour {
        public void Prepare(LayingBallProperties properties) {
            transform.rotation = properties.rotation;
            transform.position = properties.position;
            // Scale is stored as one number and applied uniformly to all axes.
            transform.localScale = Vector3.one * properties.scale;
            // Animation 0 is set to the stored frame, matching the frame the thrown ball showed.
            GetComponent<SpriteAnim>().SetFrameFromAnim(0, properties.animFrame);
            GetComponent<Rigidbody2D>().velocity = properties.velocity;
        }

        public LayingBallProperties GetCurrentProperties() {
            var properties = new LayingBallProperties();
            properties.position = transform.position;
            properties.rotation = transform.rotation;
            // Only the x scale is read back, so the round trip holds for uniformly scaled objects.
            properties.scale = transform.localScale.x;
            properties.animFrame = GetComponent<SpriteAnim>().GetCurrentFrame();
            properties.velocity = GetComponent<Rigidbody2D>().velocity;
            return properties;
        }
    }
}
