/*
 * Serializable float field that resolves to either an inline constant or a FloatVariable asset.
 */
using System;
using DORNEREL.ScriptableVariables;

namespace DORNEREL.ReferenceVariables
{
    [Serializable]
    public class FloatReference : ReferenceVariable<FloatVariable, float>
    {
    }
}
