/*
 * Base class for time-driven animations: FixedUpdate advances them in fixed steps and passes the
 * subclass a 0–1 progress value. Restart, which OnEnable calls when playOnStart is set, rewinds
 * progress and plays any attached particle system. On completion the final pose is applied and
 * particles stop. The object is then either destroyed through the UI controller or this component
 * disables itself.
 */
using System;
using CalsaLio.Utils;
using PaperToss.Configs;
using PaperToss.Gameplay;
using UnityEngine;

namespace PaperToss.Objects
{
    [DisallowMultipleComponent]
    [ExecuteInEditMode]
    public abstract class MonoAnimation : MonoBehaviour
    {
        public bool animCompleted;
        private float animationProgress;

        [SerializeField] private bool playOnStart;
        [SerializeField] private bool loopAnim;

        [SerializeField] public CanvasSpriteAnimationProperties config;

        protected virtual void OnEnable()
        {
            if (playOnStart) Restart();
        }

        private void FixedUpdate()
        {
            if (animCompleted)
            {
                UpdateAnimation(1);
                var particle = GetComponent<ParticleSystem>();
                if (particle != null) particle.Stop();
                if (config.destroyOnEnd)
                    StartCoroutine(HSingleton<UIController>.Instance.DestroyInNextFrame(gameObject));
                else
                    enabled = false;
            }
            else
            {
                var percentOfAnimCompleted = animationProgress / config.animationDuration;
                // Counts as finished within 0.05 of the end: with a 1 s duration and 0.02 s steps,
                // progress 0.96 already completes.
                animCompleted = Math.Abs(percentOfAnimCompleted - 1) < 0.05f;

                if (animCompleted && loopAnim)
                {
                    // Looping wraps the excess back: 0.96 becomes -0.04, which is clamped to 0
                    // below.
                    percentOfAnimCompleted -= 1;
                    animationProgress -= config.animationDuration;
                }

                UpdateAnimation(Mathf.Clamp(percentOfAnimCompleted, 0, 1));
                animationProgress += Time.fixedDeltaTime;
            }
        }

        public void Restart()
        {
            animationProgress = 0;
            animCompleted = false;
            enabled = true;
            UpdateAnimation(0);
            var particle = GetComponent<ParticleSystem>();
            if (particle != null) particle.Play();
        }

        public abstract void UpdateAnimation(float percentOfAnimCompleted);
    }
}
