namespace Util
{
    using UnityEngine;

    /// <summary>
    /// The game's frameworks (the tutorial, ...): components of one object, each added when first asked for.
    /// A message sent to it (SendMessage) reaches every framework.
    /// </summary>
    public class FrameworkManager : MonoBehaviour
    {
        private static FrameworkManager _instance;

        public static FrameworkManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GameObject("FrameworkManager").AddComponent<FrameworkManager>();
                return _instance;
            }
        }

        public static T GetFramework<T>() where T : Component
        {
            T framework = Instance.GetComponent<T>();
            if (framework == null)
                framework = Instance.gameObject.AddComponent<T>();
            return framework;
        }
    }
}
