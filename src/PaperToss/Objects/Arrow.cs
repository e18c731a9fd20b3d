/*
 * Rotates an aiming arrow toward a point at the basket target's height whose x follows the
 * player's drag, while the ball is being aimed. Event handlers set the point and the visibility,
 * Update re-aims each frame while shown, and the saved arrow setting gates visibility so the arrow
 * never shows when the player has disabled it.
 */
using PaperToss.Gameplay;
using UnityEngine;

namespace PaperToss.Objects
{
    [DisallowMultipleComponent]
    public class Arrow : MonoBehaviour
    {
        private const float MIN_ROT_Z = 0;
        private const float MAX_ROT_Z = 180;
        private float basketTargetYPos;
        private bool configEnable;
        private Vector3 lookingPoint;
        private Camera mainCam;
        /// <summary>
        /// Found among this object's children in OnEnable, before Visible is first used.
        /// </summary>
        private new Renderer renderer;

        private bool Visible
        {
            get => renderer.enabled;
            // The setter ANDs with the saved setting, so setting true shows the arrow only when
            // the player has it enabled.
            set => renderer.enabled = configEnable && value;
        }

        private Camera MainCam
        {
            get
            {
                // Camera.main is cached on first use and looked up again only if the cached camera
                // becomes null.
                if (mainCam == null)
                    mainCam = Camera.main;
                return mainCam;
            }
        }

        private void OnEnable()
        {
            renderer = GetComponentInChildren<Renderer>();
            Visible = false;

            GameEvents.BallStateChanged.AddListener(OnBallStateChanged);
            GameEvents.BallAiming.AddListener(OnBallAiming);
            GameEvents.UpdatedBasketTargetPos.AddListener(OnUpdatedBasketTargetPos);
            GameEvents.ToggleArrowVisibility.AddListener(OnToggleArrowVisibility);

            configEnable = SaveController.IsArrowEnabled();
        }

        private void OnToggleArrowVisibility()
        {
            configEnable = SaveController.IsArrowEnabled();
            // Can only hide the arrow, never show it; it reappears on the next aiming event if the
            // setting is on.
            Visible &= configEnable;
        }

        private void OnUpdatedBasketTargetPos(Vector3 targetPos)
        {
            basketTargetYPos = targetPos.y;
        }

        private void OnBallStateChanged(Ball.State newState)
        {
            switch (newState)
            {
                case Ball.State.FlyingUp:
                    // Launching the ball hides the arrow; other states leave it unchanged.
                    Visible = false;
                    break;
            }
        }

        private void OnBallAiming(MovementData movement)
        {
            Visible = true;
            // The drag end is treated as a screen point; only its world x is kept and y is the
            // last reported basket target height.
            var newPos = new Vector2(MainCam.ScreenToWorldPoint(movement.EndPos).x, basketTargetYPos);
            SetLookingPoint(newPos);
        }

        private void OnDisable()
        {
            GameEvents.BallAiming.RemoveListener(OnBallAiming);
            GameEvents.BallStateChanged.RemoveListener(OnBallStateChanged);
            GameEvents.UpdatedBasketTargetPos.RemoveListener(OnUpdatedBasketTargetPos);
            GameEvents.ToggleArrowVisibility.RemoveListener(OnToggleArrowVisibility);
        }

        private void Update()
        {
            if(Visible)
                UpdateLookingPoint();
        }

        private void UpdateLookingPoint()
        {
            var aimDir = (lookingPoint - transform.position);
            aimDir.Normalize();
            // The angle is clamped to 0..180 degrees, so the arrow never points below horizontal;
            // a target down-left at -135 degrees clamps to 0, giving a z-rotation of -90, while
            // straight up at 90 gives 0.
            var angle = Mathf.Max(Mathf.Min(Mathf.Atan2(aimDir.y, aimDir.x) * Mathf.Rad2Deg, MAX_ROT_Z), MIN_ROT_Z);
            transform.rotation = Quaternion.Euler(0, 0, angle - 90);
        }

        private void SetLookingPoint(Vector3 newPos)
        {
            lookingPoint = newPos;
            UpdateLookingPoint();
        }
        
        public void SetStartX(float newX)
        {
            // Only x changes; y and z keep their current values.
            var newPos = transform.position;
            newPos.x = newX;
            transform.position = newPos;
        }
    }
}
