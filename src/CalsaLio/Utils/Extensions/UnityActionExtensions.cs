using UnityEngine.Events;

namespace CalsaLio.Utils.Extensions
{
    /// <summary>
    /// Invokes an action that may have no listeners.
    /// </summary>
    public static class UnityActionExtensions
    {
        public static void Dispatch(this UnityAction action)
        {
            action?.Invoke();
        }

        public static void Dispatch<T>(this UnityAction<T> action, T arg)
        {
            action?.Invoke(arg);
        }
    }
}
