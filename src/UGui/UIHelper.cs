/*
 * Null-tolerant setters for UI objects. Each UIHelper method does nothing when its target is null,
 * which also includes a destroyed Unity object, so optional inspector references may stay empty.
 * GameObjectExtensions adds extension forms that do no null check, and a helper that reuses a
 * container's children as a pool.
 */
namespace UGui
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Sets the UI's objects; an unset (null) target is skipped.
    /// </summary>
    public static class UIHelper
    {
        public static void SetActive(GameObject inTarget, bool inActive)
        {
            if (inTarget != null)
                inTarget.SetActive(inActive);
        }

        public static void SetActive(Component inTarget, bool inActive)
        {
            if (inTarget != null)
                inTarget.gameObject.SetActive(inActive);
        }

        public static void SetText(Text inTarget, string inText)
        {
            if (inTarget != null)
                inTarget.text = inText;
        }

        public static void SetEnum(EnumIcon inTarget, int inIndex, bool inNativeSize = true)
        {
            if (inTarget != null)
                inTarget.SetEnum(inIndex, inNativeSize);
        }

        public static void SetEnum(EnumColor inTarget, int inIndex, bool inKeepAlpha = true)
        {
            if (inTarget != null)
                inTarget.SetColor(inIndex, inKeepAlpha);
        }

        public static void SetEnum(EnumText inTarget, int inIndex, bool inLocalize = true)
        {
            if (inTarget != null)
                inTarget.SetText(inIndex, inLocalize);
        }

        public static void SetEnable(Behaviour inTarget, bool inEnable)
        {
            if (inTarget != null)
                inTarget.enabled = inEnable;
        }

        public static void SetInteractable(Selectable inTarget, bool inInteractable)
        {
            if (inTarget != null)
                inTarget.interactable = inInteractable;
        }

        public static void SetColor(Graphic inTarget, Color inColor)
        {
            if (inTarget != null)
                inTarget.color = inColor;
        }

        public static void SetFillAmount(Image inTarget, float inAmount)
        {
            if (inTarget != null)
                inTarget.fillAmount = inAmount;
        }

        public static void SetForceColor(TextColor inTarget, bool inForce)
        {
            if (inTarget != null)
                inTarget.SetForceColor(inForce);
        }
    }

    /// <summary>
    /// Unlike UIHelper, SetActive and SetInteractable here assume a live target and throw on null.
    /// </summary>
    public static class GameObjectExtensions
    {
        public static void SetActive(this Component inTarget, bool inActive)
        {
            inTarget.gameObject.SetActive(inActive);
        }

        public static void SetInteractable(this Selectable inTarget, bool inInteractable)
        {
            inTarget.interactable = inInteractable;
        }

        /// <summary>
        /// False once the object is hidden or destroyed.
        /// </summary>
        public static bool GetActive(this Component inTarget)
        {
            // This reads activeSelf, so an object that is hidden only because its parent is hidden
            // still reads true.
            return inTarget != null && inTarget.gameObject.activeSelf;
        }

        /// <summary>
        /// The first inCount items under inContainer, in child order, cloning inTemplate for the missing ones; the
        /// items beyond are hidden.
        /// </summary>
        public static List<T> GetComponentsInChildren<T>(this GameObject inContainer, T inTemplate, int inCount) where T : Component
        {
            List<T> items = new List<T>();
            foreach (Transform child in inContainer.transform)
            {
                T item = child.GetComponent<T>();
                // The template is skipped, so it is never returned or shown even when it sits
                // under the container; children without a T are skipped too.
                if (item != null && item != inTemplate)
                    items.Add(item);
            }
            // Clones are parented to the container and so come after its existing children. With 2
            // usable children and inCount 5, 3 clones are made.
            while (items.Count < inCount)
                items.Add(Object.Instantiate(inTemplate, inContainer.transform));
            // With 7 usable children and inCount 4, items 0 to 3 are shown and 4 to 6 are hidden,
            // kept for later calls.
            for (int i = 0; i < items.Count; i++)
                items[i].gameObject.SetActive(i < inCount);
            // A negative inCount makes GetRange throw.
            return items.GetRange(0, inCount);
        }
    }
}
