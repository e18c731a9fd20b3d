/*
 * Serializable int field that resolves to either an inline constant or an IntVariable asset.
 */
using System;
using DORNEREL.ScriptableVariables;

namespace DORNEREL.ReferenceVariables
{
    [Serializable]
    public class IntReference : ReferenceVariable<IntVariable, int>
    {
    }
}
