/*
 * Instantiates window prefabs by their component type. On Awake it maps each exact Window type to
 * one prefab, reading the serialized WindowsList before every Window loadable from Resources. A
 * later prefab of an already mapped type is logged and ignored. CreateWindow clones the prefab
 * under the model's windows parent, lets an injected IWindowConstructor configure it, and wraps
 * the result so it can be shown.
 */
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace CalsaLio.Windows.Factory
{
    public class WindowFactory : View
    {
        [Inject]
        private IWindowModel windowModel;
        [Inject]
        private IInjectionBinder injectionBinder;
        [SerializeField]
        private WindowsList windowsList;

        private readonly Dictionary<Type, Window> prefabTypeMap = new Dictionary<Type, Window>();

        protected override void Awake()
        {
            CachePrefabs(windowsList.windows);
            CachePrefabs(Resources.LoadAll<Window>(string.Empty));

            base.Awake();
        }

        private void CachePrefabs(IEnumerable<Window> prefabs)
        {
            foreach (var prefab in prefabs)
            {
                if (prefab == null)
                    continue;

                var windowType = prefab.GetType();

                if (prefabTypeMap.ContainsKey(windowType))
                {
                    Debug.LogErrorFormat("[Windows] Window prefab of type: '{0}' already cached. Check for duplicates.", windowType);
                }
                else
                {
                    prefabTypeMap.Add(windowType, prefab);
                }
            }
        }

        public WindowFactoryData<T> CreateWindow<T>() where T : Window
        {
            return CreateWindow<T, NullWindowConstructor<T>>();
        }

        public WindowFactoryData<T> CreateWindow<T, U>() where T : Window where U : IWindowConstructor<T>, new()
        {
            return CreateWindow<T, U>(new U());
        }

        public WindowFactoryData<T> CreateWindow<T, U>(U constructor) where T : Window where U : IWindowConstructor<T>
        {
            var type = typeof(T);
            // The lookup uses the exact type T, so a prefab whose component is a subclass of T is
            // not found when asking for T.
            var prefab = prefabTypeMap.ContainsKey(type) ? (T)prefabTypeMap[type] : null;
            var windowInstance = prefab != null ? UnityEngine.Object.Instantiate(prefab, windowModel.WindowsParent, false) : null;

            if (windowInstance != null)
            {
                // Injection fills the constructor's injected members before Construct uses them on
                // the new instance.
                injectionBinder.injector.Inject(constructor, false);
                constructor.Construct(windowInstance);
            }
            else
            {
                Debug.LogErrorFormat("[Windows] Window prefab of type: '{0}' not found.", type);
            }

            // This is returned even when no prefab exists; its Instance is then null and its Show
            // does nothing.
            return new WindowFactoryData<T>(windowInstance, windowModel);
        }
    }
}
