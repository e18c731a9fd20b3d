using UnityEngine;
using UnityEngine.Events;

namespace DORNEREL.ScriptableVariables
{
    /// <summary>
    /// A value kept in an asset, so objects share it; Set raises ValueChanged with the new value.
    /// </summary>
    public abstract class ScriptableVariable<T> : ScriptableObject
    {
        [SerializeField] private T value;

        public event UnityAction<T> ValueChanged;

        public void Set(T newValue)
        {
            value = newValue;
            ValueChanged?.Invoke(newValue);
        }

        public static implicit operator T(ScriptableVariable<T> variable)
        {
            return variable.value;
        }
    }
}
