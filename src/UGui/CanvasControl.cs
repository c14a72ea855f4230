namespace UGui
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    /// <summary>
    /// The scene's UI canvas. It opens panels from their prefabs (Resources) under itself, or shows again the one
    /// already loaded, and sorts the open panels' canvases in their sibling order, the message boxes above them.
    /// </summary>
    public class CanvasControl : MonoBehaviour
    {
        public const int SortOrderStep = 10;

        public static CanvasControl Instance { get; private set; }

        public Canvas Canvas { get; private set; }

        /// <summary>
        /// The sort order of the top panel.
        /// </summary>
        public int LastSortOrder { get; private set; }

        private readonly List<BaseUiPanel> Panels = new List<BaseUiPanel>();

        void Awake()
        {
            Instance = this;
            Canvas = GetComponent<Canvas>();
        }

        void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        /// <summary>
        /// Makes the panel from the prefab at inPath, or takes the loaded one, and shows it on top.
        /// </summary>
        public T ShowPanel<T>(string inPath, Action<T> inCallback = null) where T : BaseUiPanel
        {
            T panel = FindPanel<T>();
            if (panel == null)
            {
                GameObject go = Instantiate(Resources.Load<GameObject>(inPath), transform);
                go.name = Path.GetFileName(inPath);
                panel = go.GetComponent<T>();
                Panels.Add(panel);
            }
            panel.BeforeOpen();
            panel.transform.SetAsLastSibling();
            panel.gameObject.SetActive(true);
            ResortingPanel();
            foreach (BaseUiPanel other in Panels.ToArray())
            {
                if (other != panel && other.gameObject.activeSelf)
                    other.AfterOtherPanelShow();
            }
            panel.AfterOpen();
            if (inCallback != null)
                inCallback(panel);
            return panel;
        }

        /// <summary>
        /// The loaded panel of type T, shown or hidden; null when none.
        /// </summary>
        public T FindPanel<T>() where T : BaseUiPanel
        {
            Panels.RemoveAll(x => x == null);
            return (T)Panels.Find(x => x is T);
        }

        public bool IsPanelShow<T>() where T : BaseUiPanel
        {
            T panel = FindPanel<T>();
            return panel != null && panel.gameObject.activeSelf;
        }

        /// <summary>
        /// Hides the panel and keeps it loaded, for ShowPanel to show again.
        /// </summary>
        public void HidePanel<T>() where T : BaseUiPanel
        {
            T panel = FindPanel<T>();
            if (panel == null)
                return;
            panel.gameObject.SetActive(false);
            ResortingPanel();
        }

        /// <summary>
        /// Unloads a closing panel.
        /// </summary>
        public void RemovePanel(BaseUiPanel inPanel)
        {
            Panels.Remove(inPanel);
            inPanel.gameObject.SetActive(false);
            Destroy(inPanel.gameObject);
            ResortingPanel();
        }

        /// <summary>
        /// Gives the shown panels rising sort orders in their sibling order, then the message boxes above them.
        /// </summary>
        public void ResortingPanel()
        {
            int order = 0;
            foreach (Transform child in transform)
            {
                BaseUiPanel panel = child.GetComponent<BaseUiPanel>();
                if (panel == null || !child.gameObject.activeSelf)
                    continue;
                order += SortOrderStep;
                panel.SetSortOrder(Canvas, order);
            }
            LastSortOrder = order;
            foreach (Transform child in transform)
            {
                MessageBox box = child.GetComponent<MessageBox>();
                if (box == null)
                    continue;
                order += SortOrderStep;
                Canvas boxCanvas = box.GetComponent<Canvas>();
                boxCanvas.overrideSorting = true;
                boxCanvas.sortingLayerID = Canvas.sortingLayerID;
                boxCanvas.sortingLayerName = Canvas.sortingLayerName;
                boxCanvas.sortingOrder = order;
            }
        }

        /// <summary>
        /// The point in the canvas's own space.
        /// </summary>
        public Vector3 WorldToCanvasPoint(Camera inCamera, Vector3 inWorldPoint)
        {
            return transform.InverseTransformPoint(inWorldPoint);
        }

        /// <summary>
        /// Puts the renderers of an effect on the given layer and sorting, so they draw at that order.
        /// </summary>
        public static void ParticleRendererResort(GameObject inEffect, int inLayer, string inSortingLayerName, int inOrder)
        {
            foreach (Renderer renderer in inEffect.GetComponentsInChildren<Renderer>(true))
            {
                renderer.gameObject.layer = inLayer;
                renderer.sortingLayerName = inSortingLayerName;
                renderer.sortingOrder = inOrder;
            }
        }
    }
}
