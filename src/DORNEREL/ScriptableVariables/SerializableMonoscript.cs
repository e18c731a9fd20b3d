/*
 * Serializable holder for a type-name string that converts implicitly to that string. TypeToString
 * builds such a name from a Type through Type.ToString, and gives an empty string for null.
 */
using System;
using UnityEngine;

namespace DORNEREL.ScriptableVariables
{
    [Serializable]
    public class SerializableMonoscript : ISerializationCallbackReceiver
    {
        [SerializeField] private string name;

        public static implicit operator string(SerializableMonoscript serializableMonoscript) =>
            serializableMonoscript.name;

        public static string TypeToString(Type type) => type == null ? string.Empty : $"{type.ToString()}";

        public void OnAfterDeserialize()
        {
        }

        public void OnBeforeSerialize()
        {
        }
    }
}
