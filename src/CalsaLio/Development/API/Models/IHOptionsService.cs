using SRDebugger.Internal;
using SRDebugger.Services;
using SRF;
using UnityEngine.Events;

namespace CalsaLio.Development.API.Models
{
    //Added to sort values and add more custom methods
    //Use with SROptions module
    public interface IHOptionsService : IOptionsService
    {
        /// <summary>
        /// Adds a named button to the debug options; category and sortPriority control where it is
        /// placed.
        /// </summary>
        void AddActionOption(string name, UnityAction action);
        void AddActionOption(string name, UnityAction action, string category);

        void AddActionOption(string name, UnityAction action, string category, int sortPriority);

        void RemoveActionOption(string name);

        /// <summary>
        /// Removes every registered option.
        /// </summary>
        void RemoveAllOptions();
    }
}
