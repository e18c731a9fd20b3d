using System.Collections.Generic;
using System.Linq;
using CalsaLio.Development.API.Models;
using CalsaLio.Utils.Extensions;
using UnityEngine.Events;

namespace CalsaLio.Development.Implementation
{
    /// <summary>
    /// The debug panel's custom actions, grouped by category and ordered by priority; adding a name
    /// again replaces the action of that name.
    /// </summary>
    public class DevCustomActionsModel : IDevCustomActionsModel
    {
        private const string DEFAULT_CATEGORY = "Default";

        private readonly List<(string name, UnityAction action, string category, int priority)> actions =
            new List<(string, UnityAction, string, int)>();

        public ILookup<string, string> ActionsByCategory => actions
            .OrderBy(a => a.category).ThenBy(a => a.priority)
            .ToLookup(a => a.category, a => a.name);

        public void AddCustomAction(string name, UnityAction action)
        {
            AddCustomAction(name, action, DEFAULT_CATEGORY);
        }

        public void AddCustomAction(string name, UnityAction action, string category)
        {
            AddCustomAction(name, action, category, 0);
        }

        public void AddCustomAction(string name, UnityAction action, string category, int priority)
        {
            RemoveCustomAction(name);
            actions.Add((name, action, category, priority));
        }

        public void RemoveCustomAction(string name)
        {
            actions.RemoveAll(a => a.name == name);
        }

        /// <summary>
        /// Runs the action of that name, as its button on the panel does; false when there is none.
        /// </summary>
        public bool RunCustomAction(string name)
        {
            var found = actions.FindIndex(a => a.name == name);
            if (found < 0)
                return false;

            actions[found].action.Dispatch();
            return true;
        }
    }
}
