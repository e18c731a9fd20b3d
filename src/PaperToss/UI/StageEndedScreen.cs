/*
 * Plays a sound and a stage-completed animation whenever StageCompleted fires: a backdrop fades
 * in, a success label pops in, and after a pause both fade out together.
 */
using CalsaLio.Utils;
using PaperToss.Consts;
using PaperToss.Gameplay;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PaperToss.UI
{

    public class StageEndedScreen : MonoBehaviour
    {

        private const float DURATION = 0.5f;


        [SerializeField] private Image backShadow;
        [SerializeField] private Image successLabel;
        [SerializeField] private RectTransform successLabelTranform;

        private void OnEnable()
        {
            Reset();
            GameEvents.StageCompleted.AddListener(OnStageCompleted);
        }

        /// <summary>
        /// Sets the backdrop transparent and the label opaque white but at zero scale, so nothing
        /// shows.
        /// </summary>
        private void Reset()
        {
            backShadow.color = Color.clear;
            successLabel.color = Color.white;
            successLabelTranform.localScale = Vector3.zero;
        }

        private void OnStageCompleted()
        {

			HSingleton<AudioController>.Instance.PlaySound(AssetsPaths.STAGE_ENDED_SOUND);
            var seq = DOTween.Sequence();
            seq.Append(DOTween.To(() => backShadow.color, x => backShadow.color = x, Color.white, 0.25f).SetEase(Ease.InCubic)
                       .OnStart(Reset));
            seq.Append(DOTween.To(() => successLabelTranform.localScale, x => successLabelTranform.localScale = x, Vector3.one, DURATION).SetEase(Ease.InOutBounce, 1.4f));
            // Both images take the backdrop's interpolated colour, going from white to clear over
            // 0.5 s after a 0.5 s wait; the whole sequence runs about 1.75 s.
            seq.Append(DOTween.To(() => backShadow.color, x =>
                         {
                             backShadow.color = x;
                             successLabel.color = x;
                         }, Color.clear,
                         DURATION).SetEase(Ease.InCubic).SetDelay(DURATION));
        }

        private void OnDisable()
        {
            GameEvents.StageCompleted.RemoveListener(OnStageCompleted);
        }
    }
}
