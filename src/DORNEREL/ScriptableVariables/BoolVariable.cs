/*
 * ScriptableVariable asset for bool values, created through the Data/Bool menu entry.
 */
using UnityEngine;

namespace DORNEREL.ScriptableVariables
{
    [CreateAssetMenu(menuName = "Data/Bool")]
    public class BoolVariable : ScriptableVariable<bool>
    {
        
    }
}
