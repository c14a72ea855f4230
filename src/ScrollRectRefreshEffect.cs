using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Brings a scroll list back to its start when its content is refreshed.
/// </summary>
public class ScrollRectRefreshEffect : MonoBehaviour
{
    public ScrollRect Scroll;

    public void Refresh()
    {
        Scroll.normalizedPosition = new Vector2(0, 1);
    }
}
