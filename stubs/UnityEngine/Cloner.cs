// Stand-in for the engine's Instantiate (UnityEngine): a deep copy of a GameObject tree and its components' serialized fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// The clone keeps its local placement under the parent, as every caller asks.
        /// </summary>
        internal static Object Instantiate(Object original, Transform parent, bool activate = true)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.CloneMembers();

            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.transform.SetParent(parent, false);

            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (var field in Serializer.Fields(pair.Key.GetType()))
                    field.SetValue(pair.Value, Serializer.Copy(field.GetValue(pair.Key), field.FieldType, map));
            }

            clone.name = source.name + "(Clone)";
            if (activate) Engine.Activate(clone);
            return map[original];
        }

        /// <summary>
        /// Objects and components are made first and copied once the whole tree is mapped, so a
        /// reference inside the tree points at the clone.
        /// </summary>
        private static GameObject CloneTree(GameObject source, IDictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) {tag = source.tag};
            clone.SetActive(source.activeSelf);
            map[source] = clone;

            if (source.transform is RectTransform rect)
            {
                var cloneRect = clone.AddComponent<RectTransform>();
                cloneRect.sizeDelta = rect.sizeDelta;
            }

            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            map[source.transform] = clone.transform;

            foreach (var component in source.components.Skip(1))
            {
                var copy = (Component) Activator.CreateInstance(component.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[component] = copy;
            }

            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform, false);
            }

            return clone;
        }
    }
}
