namespace UGui
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// While active, the images under it are drawn with SwapMaterial (grey); otherwise with their own.
    /// </summary>
    public class ImageMaterialSwapRecursive : MonoBehaviour
    {
        public Material SwapMaterial;

        private bool _active;

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                foreach (Image image in GetComponentsInChildren<Image>(true))
                    image.material = value ? SwapMaterial : null;
            }
        }
    }
}
