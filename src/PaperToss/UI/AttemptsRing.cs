/*
 * Ring widget for stages that use the X-from-Y-attempts logic. It pops in when such a stage
 * starts, and hides instantly for other stage types and on level completion. On each attempt
 * update it animates three fill layers and a remaining-throws counter. Its vertical position is
 * set on enable from the gap between the screen top and the safe area, converted into canvas
 * units.
 */
using PaperToss.Configs;
using PaperToss.Consts;
using PaperToss.Gameplay;
using DG.Tweening;
using CalsaLio.Utils.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PaperToss.UI
{

    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(RectTransform))]
    public class AttemptsRing : MonoBehaviour
    {

        /// <summary>
        /// Extra offset, in canvas units, added below the unsafe top band.
        /// </summary>
        private const float BASIC_VALUE = 90f;

        private const float SHOW_HIDE_ANIM_DURATION = 0.3f;
        private const float VALUE_CHANGE_DURATION = 0.3f;
        private const float VALUE_CHANGE_DELAY = 0.1f;

        private int hitTimes;
        private int requiredThrows;
        private bool showed;

        [SerializeField] private RectTransform rectTransform;
        [SerializeField] private Canvas canvasRoot;
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private RectTransform textTransform;
        [SerializeField] private Image fillHittedImage;
        [SerializeField] private Image fillRequiredImage;
        [SerializeField] private Image fillThrowedImage;

        private void OnEnable()
        {
            rectTransform.localScale = Vector3.zero;
            
            var canvasRectTransform = canvasRoot.GetComponent<RectTransform>();
			var scaleFactor = canvasRectTransform.rect.height / Screen.height;
            // Pixels above the safe area: a screen height of 2400 with a safe area starting at y 0
            // and 2300 tall leaves 100.
            var topPixels = Screen.height - Screen.safeArea.y - Screen.safeArea.height;

            // With a canvas 1200 units tall, scaleFactor is 0.5, so the ring sits at y -(50 + 90)
            // = -140.
            var positionY = topPixels * scaleFactor + BASIC_VALUE;
            rectTransform.anchoredPosition = rectTransform.anchoredPosition.Modify(y: -positionY);
            
            GameEvents.StageStarted.AddListener(OnStageStarted);
            GameEvents.AttemptUpdate.AddListener(OnAttemptsUpdate);
            GameEvents.LevelCompleted.AddListener(Hide);
        }

        private void OnDisable()
        {
            GameEvents.StageStarted.RemoveListener(OnStageStarted);
            GameEvents.AttemptUpdate.RemoveListener(OnAttemptsUpdate);
            GameEvents.LevelCompleted.RemoveListener(Hide);
        }

        private void Hide()
        {
            Show(false);
        }

        private void OnStageStarted(StageConfig cfg)
        {
            // Non-attempt stages hide with zero duration; attempt stages grow in over 0.3 s.
            Show(cfg.GetLogicProperties().logicType == StageLogicName.XFromYAttempts, cfg.GetLogicProperties().logicType != StageLogicName.XFromYAttempts);
            UpdateText(cfg.GetLogicProperties().availableThrows);
        }


        private void Show(bool show, bool instantly = false)
        {
            // The tween target is the opposite of the current state, and showed only flips when
            // the tween completes.
            if (show == showed) return;
            DOTween.To(() => rectTransform.localScale, x =>
                       {
                         rectTransform.localScale = x;

                       }, showed ? Vector3.zero : Vector3.one, instantly ? 0f : SHOW_HIDE_ANIM_DURATION)
                   .SetEase(Ease.InOutBounce)
                   .OnComplete(() => showed = show);
        }

        private void UpdateText(int value)
        {
            var seq = DOTween.Sequence();
            // Shrinks the label, swaps its text at the 1.3 peak, then settles at scale 1; each
            // step lasts 0.1 s.
            seq.Append(textTransform.DOScale(VALUE_CHANGE_DELAY, VALUE_CHANGE_DELAY)
                                    .SetEase(Ease.InBounce));
            seq.Append(textTransform.DOScale(1.3f, VALUE_CHANGE_DELAY)
                                    .SetEase(Ease.OutBounce)
                                    .OnComplete(() => text.text = value.ToString()));
            seq.Append(textTransform.DOScale(1f, VALUE_CHANGE_DELAY)
                                    .SetEase(Ease.InBounce));
        }

        private void OnAttemptsUpdate(AttemptStateUpdate state)
        {
            // The first update of a stage, before any throw, sets the fills without animation.
            var initial = state.throwed == 0;

            // The three layers start 0, 0.1 and 0.2 s apart. For 10 throws, 3 required, 4 thrown
            // and 2 hit, this fill is (4 + 1) / 10 = 0.5, the next is 0.4 and the last is 0.2.
            DOTween.To(() => fillRequiredImage.fillAmount, x => fillRequiredImage.fillAmount = x, ((float)state.throwed + (state.required - state.hitted)) / state.allThrows, initial ? 0f : VALUE_CHANGE_DURATION).SetDelay(0f).SetEase(Ease.OutBack, 1.2f);
            DOTween.To(() => fillHittedImage.fillAmount, x => fillHittedImage.fillAmount = x, (float)state.throwed / state.allThrows, initial ? 0f : VALUE_CHANGE_DURATION).SetDelay(initial ? 0 : VALUE_CHANGE_DELAY).SetEase(Ease.OutBack, 1.2f);
            DOTween.To(() => fillThrowedImage.fillAmount, x => fillThrowedImage.fillAmount = x, ((float)state.throwed - state.hitted) / state.allThrows, initial ? 0f : VALUE_CHANGE_DURATION).SetDelay(initial ? 0 : 0.2f).SetEase(Ease.OutBack, 1.2f);

            // The counter shows throws left, 6 in that example.
            UpdateText(state.allThrows - state.throwed);
        }
    }
}
