/*
 * Serializable bool field that resolves to either an inline constant or a BoolVariable asset.
 */
using System;
using DORNEREL.ScriptableVariables;

namespace DORNEREL.ReferenceVariables
{
    [Serializable]
    public class BoolReference : ReferenceVariable<BoolVariable, bool>
    {
    }
}
