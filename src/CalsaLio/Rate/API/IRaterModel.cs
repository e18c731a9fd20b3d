/*
 * A flag that records rating, and a call that opens the rating page.
 */
using UnityEngine.Events;

namespace CalsaLio.Rate.API
{
    public interface IRaterModel
    {
        bool IsRated { get; set; }
        
        void OpenRatingPage();
    }
}
