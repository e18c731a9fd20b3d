/*
 * Serializable string field that resolves to either an inline constant or a StringVariable asset.
 */
using System;
using DORNEREL.ScriptableVariables;

namespace DORNEREL.ReferenceVariables
{
    [Serializable]
    public class StringReference : ReferenceVariable<StringVariable, string>
    {
    }
}
