/*
 * Serializable wrapper that converts implicitly to TVar. The useConstant flag chooses the result:
 * when set, the wrapper gives the inspector value; otherwise it converts the referenced
 * ScriptableVariable asset to TVar.
 */
using System;
using DORNEREL.ScriptableVariables;
using UnityEngine;

namespace DORNEREL.ReferenceVariables
{
    [Serializable]
    public abstract class ReferenceVariable<T, TVar> where T : ScriptableVariable<TVar>
    {
        [SerializeField] private T reference;
        [SerializeField] private TVar value;
        [SerializeField] private bool useConstant;

        public static implicit operator TVar(ReferenceVariable<T, TVar> variable)
        {
            return variable.useConstant ? variable.value : variable.reference;
        }
    }
}
