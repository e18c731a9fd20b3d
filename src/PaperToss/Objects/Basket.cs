/*
 * Places and fades the basket the ball is aimed at, and keeps a separately created shadow
 * following it. ConfigurePrefab must run first, because it builds the shadow and finds the
 * hit-target child whose collider Ball uses for aiming and scoring. ResetPosAndState picks a
 * position, either random within the set bounds or BasePos, and moves there instantly or by tween.
 * It then fades in or goes straight to Ready, which announces the target position and readiness.
 * The basket also resets on every StagePrepareNextShoot and spawns a score particle on a scored
 * hit.
 */
using DG.Tweening;
using CalsaLio.Utils;
using PaperToss.Consts;
using PaperToss.Data;
using PaperToss.Gameplay;
using UnityEngine;

namespace PaperToss.Objects {
    public class Basket : MonoBehaviour {
        private const float FADING_DURATION = 0.5f;
        /// <summary>
        /// A new random x must differ from the current body x by at least this much.
        /// </summary>
        private const float MIN_X_RANDOM_CHANGE = 0.3f;

        #region Private Fields

        private float alpha = 1;
        private Rigidbody2D body;
        private Vector3 newPos;
        private Vector2 randomEndPos;
        private Vector2 randomStartPos;
        private GameObject shadow;
        [SerializeField] private BasketShadowProperties shadowProperties;
        [SerializeField] private Sprite shadowSprite;
        private SpriteRenderer shadowSpriteRenderer;
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private SpriteRenderer targetSpriteRenderer;

        #endregion

        public Collider2D HitTarget { get; private set; }

        public Vector2 BasePos { get; set; }

        public bool RandomizePos { get; set; }

        /// <summary>
        /// FadeOut fades the basket to 0 over 0.5 s and then enters FadeIn. FadeIn applies the
        /// position and fades from 0 to 1, then enters Ready.
        /// </summary>
        private void ChangeState(State newState) {
            switch (newState) {
                case State.FadeOut:
                    SetAlpha(1);
                    DOTween.To(() => alpha, SetAlpha, 0, FADING_DURATION).SetEase(Ease.InFlash)
                        .OnComplete(() => ChangeState(State.FadeIn));
                    break;
                case State.FadeIn:
                    ApplyNewPos();
                    SetAlpha(0);

                    DOTween.To(() => alpha, SetAlpha, 1, FADING_DURATION).SetEase(Ease.InFlash)
                        .OnComplete(() => ChangeState(State.Ready));
                    break;
                case State.Ready:
                    SetAlpha(1);
                    // Adding newPos to the target's offset from the basket gives where the target
                    // will be once the move tween finishes, not where it is now.
                    GameEvents.UpdatedBasketTargetPos.Invoke(HitTarget.bounds.center - transform.position + newPos);
                    GameEvents.BasketReady.Invoke();
                    break;
            }
        }

        public void ConfigurePrefab() {
            shadow = new GameObject(Prefabs.BASKET_SHADOW) {tag = Tags.BASKET_SHADOW};
            shadowSpriteRenderer = shadow.AddComponent<SpriteRenderer>();
            // The shadow is a sibling rather than a child, so it does not inherit the basket's
            // rotation; Update keeps its x in step.
            shadow.transform.SetParent(transform.parent);
            shadow.transform.localPosition = transform.localPosition;
            shadow.transform.localScale = transform.localScale * shadowProperties.scaleMultiplier;
            shadowSpriteRenderer.sprite = shadowSprite;
            shadowSpriteRenderer.sortingOrder = SortingOrders.BASKET_SHADOW;
            shadowSpriteRenderer.sortingLayerName = SortingLayers.BACKGROUND;
            var targetObject = transform.Find(Prefabs.BASKET_TARGET).gameObject;
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            targetSpriteRenderer = targetObject.GetComponent<SpriteRenderer>();
            HitTarget = targetObject.GetComponent<EdgeCollider2D>();
        }

        public void SetRandomBoundaries(Vector2 start, Vector2 end) {
            randomStartPos = start;
            randomEndPos = end;
        }

        /// <summary>
        /// Only the shadow's x follows the basket, kept at the basket x plus the offset; its y and
        /// z stay where they were last placed.
        /// </summary>
        private void Update() {
            if (!shadow) return;
            var localPosition = shadow.transform.localPosition;
            localPosition = new Vector3(transform.localPosition.x + shadowProperties.offset.x, localPosition.y,
                localPosition.z);
            shadow.transform.localPosition = localPosition;
        }

        private void SetAlpha(float newAlpha) {
            alpha = newAlpha;
            var color = spriteRenderer.color;
            color.a = alpha;
            spriteRenderer.color = color;
            targetSpriteRenderer.color = color;
            shadowSpriteRenderer.color = color;
        }

        /// <summary>
        /// With fadeIn, ApplyNewPos runs here and again inside FadeIn.
        /// </summary>
        public void ResetPosAndState(bool fadeIn, bool instant = false) {
            GenerateNewPos();
            ApplyNewPos(instant);
            ChangeState(fadeIn ? State.FadeIn : State.Ready);
        }

        private void OnStagePrepareNextShoot() {
            ResetPosAndState(false);
        }

        private void ApplyNewPos(bool instant = false) {
            // Without a body, or when instant, both the basket and the shadow jump straight to
            // newPos.
            if (body == null || instant) {
                transform.localPosition = newPos;
                shadow.transform.localPosition = newPos;
                return;
            }

            // x eases over 0.25 s with overshoot, while y is set in a zero-length tween.
            body.DOMoveX(newPos.x, 0.25f).SetEase(Ease.OutBack, 1.3f);
            body.DOMoveY(newPos.y, 0);
            // The basket's x here is still its pre-tween value, so the shadow starts there and
            // Update tracks it as the tween moves the basket.
            shadow.transform.localPosition = newPos.y * Vector3.up + transform.localPosition.x * Vector3.right +
                                             shadowProperties.offset;
        }

        /// <summary>
        /// Without RandomizePos the position is BasePos. Otherwise x is redrawn until it lies at
        /// least 0.3 from the current x, y is drawn once, and z keeps the current local z.
        /// </summary>
        private void GenerateNewPos() {
            newPos = BasePos;
            if (RandomizePos) {
                var previousPos = body.position.x;
                float randomX;
                do {
                    randomX = Random.Range(randomStartPos.x, randomEndPos.x);
                } while (Mathf.Abs(previousPos - randomX) < MIN_X_RANDOM_CHANGE);

                var randomY = Random.Range(randomStartPos.y, randomEndPos.y);
                newPos = new Vector3(randomX, randomY, transform.localPosition.z);
            }

            // Clearing rotation and velocity makes the dynamic body start still at its new spot.
            if (body == null) return;
            body.rotation = 0;
            body.velocity = Vector2.zero;
            transform.localRotation = Quaternion.Euler(Vector3.zero);
        }

        private void OnEnable() {
            gameObject.tag = Tags.BASKET;
            body = GetComponent<Rigidbody2D>();
            // A missing body is created as dynamic with a fixed mass of 3.6.
            if (body == null) {
                body = gameObject.AddComponent<Rigidbody2D>();
                body.mass = 3.6f;
                body.bodyType = RigidbodyType2D.Dynamic;
            }

            GameEvents.StagePrepareNextShoot.AddListener(OnStagePrepareNextShoot);
            GameEvents.BallHit.AddListener(OnBallHit);
        }

        private void OnBallHit(bool scored) {
            if (!scored) return;
            HSingleton<UIController>.Instance.SpawnAsset(HitTarget.bounds.center,
                Resources.Load<GameObject>(PrefabPath.SCORE_ONE_PARTICLE));
        }

        private void OnDisable() {
            GameEvents.StagePrepareNextShoot.RemoveListener(OnStagePrepareNextShoot);
            GameEvents.BallHit.RemoveListener(OnBallHit);
        }

        private enum State {
            FadeOut,
            FadeIn,
            Ready
        }
    }
}
