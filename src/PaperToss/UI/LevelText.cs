/*
 * Shows a "Level X-Y" label that animates in each time a stage starts and hides when the summary
 * window appears. On enable it starts hidden. On screens with an unsafe top band, it moves down by
 * that band's height in canvas units, less 50.
 */
using DG.Tweening;
using CalsaLio.Utils.Extensions;
using PaperToss.Gameplay;
using TMPro;
using UnityEngine;

namespace PaperToss.UI
{
    public class LevelText : MonoBehaviour
    {
        private const float SHIFT_VALUE = -50f;
        private int levelNr;
        private int stageNr;
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private RectTransform textTransform;

        private void OnEnable()
        {
			text.enabled = false;
			
            var canvasRectTransform = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
            var scaleFactor = canvasRectTransform.rect.height / Screen.height;
            var topPixels = Screen.height - Screen.safeArea.y - Screen.safeArea.height;
			
            if( topPixels > 0f)
            {
                // For a 100-pixel band at scale 0.5 this gives 50 - 50 = 0, leaving y at 0.
                var positionY = topPixels * scaleFactor + SHIFT_VALUE;
				textTransform.anchoredPosition = textTransform.anchoredPosition.Modify(y: -positionY);
            }
			
			Hide();
            GameEvents.StageStarted.AddListener(OnStageStarted);
            GameEvents.SummaryWindowShowed.AddListener(Hide);
        }

        private void OnDisable()
        {
            GameEvents.StageStarted.RemoveListener(OnStageStarted);
            GameEvents.SummaryWindowShowed.RemoveListener(Hide);
        }

        private void OnStageStarted(Configs.StageConfig cfg)
        {
            levelNr = SaveController.GetCurrentLevel();
            // The stage shown is one above the saved value, so a saved 0 displays as Level N-1.
            stageNr = SaveController.GetCurrentStage() + 1;
            UpdateText();
			// The label becomes visible at once, but its new text only appears at the scale peak,
			// 0.2 s later.
			text.enabled = true;
        }

		private void Hide()
		{
			text.enabled = false;
		}

        private void UpdateText()
        {
            var seq = DOTween.Sequence();
            seq.Append(textTransform.DOScale(0.1f, 0.1f)
                                    .SetEase(Ease.InBounce));
            seq.Append(textTransform.DOScale(1.3f, 0.1f)
                                    .SetEase(Ease.OutBounce)
                                    .OnComplete(() => text.text = $"Level {levelNr}-{stageNr}"));
            seq.Append(textTransform.DOScale(1f, 0.1f)
                                    .SetEase(Ease.InBounce));
        }
    }
}
