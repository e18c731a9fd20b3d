/*
 * Marks the canvas whose own transform becomes the parent of every window that WindowModel shows.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Windows
{
    [RequireComponent(typeof(Canvas))]
    public class WindowCanvas : MonoBehaviour
    {
        public Transform WindowParent => transform;
    }
}
