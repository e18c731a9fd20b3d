/*
 * Fades a list of UI graphics in when the object is enabled, then plays its Animation clip on
 * unscaled time until Hide is called, which fades the graphics out and deactivates the object.
 * OnEnable restores full alpha and calls Show, whose fade-in completes into Play. Hide clears
 * isActive, which ends the playback coroutine, and its fade-out completes into Deactivate. All
 * fades share one sequence field, so starting a fade first finishes the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BravoVio.Template.Tutorial
{
    [RequireComponent(typeof(Animation))]
    public class TutorialBehaviour : MonoBehaviour
    {
        [SerializeField] private List<MaskableGraphic> tutorialComponents;
        [SerializeField] private float fadeTime = 0.5f;

        private bool isActive;
        private Animation anim;
        
        private Sequence fadeSequence;

        private void Awake()
        {
            anim = GetComponent<Animation>();

            if (anim == null)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // Adding the missing alpha takes every graphic to full opacity.
            ResetGraphicAlpha();
            Show();
        }

        private void ResetGraphicAlpha()
        {
            foreach (var graphic in tutorialComponents)
            {
                graphic.color += new Color(0, 0, 0, 1 - graphic.color.a);
            }
        }

        private void Show()
        {
            isActive = true;
            FadeIn();
        }

        public void Hide()
        {
            isActive = false;
            FadeOut();
        }

        private void FadeIn()
        {
            Fade(true, Play);
        }

        private void FadeOut()
        {
            Fade(false, Deactivate);
        }

        private void Fade(bool fadeIn, TweenCallback onComplete = null)
        {
            // Completing and killing the running sequence stops a fade-in and a fade-out from
            // tweening the same graphics at once.
            fadeSequence.Kill(true);

            fadeSequence = DOTween.Sequence();
            // Independent update lets the fades run even when Time.timeScale is zero.
            fadeSequence.SetUpdate(true);
            
            foreach (var graphic in tutorialComponents)
            {
                if (fadeIn)
                {
                    // From() tweens up from alpha 0 to the current alpha, which OnEnable set to 1.
                    fadeSequence.Join(graphic.DOFade(0, fadeTime).From());
                }
                else
                {
                    fadeSequence.Join(graphic.DOFade(0, fadeTime));                    
                }
            }

            fadeSequence.OnComplete(onComplete);
            fadeSequence.Play();
        }

        private void Deactivate()
        {
            gameObject.SetActive(false);
        }

        private void Play()
        {
            StartCoroutine(PlayAnimationUnscaled());
        }

        private IEnumerator PlayAnimationUnscaled()
        {
            anim.Play();

            var currentTime = 0.0f;
            var clipLength = anim.clip.length;

            var animationState = anim[anim.clip.name];
            
            // Drives the clip by hand from unscaled time, so a 2 s clip after 0.5 s of frames sits
            // at normalizedTime 0.25. Min holds the time at the clip end, where a looping clip
            // restarts from 0.
            while (anim.isPlaying && isActive)
            {
                currentTime = Mathf.Min(clipLength, currentTime + Time.unscaledDeltaTime);

                var step = (currentTime / clipLength);
                
                animationState.normalizedTime = step;
                
                if (currentTime >= clipLength && animationState.wrapMode == WrapMode.Loop)
                {
                    currentTime = 0.0f;
                }

                yield return new WaitForEndOfFrame();
            }

            anim.Stop();
        }
    }
}
