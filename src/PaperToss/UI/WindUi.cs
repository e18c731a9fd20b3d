/*
 * Draws a wind arrow from three sprites: the pivot on this object, a centre bar and an end piece.
 * It is flipped and sized to follow the WindForce scriptable float from Resources, while a looping
 * tween wobbles its tilt. OnEnable sets up the sprite, the tween and the listeners, and OnDisable
 * undoes them. The arrow shows once GameplayStarted clears hide, and then only while the game is
 * not paused or lost and the wind magnitude exceeds MIN_WIND_FORCE.
 */
using UnityEngine;
using PaperToss.Configs;
using PaperToss.Consts;
using PaperToss.Gameplay;
using DORNEREL.ScriptableVariables;
using DG.Tweening;
using CalsaLio.Utils;

namespace PaperToss.UI
{
    [DisallowMultipleComponent]
    public class WindUi : MonoBehaviour
    {
        /// <summary>
        /// Wind magnitude that maps to full arrow length; nothing clamps to it, so stronger wind
        /// draws past MAX_X_END_POS and MAX_X_CENTRE_SCALE.
        /// </summary>
        const float MAX_WIND_FORCE = 4.0f; 
        const float MIN_WIND_FORCE = 0.2f; 
        const float SCALE = 0.65f;
        const float Y_POS = 3.0f;
        const float MIN_X_END_POS = 1.0f;
        const float MAX_X_END_POS = 3.54f;
        const float MIN_X_CENTRE_SCALE = 10.0f; 
        const float MAX_X_CENTRE_SCALE = 60.0f; 
        const float ANIM_DURATION = 0.35f;

        [SerializeField] private GameObject centreGameObject;
        [SerializeField] private GameObject endGameObject;
        [SerializeField] private Sprite pivot;

        private float shakeRotationZ;
        private Tween shakeTween;
        /// <summary>
        /// The tween swings shakeRotationZ from 0 to 4, so the tilt applied each frame sways
        /// between -2 and +2 degrees.
        /// </summary>
        private readonly float baseRotationZ = -2;
        private FloatVariable windFloatVariable;
        /// <summary>
        /// Starts true so nothing shows before GameplayStarted calls TryShow; nothing in this class
        /// sets it back to true.
        /// </summary>
        private bool hide = true;

        private FloatVariable WindForce => windFloatVariable ?? 
            Resources.Load<FloatVariable>("ScriptableVariables/WindForce");

        private void TryShow()
        {
            hide = false;
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            var enabled = !hide && 
                          !GameplayController.Instance.GamePaused &&
                          !GameplayController.Instance.GameLosed &&
                          Mathf.Abs(WindForce) > MIN_WIND_FORCE;
            
            gameObject.GetComponent<SpriteRenderer>().enabled = enabled;
            endGameObject.GetComponent<SpriteRenderer>().enabled = enabled;
            centreGameObject.GetComponent<SpriteRenderer>().enabled = enabled;
        }

        private void UpdateWindForceGfx(float newWindForce)
        {
            // Checks the component's own enabled flag, so value changes are ignored while it is
            // disabled.
            if (!enabled) return;

            UpdateVisibility();
            var positive = newWindForce > 0;

            // Negative wind mirrors the arrow with a negative x scale, then goes on with the
            // magnitude; zero counts as negative.
            if (!positive)
            {
                transform.localScale = new Vector3(-SCALE, SCALE, SCALE);
                newWindForce *= -1;
            }
            else
            {
                transform.localScale = new Vector3(+SCALE, SCALE, SCALE);
            }

            // Length is linear in magnitude: wind 2 gives 2/4 = 0.5, so (3.54 - 1) * 0.5 + 1 =
            // 2.27, and zero wind gives 1.
            if (endGameObject)
                endGameObject.transform.localPosition =
                    new Vector3((MAX_X_END_POS - MIN_X_END_POS) * (((newWindForce / MAX_WIND_FORCE))) + MIN_X_END_POS, 0, 0);
                                                       

            if (centreGameObject)
            {
                // The centre bar sits halfway to the end piece and stretches on x; wind 2 gives
                // (60 - 10) * 0.5 + 10 = 35.
                centreGameObject.transform.localPosition = endGameObject.transform.localPosition / 2.0f;
                centreGameObject.transform.localScale =
                    new Vector3((MAX_X_CENTRE_SCALE - MIN_X_CENTRE_SCALE) * (((newWindForce / MAX_WIND_FORCE))) + MIN_X_CENTRE_SCALE, 1, 1);
            }
            
        }

        private void Update()
        {
            transform.localRotation = Quaternion.Euler(Vector3.forward * (baseRotationZ + shakeRotationZ));
        }

        private void OnEnable()
        {
            windFloatVariable = Resources.Load<FloatVariable>("ScriptableVariables/WindForce");

            shakeRotationZ = 0.0f;
            // Loops forever in yoyo, easing with InOutBounce over 0.35 s per leg.
            shakeTween = DOTween.To(() => shakeRotationZ, x => shakeRotationZ = x, -2 * baseRotationZ, ANIM_DURATION).SetEase(Ease.InOutBounce, 1.2f)
                .SetLoops(-1).SetLoops(-1, LoopType.Yoyo);

            transform.name = Prefabs.WIND_UI;
            
            var sprRender = (gameObject.GetComponent<SpriteRenderer>() == null)
                ? gameObject.AddComponent<SpriteRenderer>()
                : gameObject.GetComponent<SpriteRenderer>();

            sprRender.sortingLayerName = SortingLayers.OVERLAY;
            sprRender.sprite = pivot;

            transform.localScale = new Vector3(1, 1, 1) * SCALE;
            transform.localPosition = new Vector3(0, Y_POS, 0);

            WindForce.ValueChanged += UpdateWindForceGfx;
            GameEvents.StagePrepareNextShoot.AddListener(UpdateVisibility);
            GameEvents.GameContinued.AddListener(UpdateVisibility);
            GameEvents.GameplayStarted.AddListener(TryShow);
            // Draws the current value at once instead of waiting for the next change.
            UpdateWindForceGfx(WindForce);
            UpdateVisibility();
        }
        
        private void OnDisable()
        {
            shakeTween.Kill();
            WindForce.ValueChanged -= UpdateWindForceGfx;
            GameEvents.GameplayStarted.RemoveListener(TryShow);
            GameEvents.GameContinued.RemoveListener(UpdateVisibility);
            GameEvents.StagePrepareNextShoot.RemoveListener(UpdateVisibility);
        }
    }
}
