namespace Util
{
    using UnityEngine;

    /// <summary>
    /// Makes objects from the Resources prefabs.
    /// </summary>
    public static class ResourceHelper
    {
        /// <summary>
        /// A new instance of the prefab at inPath, given by its component T; null when there is no such prefab.
        /// </summary>
        public static T Load<T>(string inPath) where T : Component
        {
            GameObject prefab = Resources.Load<GameObject>(inPath);
            if (prefab == null)
                return null;
            return Object.Instantiate(prefab).GetComponent<T>();
        }
    }

    /// <summary>
    /// The game's text helpers.
    /// </summary>
    public static class TextUtil
    {
    }
}
