/*
 * Extension methods that instantiate a prefab under a parent and then name it or set its local
 * position and scale, plus a get-or-add for components.
 */
using UnityEngine;

namespace VeltaVan
{
    /// <summary>
    /// Shortcuts for making objects from prefabs and for components.
    /// </summary>
    public static class UnityExtension
    {
        public static GameObject Instance(this GameObject prefab, Transform parent, string name)
        {
            // Passing false for worldPositionStays keeps the prefab's local position, rotation and
            // scale relative to the new parent instead of its world placement.
            GameObject go = Object.Instantiate(prefab, parent, false);
            go.name = name;
            return go;
        }

        /// <summary>
        /// Position and scale are local to the parent.
        /// </summary>
        public static GameObject Instance(this GameObject prefab, Transform parent, Vector3 position, Vector3 scale)
        {
            GameObject go = Object.Instantiate(prefab, parent, false);
            go.transform.localPosition = position;
            go.transform.localScale = scale;
            return go;
        }

        public static GameObject Instance(this GameObject prefab, Transform parent, Vector3 position, Vector3 scale, string name)
        {
            GameObject go = Instance(prefab, parent, position, scale);
            go.name = name;
            return go;
        }

        /// <summary>
        /// Returns the T already on the object, or adds one when there is none, so repeated calls
        /// never add a second T.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }
    }
}
