/*
 * Registers named dev actions, optionally under a category and a priority, and removes them by
 * that same name.
 */
using UnityEngine.Events;

namespace CalsaLio.Development.API.Models
{
    public interface IDevCustomActionsModel
    {
        void AddCustomAction(string name, UnityAction action);
        void AddCustomAction(string name, UnityAction action, string category);
        void AddCustomAction(string name, UnityAction action, string category, int priority);
        void RemoveCustomAction(string name);
    }
}
