using UnityEngine;

namespace CalsaLio.Utils.Extensions
{
    public static class VectorExtensions
    {
        /// <summary>
        /// A copy with the given components replaced, e.g. v.Modify(y: 2).
        /// </summary>
        public static Vector2 Modify(this Vector2 vector, float? x = null, float? y = null)
        {
            return new Vector2(x ?? vector.x, y ?? vector.y);
        }
    }
}
