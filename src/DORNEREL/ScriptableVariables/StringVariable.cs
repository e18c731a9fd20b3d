/*
 * ScriptableVariable asset for string values, created through the Data/String menu entry.
 */
using System;
using UnityEngine;

namespace DORNEREL.ScriptableVariables
{
    [CreateAssetMenu(menuName = "Data/String")]
    public class StringVariable : ScriptableVariable<string>
    {
    }
}
