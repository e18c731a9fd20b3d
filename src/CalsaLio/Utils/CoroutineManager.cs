using System.Collections;
using UnityEngine;

namespace CalsaLio.Utils
{
    /// <summary>
    /// Runs coroutines for classes that are not MonoBehaviours, on an object of its own.
    /// </summary>
    public static class CoroutineManager
    {
        private static CoroutineRunner runner;

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            if (runner == null)
                runner = new GameObject("[CoroutineManager]").AddComponent<CoroutineRunner>();

            return runner.StartCoroutine(routine);
        }

        private class CoroutineRunner : MonoBehaviour
        {
        }
    }
}
