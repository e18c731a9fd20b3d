// Stand-in for the engine's UI components (UnityEngine.UI): Graphic, MaskableGraphic, Image and Button.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// These components only hold values. Unlike Unity's Button, this one ignores pointer clicks,
    /// so onClick runs only when it is invoked.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
        [field: SerializeField] public bool raycastTarget { get; set; } = true;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private float m_FillAmount = 1;

        [field: SerializeField] public Sprite sprite { get; set; }

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [field: SerializeField] public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
    }
}
