using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Small helpers for finding and making game objects.
    /// </summary>
    public static class BasicFunctions
    {
        /// <summary>
        /// The first transform of that name anywhere below parent, or null.
        /// </summary>
        public static Transform GetTransformInChildsByName(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    return child;
                }

                var found = GetTransformInChildsByName(child, name);
                if (found)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject CreateContainerIfNotExists(string name)
        {
            var container = GameObject.Find(name);
            if (!container)
            {
                container = new GameObject(name);
            }
            return container;
        }
    }
}
