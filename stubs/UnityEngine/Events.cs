// Stand-in for the engine's events (UnityEngine.Events): UnityAction delegates and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<in T0>(T0 arg0);

    public delegate void UnityAction<in T0, in T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners run in the order they were added; one removed while the event runs still runs this time.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray()) listener();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (var listener in listeners.ToArray()) listener(arg0);
        }
    }
}
