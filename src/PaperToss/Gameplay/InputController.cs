/*
 * Turns raw touches into gameplay gesture events once per frame. It tracks the last touch whose x
 * lies within the horizontal margins. A new touch records the start point. Held frames report the
 * offset from it as MovementData, and a swipe starts and ends at fractions of screen height. Every
 * event requires the tracked point to sit in the safe area and the margins, the pointer to be off
 * UI, and EnableTouch to be set.
 */
using System.Linq;
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PaperToss.Gameplay
{
    [DisallowMultipleComponent]
    public class InputController : HSingleton<InputController>
    {
        private const float MIN_INPUT_POS = 0;
        private const float MAX_INPUT_POS = 0.7f;
        /// <summary>
        /// Accepted x range is 15% to 85% of screen width; on a 1080-wide screen that is pixels 162
        /// to 918.
        /// </summary>
        private const float X_INPUT_MARGIN = 0.15f;
        /// <summary>
        /// Swipe thresholds are fractions of screen height: on a 1920-high screen the swipe starts
        /// at 192 and ends at 384 pixels of vertical drag.
        /// </summary>
        private const float MIN_SWIPE_DISTANCE_PERCENT = 0.1f;
        private const float MAX_SWIPE_DISTANCE_PERCENT = 0.2f;

        /// <summary>
        /// Only updated while a qualifying touch exists, so after release it keeps the last held
        /// position and the release frame reports the final drag.
        /// </summary>
        private Vector3 inputPos;
        private Vector3 inputStartPos;

        private float maxDragDistance;
        private float minDragDistance;
        private MovementData movementData;

        private System.Func<Touch, bool> fitInXAxis = touch =>
            touch.position.x / Screen.width >= X_INPUT_MARGIN &&
            touch.position.x / Screen.width <= (1 - X_INPUT_MARGIN);

        private System.Func<Touch, bool> justBegan = touch => touch.phase == TouchPhase.Began;

        private bool wasTouch;

        private bool GestureStarted { get; set; }
        private bool GestureEnded { get; set; }
        public bool EnableTouch { get; set; }

        public bool IsTouch => Input.touchCount > 0 && Input.touches.Any(fitInXAxis) && IsTouchEnabled;
        public bool IsTouchUp => Input.GetMouseButtonUp(0) && IsTouchEnabled;

        /// <summary>
        /// True when a touch began this frame and at least one touch that began lies within the
        /// horizontal margins.
        /// </summary>
        public bool IsTouchDown => Input.touches.Any(justBegan) && Input.touches.Where(justBegan).Any(fitInXAxis) && IsTouchEnabled;

        private bool IsTouchEnabled => IsMouseInSafeArea && !IsMouseOverUi && EnableTouch;

        /// <summary>
        /// Uses the mouse position rather than the tracked touch; any UI raycast hit blocks input,
        /// and without an EventSystem nothing is treated as UI.
        /// </summary>
        private bool IsMouseOverUi
        {
            get
            {
                if (EventSystem.current == null)
                {
                    return false;
                }

                PointerEventData cursor = new PointerEventData(EventSystem.current)
                {
                    position = Input.mousePosition
                };
                var results = new System.Collections.Generic.List<RaycastResult>();
                EventSystem.current.RaycastAll(cursor, results);
                return results.Count > 0;
            }
        }

        private bool IsMouseInSafeArea => Screen.safeArea.Contains(inputPos) && inputPos.x / Screen.width >= X_INPUT_MARGIN &&
                                          inputPos.x / Screen.width <= (1 - X_INPUT_MARGIN);

        private void UpdateCurInputPos()
        {
            // With several qualifying fingers, the last one in Unity's touch list is the one
            // followed.
            bool touchesActive = Input.touchCount > 0 && Input.touches.Any(fitInXAxis);

            if (touchesActive)
            {
                inputPos = Input.touches.Last(fitInXAxis).position;
            }
        }

        private void OnEnable()
        {
            // Computed once when enabled, so later screen size changes do not alter the
            // thresholds.
            minDragDistance = Screen.height * MIN_SWIPE_DISTANCE_PERCENT;
            maxDragDistance = Screen.height * MAX_SWIPE_DISTANCE_PERCENT;
            EnableTouch = true;
        }

        private void Update()
        {
            UpdateCurInputPos();

            // Updated before the branches so that hold, swipe and release listeners all see this
            // frame's offset.
            movementData.movement = inputPos - inputStartPos;
            if (IsTouchDown)
            {
                GestureStarted = false;
                GestureEnded = false;
                inputStartPos = inputPos;
                movementData.startPos = inputStartPos;
                GameEvents.TouchPressed.Invoke(inputStartPos);
            }
            else if (IsTouch)
            {
                // Latches: a drag of 200 pixels against a 192 minimum sets it, and it stays set
                // even if the finger moves back, until the next press.
                GestureStarted |= Mathf.Abs(inputPos.y - inputStartPos.y) >= minDragDistance;
                if (GestureStarted && !GestureEnded)
                {
                    GameEvents.Swipe.Invoke(movementData);
                }

                // GestureEnded stops this from firing more than once, even if the drag stays
                // beyond the maximum.
                if (Mathf.Abs(inputPos.y - inputStartPos.y) >= maxDragDistance && !GestureEnded)
                {
                    GameEvents.SwipeEnded.Invoke(movementData);
                    GestureEnded = true;
                }

                GameEvents.TouchHolded.Invoke(movementData);
            }
            else if (wasTouch)
            {
                // A release before the maximum distance still closes a swipe that has started, so
                // listeners always get a SwipeEnded.
                if (GestureStarted && !GestureEnded)
                {
                    GameEvents.SwipeEnded.Invoke(movementData);
                    GestureEnded = true;
                }

                GameEvents.TouchReleased.Invoke(movementData);
            }

            // Computed after the branches, so the release branch runs on exactly one frame once
            // the touch stops qualifying; this includes EnableTouch being switched off or the
            // finger leaving the margins.
            wasTouch = IsTouchDown || IsTouch;
        }
    }
}
