/*
 * Drives one thrown paper ball through a state machine: hidden preparation, waiting, aiming, an
 * upward flight with collisions off, a downward flight with collisions on, and the end of the
 * throw. Touch and swipe events from GameEvents move it between waiting and aiming. A finished
 * swipe becomes a destination point, which is nudged toward the basket and sent back through
 * ThrowBall to Throw. Throw solves a ballistic launch velocity. While flying, FixedUpdate advances
 * a 0..1 throw progress that drives scale through a curve and applies wind. The throw ends on a
 * target or killer trigger, a second floor hit, or the ball settling; the ball then reports the
 * result and removes itself, and aiming is only reachable after SetReadyForShoot has reached
 * ReadyForShoot.
 */
using DG.Tweening;
using CalsaLio.Utils;
using DORNEREL.ScriptableVariables;
using PaperToss.Configs;
using PaperToss.Consts;
using PaperToss.Gameplay;
using PaperToss.Utils;
using UnityEngine;

namespace PaperToss.Objects {
    public class Ball : MonoBehaviour {
        public enum State {
            Prepare,
            ReadyForShoot,
            Aiming,
            FlyingUp,
            FlyingDown,
            ThrowEnded
        }

        #region Private Fields

        /// <summary>
        /// Fixed-step time that must pass after a counted rebound before another contact can count;
        /// the Rebounds setter accepts an increase only once the countdown is under 0.03.
        /// </summary>
        private const float MINIMUM_DELAY_BETWEEN_REBOUNDS = 0.3f;
        /// <summary>
        /// Contacts whose normal impulse is below this neither spawn a rebound particle nor count
        /// as a rebound.
        /// </summary>
        private const float MINIMUM_FORCE_OF_REBOUND = 0.5f;
        /// <summary>
        /// Distance below ReadyPos at which a preparing ball sits before it is tweened up into
        /// view.
        /// </summary>
        private const float MOVEMENT_MODIFIER_FOR_PREPARE = 2;
        private const float READY_POS_MODIFIER = 0;
        /// <summary>
        /// Throw progress at or above which a nearly motionless ball in FlyingDown ends the throw.
        /// </summary>
        private const float THROW_ENDED = 0.97f;
        private const float PREPARE_TO_READY_DURATION = 0.1f;
        /// <summary>
        /// Touches whose world-space y is above this height do not start aiming, so only touches
        /// low on the screen pick up the ball.
        /// </summary>
        private const float MINIMUM_INPUT_WORLD_POS = -2;

        private MovementData aimingMovement;
        private Rigidbody2D body;
        private Collider2D collider;
        [SerializeField] private State currentState = State.Prepare;
        /// <summary>
        /// Counts down in UpdateFlying only, so the rebound cooldown advances only while the ball
        /// is flying.
        /// </summary>
        private float delayToNextRebound;
        /// <summary>
        /// The first floor contact is tolerated; the second ends the throw.
        /// </summary>
        private int reboundsFromFloor;
        private float mass;
        private int rebounds;
        private SpriteRenderer renderer;
        private SpriteAnim spriteAnim;
        /// <summary>
        /// Fraction of throwDuration elapsed in flight, clamped to 0..1, used to evaluate the scale
        /// curve.
        /// </summary>
        private float throwProgress;
        private Vector2 throwVector2;
        private bool trailEnabled;
        private TrailRenderer trailRenderer;
        private FloatVariable windValue;
        private readonly Color aimColor = new Color(1, 1, 1, 0.7f);
        /// <summary>
        /// Per-axis speed limits below which the ball counts as stopped; both axes must be under
        /// their limit.
        /// </summary>
        private readonly Vector2 minimumVelocity = new Vector2(0.1f, 0.06f);
        private readonly Color throwColor = new Color(1, 1, 1);
        private readonly Color waitColor = new Color(1, 1, 1);

        #endregion

        #region Public Fields

        public float maxDiffToCorrectThrow = 0.5f;
        /// <summary>
        /// Apex height above the launch point; it fixes both the vertical launch speed and the rise
        /// time in Throw.
        /// </summary>
        private float maxYPos = 7;
        public float minDiffToCorrectThrow = 0.1f;
        private AnimationCurve scale = AnimationCurve.Constant(0, 1, 0.5f);
        /// <summary>
        /// Set by Throw to rise time plus fall time; UpdateFlying divides each fixed step by it to
        /// advance progress.
        /// </summary>
        private float throwDuration = 0.5f;
        private float xThrowModifier = 1;

        #endregion

        #region Private Properties

        private bool Scored { get; set; }

        private bool Simulated {
            set => body.simulated = value;
        }

        /// <summary>
        /// The collider and the sorting order switch together, so a rising ball neither collides
        /// nor uses the flying-down draw order.
        /// </summary>
        private bool Colliding {
            set {
                collider.enabled = value;
                renderer.sortingOrder = value ? SortingOrders.BALL_FLYING_DOWN : SortingOrders.BALL_FLYING_UP;
            }
        }

        private bool Visible {
            set => renderer.enabled = value;
        }

        private Vector3 BasePos { get; set; }

        private Vector3 ReadyPos => BasePos + Vector3.down * READY_POS_MODIFIER;

        /// <summary>
        /// Increases are accepted only when the cooldown has almost run out, and each accepted
        /// increase restarts it. Setting zero always resets the count, and any other value is
        /// ignored. For example, two wall contacts 0.1 s apart raise the count only once.
        /// </summary>
        private int Rebounds {
            get => rebounds;
            set {
                if (value > rebounds && delayToNextRebound < 0.03f) {
                    rebounds = value;
                    delayToNextRebound = MINIMUM_DELAY_BETWEEN_REBOUNDS;
                } else if (value == 0) {
                    rebounds = value;
                }
            }
        }

        private State CurrentState => currentState;

        #endregion

        #region Private Methods

        /// <summary>
        /// Re-entering the current state is ignored, so entry effects such as the throw impulse and
        /// the events never run twice. After the state-specific work, every change reapplies scale
        /// from the current progress and broadcasts the new state.
        /// </summary>
        private void SwitchState(State newState) {
            if (newState == currentState) return;
            var lastState = currentState;
            currentState = newState;
            switch (newState) {
                case State.Prepare:
                    renderer.color = Color.white;
                    ResetValues();
                    Visible = false;
                    break;
                case State.ReadyForShoot:
                    // An aim cancelled from Aiming tweens the ball back and restores the wait
                    // colour instead of calling ResetValues; arriving from any other state resets
                    // everything.
                    if (lastState == State.Aiming) {
                        transform.DOMoveY(ReadyPos.y, PREPARE_TO_READY_DURATION).SetEase(Ease.InBounce);
                        DOTween.To(() => renderer.color, value => renderer.color = value, waitColor, 0.2f);
                    } else {
                        ResetValues();
                    }

                    Visible = true;
                    break;
                case State.Aiming:
                    // With READY_POS_MODIFIER at 0, BasePos and ReadyPos share the same height, so
                    // this tween does not visibly move the ball.
                    transform.DOMoveY(BasePos.y, PREPARE_TO_READY_DURATION).SetEase(Ease.InBounce);
                    DOTween.To(() => renderer.color, value => renderer.color = value, aimColor,
                        PREPARE_TO_READY_DURATION).SetEase(Ease.OutSine);
                    break;
                case State.FlyingUp:
                    DOTween.To(() => renderer.color, value => renderer.color = value, throwColor, 0.05f);
                    Simulated = true;
                    Colliding = false;
                    // The impulse is scaled by mass, and ResetValues sets body.mass to that same
                    // mass, so the resulting velocity change equals throwVector2 exactly.
                    body.AddForce(throwVector2 * mass, ForceMode2D.Impulse);
                    spriteAnim.PlayAnimation(0);
                    HSingleton<AudioController>.Instance.PlaySound(AssetsPaths.THROW_SOUND);
                    trailRenderer.emitting = trailEnabled;
                    break;
                case State.FlyingDown:
                    Colliding = true;
                    break;
                case State.ThrowEnded:
                    trailRenderer.emitting = false;
                    // A scored throw reports its rebound count. A missed throw instead requests a
                    // resting copy built from its final scale (progress 1), position, velocity,
                    // rotation and animation frame.
                    if (Scored) {
                        GameEvents.StageReboundsIncrease.Invoke(Rebounds);
                    } else {
                        var properties = new LayingBallProperties(GetScaleForProgress(1).x, transform.position,
                            body.velocity, transform.rotation,
                            GetComponent<SpriteAnim>().GetCurrentFrame());
                        GameEvents.LayingBallRequest.Invoke(properties);
                    }

                    GameEvents.BallHit.Invoke(Scored);
                    // The object is destroyed when the added component's Start runs, so the rest
                    // of this method still runs on a live object.
                    gameObject.AddComponent<DestroyOnStart>();
                    break;
            }

            transform.localScale = GetScaleForProgress();

            GameEvents.BallStateChanged.Invoke(currentState);
        }

        /// <summary>
        /// SwitchState has already stored the new state, so only a ball entering Prepare is placed
        /// 2 units below ReadyPos; any other state puts it exactly at ReadyPos.
        /// </summary>
        private void ResetValues() {
            transform.position = ReadyPos + (CurrentState == State.Prepare
                              ? Vector3.down
                              : Vector3.zero) * MOVEMENT_MODIFIER_FOR_PREPARE;
            spriteAnim.StopAnimation(0);
            transform.rotation = Quaternion.identity;
            throwProgress = 0;
            reboundsFromFloor = 0;
            transform.localScale = GetScaleForProgress();
            body.velocity = Vector2.zero;
            body.mass = mass;
            Simulated = false;
            Colliding = false;
            Scored = false;
            trailRenderer.emitting = trailEnabled;
            // Zero always passes the Rebounds setter regardless of the cooldown.
            Rebounds = 0;
        }

        /// <summary>
        /// BasePos is taken from the scene position only until UpdateConfig or SetStartX replaces
        /// it.
        /// </summary>
        private void OnEnable() {
            BasePos = transform.position;
            body = GetComponent<Rigidbody2D>();
            collider = GetComponent<Collider2D>();
            renderer = GetComponent<SpriteRenderer>();
            spriteAnim = GetComponent<SpriteAnim>();
            trailRenderer = GetComponent<TrailRenderer>();
            trailEnabled = SaveController.IsBallTrailEnabled();
            windValue = Resources.Load<FloatVariable>("ScriptableVariables/WindForce");

            GameEvents.ThrowBall.AddListener(Throw);
            GameEvents.ToggleBallTrail.AddListener(OnToggleBallTrail);
            GameEvents.TouchPressed.AddListener(OnTouchPressed);
            GameEvents.TouchReleased.AddListener(OnTouchReleased);
            GameEvents.Swipe.AddListener(OnSwipe);
            GameEvents.SwipeEnded.AddListener(OnSwipeEnded);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies the stage's ball settings and then requests Prepare. If the ball is already in
        /// Prepare, SwitchState returns early, so the new position and scale take effect only on
        /// the next state change.
        /// </summary>
        public void UpdateConfig(StageConfig cfg) {
            scale = cfg.ballProperties.scale;
            mass = cfg.ballProperties.mass;
            BasePos = cfg.ballProperties.startPos;
            maxYPos = cfg.ballProperties.maxYPos;
            xThrowModifier = cfg.ballProperties.xThrowModifier;
            minDiffToCorrectThrow = cfg.GetLogicProperties().minDiffToCorrectThrow;
            maxDiffToCorrectThrow = cfg.GetLogicProperties().maxDiffToCorrectThrow;
            SwitchState(State.Prepare);
        }

        /// <summary>
        /// Forces Prepare and starts the ball below view, then tweens it up for 0.1 s. Once the
        /// tween completes it enters ReadyForShoot, which from Prepare runs ResetValues and makes
        /// the ball visible.
        /// </summary>
        public void SetReadyForShoot() {
            SwitchState(State.Prepare);
            transform.position = ReadyPos + Vector3.down * MOVEMENT_MODIFIER_FOR_PREPARE;
            transform.DOMoveY(ReadyPos.y, PREPARE_TO_READY_DURATION).SetEase(Ease.InBounce).OnComplete(() => {
                SwitchState(State.ReadyForShoot);
                renderer.color = waitColor;
            });
        }

        private void OnDisable() {
            GameEvents.ToggleBallTrail.RemoveListener(OnToggleBallTrail);
            GameEvents.ThrowBall.RemoveListener(Throw);
            GameEvents.TouchPressed.RemoveListener(OnTouchPressed);
            GameEvents.TouchReleased.RemoveListener(OnTouchReleased);
            GameEvents.Swipe.RemoveListener(OnSwipe);
            GameEvents.SwipeEnded.RemoveListener(OnSwipeEnded);
        }

        #endregion

        #region Collision Methods

        /// <summary>
        /// Scored is sticky, because the OR keeps it true once any target trigger has been entered;
        /// either a target or a killer trigger ends the throw.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other) {
            Scored |= other.gameObject.CompareTag(Tags.TARGET);
            if (other.gameObject.CompareTag(Tags.KILLER) || Scored) {
                SwitchState(State.ThrowEnded);
            }
        }

        private void OnCollisionEnter2D(Collision2D other) {
            if (other.gameObject.CompareTag(Tags.FLOOR)) {
                reboundsFromFloor++;
                spriteAnim.StopAnimation(0);
                if (reboundsFromFloor > 1) SwitchState(State.ThrowEnded);
            } else {
                spriteAnim.StopAnimation(0);
                // Without contact points there is no impulse to measure, so nothing more is done.
                if (other.contactCount == 0) return;
                var contact = other.GetContact(0);
                var force = contact.normalImpulse;
                // After scoring, further contacts produce no particles and add no rebounds.
                if (Scored) return;
                if (body.velocity.magnitude > 0.15f && force >= MINIMUM_FORCE_OF_REBOUND) {
                    // Angle in degrees from the contact point to the ball centre; a contact
                    // directly below the ball gives 90, so the particle points up.
                    var angle = Mathf.Atan2(transform.position.y - contact.point.y,
                                    transform.position.x - contact.point.x) *
                                Mathf.Rad2Deg;
                    GameEvents.ReboundParticleRequest.Invoke(new AssetTransform(transform.position,
                        Quaternion.AngleAxis(angle, Vector3.forward)));
                    Rebounds++;
                }
            }
        }

        #endregion

        /// <summary>
        /// Moves the ball at once to the new start x, keeping BasePos's y and z.
        /// </summary>
        public void SetStartX(float newX) {
            BasePos = new Vector3(newX, BasePos.y, BasePos.z);
            transform.localPosition = BasePos;
        }

        /// <summary>
        /// Ignored unless aiming. Example with gravity y = -9.81 and maxYPos 7: timeUp =
        /// sqrt(14/9.81) ≈ 1.19 s and yVel = sqrt(137.3) ≈ 11.72. For a target 3 above BasePos,
        /// timeDown = sqrt(2·(3−7)/−9.81) ≈ 0.90 s, so the x distance is covered in about 2.10 s.
        /// </summary>
        public void Throw(Vector2 destPoint) {
            if (currentState != State.Aiming) return;
            // throw configuration
            var yDif = destPoint.y - BasePos.y;
            var timeUp = Mathf.Sqrt(-2 * maxYPos / Physics2D.gravity.y);
            var timeDown = Mathf.Sqrt(2 * (yDif - maxYPos) / Physics2D.gravity.y);
            // A target higher than the apex makes the square-root argument negative, giving NaN;
            // the fall time is then treated as zero.
            timeDown = float.IsNaN(timeDown) || float.IsInfinity(timeDown) ? 0 : timeDown;
            throwDuration = timeUp + timeDown;
            var xVel = (destPoint.x - BasePos.x) / (timeUp + timeDown);
            var yVel = Mathf.Sqrt(-2 * Physics2D.gravity.y * maxYPos);
            throwVector2 = new Vector2(xVel, yVel);
            SwitchState(State.FlyingUp);
        }

        /// <summary>
        /// A negative argument means "use the current throw progress"; ThrowEnded passes 1 to get
        /// the final scale.
        /// </summary>
        private Vector3 GetScaleForProgress(float progress = -1) {
            return Vector3.one * scale.Evaluate(progress >= 0 ? progress : throwProgress);
        }

        #region Callback Methods

        private void OnToggleBallTrail() {
            trailEnabled = SaveController.IsBallTrailEnabled();
            // Turning the trail off stops emission immediately; turning it on does not start it
            // mid-flight, only at the next reset or throw.
            trailRenderer.emitting &= trailEnabled;
        }

        /// <summary>
        /// The start point is recorded and the movement cleared on every press. Aiming begins only
        /// from ReadyForShoot, while the game is not lost, and for a low enough touch.
        /// </summary>
        private void OnTouchPressed(Vector3 startPos) {
            var lastState = CurrentState;
            aimingMovement.startPos = startPos;
            aimingMovement.movement = Vector3.zero;
            if (currentState != State.Aiming
                && HSingleton<GameplayController>.Instance.GameLosed == false
                && lastState == State.ReadyForShoot) {
                if (Camera.main.ScreenToWorldPoint(startPos).y <= MINIMUM_INPUT_WORLD_POS) {
                    SwitchState(State.Aiming);
                }
            }
        }

        private void OnSwipe(MovementData movement) {
            if (currentState == State.Aiming) {
                aimingMovement = movement;
            }
        }

        /// <summary>
        /// Not gated on state; Throw itself ignores the result unless the ball is aiming. The touch
        /// end point, BasePos and the hit target's centre height go to Math.CalculateRay to get the
        /// destination.
        /// </summary>
        private void OnSwipeEnded(MovementData movement) {
            if (HSingleton<GameplayController>.Instance.GameLosed) return;
            var basket = GameObject.FindWithTag(Tags.BASKET).GetComponent<Basket>();
            var destPoint = Math.CalculateRay(Camera.main.ScreenToWorldPoint(movement.EndPos), BasePos,
                basket.HitTarget.bounds.center.y);
            destPoint.x *= xThrowModifier;
            // A non-finite x from the ray, or from scaling it, falls back to 0.
            destPoint.x = float.IsNaN(destPoint.x) || float.IsInfinity(destPoint.x) ? 0 : destPoint.x;
            var xDif = basket.transform.position.x - destPoint.x;
            // Only near misses, with the gap to the basket between min and max inclusive, are
            // pulled toward it by BALL_CORRECTION_PERCENTAGE of the gap; closer or wider throws
            // are left unchanged.
            if (Mathf.Abs(xDif) <= maxDiffToCorrectThrow && Mathf.Abs(xDif) >= minDiffToCorrectThrow) {
                destPoint.x += xDif * Game.BALL_CORRECTION_PERCENTAGE;
            }

            // This object is itself a ThrowBall listener, so Throw runs through this event.
            GameEvents.ThrowBall.Invoke(destPoint);
        }

        /// <summary>
        /// If the ball is still aiming when the touch ends, the aim is cancelled back to
        /// ReadyForShoot.
        /// </summary>
        private void OnTouchReleased(MovementData movement) {
            if (currentState == State.Aiming) SwitchState(State.ReadyForShoot);
        }

        #endregion

        /// <summary>
        /// While paused nothing advances: no progress, wind, state checks or aiming events.
        /// </summary>
        private void FixedUpdate() {
            if (HSingleton<GameplayController>.Instance.GamePaused) return;
            switch (currentState) {
                case State.Prepare:
                case State.ReadyForShoot:
                    return;
                case State.Aiming:
                    GameEvents.BallAiming.Invoke(aimingMovement);
                    break;
                case State.FlyingUp:
                    // Switches as soon as vertical velocity turns negative, and still updates the
                    // flight in the same step.
                    if (body.velocity.y < 0) SwitchState(State.FlyingDown);
                    UpdateFlying();
                    break;
                case State.FlyingDown:
                    // The throw ends if the ball is nearly motionless late in the throw, if the
                    // body sleeps, or if the ball has fallen below its start height.
                    var isTryingMove = Mathf.Abs(body.velocity.y) < minimumVelocity.y &&
                                       Mathf.Abs(body.velocity.x) < minimumVelocity.x &&
                                       throwProgress >= THROW_ENDED;
                    if (isTryingMove || body.IsSleeping() || transform.localPosition.y < BasePos.y) {
                        SwitchState(State.ThrowEnded);
                    }

                    UpdateFlying();
                    break;
            }
        }

        /// <summary>
        /// Example: with a fixed step of 0.02 and throwDuration 2.1, progress rises by about 0.0095
        /// per step and clamps at 1 after about 105 steps. The wind variable's value is applied
        /// each step as a constant horizontal force.
        /// </summary>
        private void UpdateFlying() {
            delayToNextRebound -= Time.fixedDeltaTime;
            var deltaProgress = Time.fixedDeltaTime / throwDuration;
            throwProgress = Mathf.Clamp(throwProgress + deltaProgress, 0, 1);
            body.AddForce(Vector2.right * windValue);
            transform.localScale = GetScaleForProgress();
        }
    }
}
