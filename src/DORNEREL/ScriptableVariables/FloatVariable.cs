/*
 * ScriptableVariable asset for float values, created through the Data/Float menu entry.
 */
using UnityEngine;

namespace DORNEREL.ScriptableVariables
{
    [CreateAssetMenu(menuName = "Data/Float")]
    public class FloatVariable : ScriptableVariable<float>
    {
    }
}
