using PaperToss.Configs;
using PaperToss.Gameplay;
using UnityEngine;

namespace PaperToss.Objects {
    /// <summary>
    /// Removes its GameObject when a stage map load is requested.
    /// </summary>
    [DisallowMultipleComponent]
    public class DestroyOnRequestStageMapLoad : MonoBehaviour {
        private void OnEnable() {
            GameEvents.RequestStageMapLoad.AddListener(OnRequestStageMapLoad);
        }

        private void OnDisable() {
            GameEvents.RequestStageMapLoad.RemoveListener(OnRequestStageMapLoad);
        }

        private void OnRequestStageMapLoad(StageConfig cfg) {
            Destroy(gameObject);
        }
    }
}
