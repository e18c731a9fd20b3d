/*
 * ScriptableVariable asset for int values, created through the Data/Int menu entry.
 */
using UnityEngine;

namespace DORNEREL.ScriptableVariables
{
    [CreateAssetMenu(menuName = "Data/Int")]
    public class IntVariable : ScriptableVariable<int>
    {
    }
}
