/*
 * Destroys its own GameObject as soon as its Start runs.
 */
using UnityEngine;

namespace PaperToss.Objects {
    [DisallowMultipleComponent]
    public class DestroyOnStart : MonoBehaviour {
        private void Start() {
            Destroy(gameObject);
        }
    }
}
