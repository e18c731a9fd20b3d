/*
 * Declares the game's shared event bus: each field is a static readonly UnityEvent that one
 * component raises with Invoke and others observe with AddListener and RemoveListener. The fields
 * are static, so a listener stays attached across object lifetimes until it is removed explicitly,
 * which is why subscribers pair these calls in OnEnable and OnDisable. Throw results travel from
 * LevelLogic through these events to GameplayController. Input gestures travel from
 * InputController the same way. The nested classes close UnityEvent over each payload type.
 */
using PaperToss.Configs;
using PaperToss.Consts;
using PaperToss.Data;
using PaperToss.Objects;
using UnityEngine;
using UnityEngine.Events;

namespace PaperToss.Gameplay
{
    public static class GameEvents
    {
        public static readonly UnityEvent SummaryWindowShowed = new UnityEvent();
        public static readonly UnityEvent SummaryWindowClosed = new UnityEvent();
        public static readonly UnityEvent StageCompleted = new UnityEvent();
        public static readonly UnityEvent LevelCompleted = new UnityEvent();
        /// <summary>
        /// Raised by LevelLogic when a throw neither wins nor loses the stage; GameplayController
        /// answers by blocking touch and, after a delay, raising StagePrepareNextShoot.
        /// </summary>
        public static readonly UnityEvent StageThrowHandled = new UnityEvent();
        public static readonly StageConfigEvent StageStarted = new StageConfigEvent();
        /// <summary>
        /// LevelLogic listens here to roll a new wind value and request a new ball before the next
        /// shot.
        /// </summary>
        public static readonly UnityEvent StagePrepareNextShoot = new UnityEvent();
        public static readonly UnityFloatEvent WindForceUpdated = new UnityFloatEvent();
        public static readonly UnityEvent GameContinued = new UnityEvent();
        public static readonly UnityEvent GameplayStarted = new UnityEvent();
        public static readonly UnityEvent FadeIn = new UnityEvent();
        public static readonly UnityEvent FadeOut = new UnityEvent();
        /// <summary>
        /// GameplayController loads the next level when this fires, so a FadeOut must be answered
        /// by FadeOutEnded for levels to advance.
        /// </summary>
        public static readonly UnityEvent FadeInEnded = new UnityEvent();
        public static readonly UnityEvent FadeOutEnded = new UnityEvent();
        /// <summary>
        /// Raised by LevelLogic at stage start with the required and available throw counts, and
        /// after each hit in XFromYAttempts stages with the current hit and attempt counts as well.
        /// </summary>
        public static readonly AttemptStateEvent AttemptUpdate = new AttemptStateEvent();
        /// <summary>
        /// The bool tells whether the throw scored; LevelLogic counts every invocation as one ended
        /// throw.
        /// </summary>
        public static readonly UnityBoolEvent BallHit = new UnityBoolEvent();

        /// <summary>
        /// InputController raises this with the touch position when a qualifying touch begins; the
        /// first press of the process also starts gameplay.
        /// </summary>
        public static readonly UnityVector3Event TouchPressed = new UnityVector3Event();
        public static readonly TouchMovementEvent TouchHolded = new TouchMovementEvent();
        public static readonly TouchMovementEvent TouchReleased = new TouchMovementEvent();
        /// <summary>
        /// Raised each held frame once the vertical drag passes the minimum swipe distance, until
        /// SwipeEnded fires.
        /// </summary>
        public static readonly TouchMovementEvent Swipe = new TouchMovementEvent();
        /// <summary>
        /// Fires at most once per press, either on reaching the maximum drag distance or on release
        /// of a started swipe.
        /// </summary>
        public static readonly TouchMovementEvent SwipeEnded = new TouchMovementEvent();
        public static readonly TouchMovementEvent BallAiming = new TouchMovementEvent();
        public static readonly UnityVector2Event ThrowBall = new UnityVector2Event();
        public static readonly ThrowDataEvent ThrowDataUpdated = new ThrowDataEvent();
        public static readonly StageStatusEvent StageStatusUpdated = new StageStatusEvent();
        public static readonly UnityVector3Event UpdatedBasketTargetPos = new UnityVector3Event();
        public static readonly BallStateEvent BallStateChanged = new BallStateEvent();
        public static readonly UnityEvent BasketReady = new UnityEvent();

        public static readonly UnityAssetTransformEvent ReboundParticleRequest = new UnityAssetTransformEvent();
        public static readonly UnityEvent ToggleBallTrail = new UnityEvent();
        public static readonly UnityEvent ToggleArrowVisibility = new UnityEvent();
        /// <summary>
        /// Carries the current stage config each time a wind value is generated, that is, on every
        /// stage load and every next-shot preparation.
        /// </summary>
        public static readonly StageConfigEvent SpawnNewBallToThrow = new StageConfigEvent();
        public static readonly LayingBallEvent LayingBallRequest = new LayingBallEvent();
        /// <summary>
        /// The int is added to the current stage's rebound count.
        /// </summary>
        public static readonly UnityIntEvent StageReboundsIncrease = new UnityIntEvent();

        /// <summary>
        /// Carries the raw saved level number, not the wrapped number used to pick the level
        /// config.
        /// </summary>
        public static readonly UnityIntEvent LevelLoaded = new UnityIntEvent();
        public static readonly StageConfigEvent RequestStageMapLoad = new StageConfigEvent();

    #region Events
        /// <summary>
        /// Typed wrappers give each payload type its own named event class.
        /// </summary>
        public class UnityAssetTransformEvent : UnityEvent<AssetTransform> { }
        public class UnityVector3Event : UnityEvent<Vector3> { }
        public class UnityVector2Event : UnityEvent<Vector2> { }
        public class UnityFloatEvent : UnityEvent<float> { }
        public class UnityBoolEvent : UnityEvent<bool> { }
        public class UnityIntEvent : UnityEvent<int> { }
        public class TouchMovementEvent : UnityEvent<MovementData> { }
        public class BallStateEvent : UnityEvent<Ball.State> { }
        public class AttemptStateEvent : UnityEvent<AttemptStateUpdate> { }
        public class StageConfigEvent : UnityEvent<StageConfig> { }
        public class LayingBallEvent : UnityEvent<LayingBallProperties> { }
        public class ThrowDataEvent : UnityEvent<StageThrowData> { }
        public class StageStatusEvent : UnityEvent<StageStatus> { }
    #endregion
    }
}
