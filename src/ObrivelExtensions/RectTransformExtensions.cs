/*
 * Changes one axis of a RectTransform's sizeDelta and keeps the other; with stretched anchors,
 * sizeDelta is an offset from the anchor rectangle rather than the full size.
 */
namespace ObrivelExtensions
{
    using UnityEngine;

    /// <summary>
    /// A RectTransform's size.
    /// </summary>
    public static class RectTransformExtensions
    {
        public static void SetWidth(this RectTransform inTarget, float inWidth)
        {
            inTarget.sizeDelta = new Vector2(inWidth, inTarget.sizeDelta.y);
        }

        public static void SetHeight(this RectTransform inTarget, float inHeight)
        {
            inTarget.sizeDelta = new Vector2(inTarget.sizeDelta.x, inHeight);
        }
    }
}
