namespace UGui
{
    using System;
    using UnityEngine;

    /// <summary>
    /// A panel that CanvasControl opens from its prefab: BeforeOpen, shown on top, AfterOpen; closing runs
    /// BeforeClose, removes it, then AfterClose and the callback. Its own Canvas is sorted by CanvasControl.
    /// </summary>
    public class BaseUiPanel : MonoBehaviour
    {
        private Canvas _panelCanvas;

        /// <summary>
        /// Called after each re-sort, once this panel's order is set.
        /// </summary>
        public event Action OnAfterResorted;

        public Canvas PanelCanvas
        {
            get
            {
                if (_panelCanvas == null)
                {
                    _panelCanvas = GetComponent<Canvas>();
                    if (_panelCanvas == null)
                        _panelCanvas = gameObject.AddComponent<Canvas>();
                    _panelCanvas.overrideSorting = true;
                }
                return _panelCanvas;
            }
        }

        public int GetSortOrder()
        {
            return PanelCanvas.sortingOrder;
        }

        public virtual void BeforeOpen() { }

        public virtual void AfterOpen() { }

        public virtual void BeforeClose() { }

        public virtual void AfterClose() { }

        /// <summary>
        /// Called on the open panels when another panel has been shown over them.
        /// </summary>
        public virtual void AfterOtherPanelShow() { }

        /// <summary>
        /// The back key closes the top panel.
        /// </summary>
        public virtual void OnBackButtonClicked()
        {
            ClosePanel();
        }

        public virtual void ClosePanel(Action inCallback = null)
        {
            BeforeClose();
            CanvasControl.Instance.RemovePanel(this);
            AfterClose();
            if (inCallback != null)
                inCallback();
        }

        /// <summary>
        /// Puts the panel's particle renderers just above its canvas, so they draw over it.
        /// </summary>
        protected virtual void ParticleRendererResort()
        {
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
                CanvasControl.ParticleRendererResort(particle.gameObject, gameObject.layer, PanelCanvas.sortingLayerName, PanelCanvas.sortingOrder + 1);
        }

        /// <summary>
        /// CanvasControl gives the panel its sort order.
        /// </summary>
        public void SetSortOrder(Canvas inRootCanvas, int inOrder)
        {
            PanelCanvas.sortingLayerID = inRootCanvas.sortingLayerID;
            PanelCanvas.sortingLayerName = inRootCanvas.sortingLayerName;
            PanelCanvas.sortingOrder = inOrder;
            ParticleRendererResort();
            if (OnAfterResorted != null)
                OnAfterResorted();
        }
    }
}
