// Stand-in for the engine's UI event system (UnityEngine.EventSystems): the current EventSystem and pointer clicks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    /// <summary>
    /// The scene's EventSystem is current while enabled; without one, current is null.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        private void OnEnable() => current = this;

        private void OnDisable()
        {
            if (current == this) current = null;
        }

        /// <summary>
        /// Every active graphic that takes raycasts and whose screen rectangle holds the position;
        /// a canvas fills the screen, its centre at the screen's centre.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            var centre = new Vector2(Screen.width, Screen.height) / 2;
            foreach (var graphic in FindObjectsOfType<Graphic>().Where(g => g.enabled && g.raycastTarget))
            {
                var rect = ((RectTransform) graphic.transform).rect;
                var scale = graphic.transform.lossyScale;
                var offset = eventData.position - centre - (Vector2) graphic.transform.position;
                if (new Rect(rect.x * scale.x, rect.y * scale.y, rect.width * scale.x, rect.height * scale.y).Contains(offset))
                    raycastResults.Add(new RaycastResult {gameObject = graphic.gameObject});
            }
        }
    }
}
