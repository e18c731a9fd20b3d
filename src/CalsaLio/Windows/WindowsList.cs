/*
 * Asset listing window prefabs, which WindowFactory maps before the prefabs it loads from
 * Resources.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Windows
{
    [CreateAssetMenu(fileName = "WindowsList", menuName = "CalsaLio/UI/WindowsList", order = 1)]
    public class WindowsList : ScriptableObject
    {
        public List<Window> windows;
    }
}
