/*
 * Loading overlay control: the TryShow overloads take an optional full-fade flag and a custom hide
 * duration, and TryHide asks for it to hide.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CalsaLio.AsyncLoader
{
    public interface IAsyncLoaderModel 
    {
        void TryShow(bool fullFade, float customHideDuration);
        void TryShow(bool fullFade = false);
        void TryShow(float customHideDuration);
        void TryHide();
    }
}
