/*
 * Drives gameplay UI: it hides tutorial elements once gameplay starts, spawns rebound particles on
 * request, shows a summary window built from a stage's throw counts and hides it after its
 * animation. It also offers helpers to spawn a prefab in the world or under the gameplay canvas
 * and a coroutine that destroys an object at the end of the frame.
 */
using System.Collections;
using System.Linq;
using System.Text;
using CalsaLio.Utils;
using PaperToss.Consts;
using PaperToss.Data;
using PaperToss.UI;
using UnityEngine;

namespace PaperToss.Gameplay
{
    [DisallowMultipleComponent]
    public class UIController : HSingleton<UIController>
    {
        [SerializeField] private SummaryWindow summaryWindow;
        
        private void HideStartUi()
        {
            // Every object tagged as a tutorial element is deactivated, not destroyed.
            GameObject.FindGameObjectsWithTag(Tags.TUTORIAL_ELEMENT).ToList().ForEach(go => { go.SetActive(false); });
        }

        private void OnEnable()
        {
            GameEvents.ReboundParticleRequest.AddListener(OnReboundParticleRequest);
            GameEvents.GameplayStarted.AddListener(HideStartUi);
        }

        private void OnDisable()
        {
            GameEvents.ReboundParticleRequest.RemoveListener(OnReboundParticleRequest);
            GameEvents.GameplayStarted.RemoveListener(HideStartUi);
        }

        private void OnReboundParticleRequest(AssetTransform assetTransform)
        {
            // Position is applied in world space and rotation as local rotation on the unparented
            // particle.
            var reboundParticle = Instantiate(Resources.Load<GameObject>(PrefabPath.REBOUND_PARTICLE));
            reboundParticle.transform.position = assetTransform.pos;
            reboundParticle.transform.localRotation = assetTransform.rotation;
        }

        public GameObject SpawnAsset(Vector3 pos, GameObject prefab, bool canvasAsParent = false)
        {
            // When placed under the canvas the pos argument is ignored and the prefab keeps its
            // own placement relative to the canvas.
            if (canvasAsParent)
            {
                var canvas = GameObject.FindWithTag(Tags.GAMEPLAY_CANVAS);
                return Instantiate(prefab, canvas.transform);
            }
            
            return Instantiate(prefab, pos, Quaternion.identity);
        }

        private void DisableSummaryWindow()
        {
            summaryWindow.gameObject.SetActive(false);
        }

        public void ShowSummaryWindow(StageThrowData stageThrowData)
        {
            StringBuilder sb = new StringBuilder();
            // Example: 5 hits, 0 missed and 1 rebound give "Perfect!\n5 hits!\n1 rebound!"; 2
            // missed would replace the first line with "5 hits!\n2 missed!".
            if (stageThrowData.Missed == 0)
                sb.AppendFormat("Perfect!\n{0} hits!\n", stageThrowData.hits);
            else
                sb.AppendFormat("{0} hits!\n{1} missed!\n", stageThrowData.hits, stageThrowData.Missed);
            sb.AppendFormat("{0} {1}", stageThrowData.rebounds, stageThrowData.rebounds == 1 ? "rebound!" : "rebounds!");

            // The window is activated before it is initialised and animated.
            summaryWindow.gameObject.SetActive(true);
            summaryWindow.InitWindow("SUMMARY", sb.ToString(), "Next");
            summaryWindow.AnimateShow();
            GameEvents.SummaryWindowShowed.Invoke();
        }

        public void HideSummaryWindow(bool instantly)
        {
            // The hide animation starts either way; instantly only changes the deactivation delay
            // from the animation's returned duration to zero.
            var time = summaryWindow.AnimateHide();
            Invoke(nameof(DisableSummaryWindow), instantly ? 0 : time);
        }

        public IEnumerator DestroyInNextFrame(GameObject go)
        {
            // Must be started as a coroutine; the object survives until the end of the current
            // frame.
            yield return new WaitForEndOfFrame();
            // Destroy is for play mode, so outside it DestroyImmediate is used.
            if (Application.isPlaying)
                Destroy(go);
            else
                DestroyImmediate(go);
        }
    }

    /// <summary>
    /// Position and rotation pair passed with rebound particle requests.
    /// </summary>
    public struct AssetTransform
    {
        public Vector3 pos;
        public Quaternion rotation;

        public AssetTransform(Vector3 newPos, Quaternion newRotation)
        {
            pos = newPos;
            rotation = newRotation;
        }
    }
}
